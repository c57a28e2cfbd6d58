/*
 * Pauses and resumes play through the time scale, the global audio pause, and the shared
 * GameSettings.gameonpause flag.
 */
using UnityEngine;

public class playandpause : MonoBehaviour {
		public GameObject ingamemenu;

		// Use this for initialization
		void Start () {
		
		}
	
		// Update is called once per frame
		void Update () {
	
		}
	public void unpause() {
		// Audio stays paused on resume when the audioOff preference is 1.
		if (PlayerPrefs.GetInt ("audioOff") != 1) {
			AudioListener.pause = false;
		}
		Time.timeScale = 1;
		if(ingamemenu!=null){
		ingamemenu.SetActive(false);
		}

        GameSettings.gameonpause = false;

		}

	public void pause(){
		// Uses a very small scale instead of 0, so game time still advances slightly while paused.
		Time.timeScale = 0.001f;
		AudioListener.pause = true;

        GameSettings.gameonpause = true;
		}
}
