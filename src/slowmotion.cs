using UnityEngine;

public class slowmotion : MonoBehaviour {
		public float speed;



		// Use this for initialization
		void Start () {
				// Sets the global timeScale, which affects every scene until something else sets
				// it.
				Time.timeScale = speed;
		}
	
		// Update is called once per frame
		void Update () {
	
		}
}
