/*
 * Moves an orbit camera's target through a list of bikes with the arrow keys or with SwitchBike
 * calls.
 */
using UnityEngine;

public class Showroom : MonoBehaviour {

	public Transform[] bikes;
    public MouseOrbitImproved orbitScript;

    private int activeBike;

		// Use this for initialization
		void Start () {
		
		}
	
		// Update is called once per frame
		void Update () {
        if (Input.GetKeyDown(KeyCode.LeftArrow))
            SwitchBike(-1);
        if (Input.GetKeyDown(KeyCode.RightArrow))
            SwitchBike(1);
	}

    public void SwitchBike(int dir)
    {
        // Steps only when the new index stays inside the array; for example, at index 0 a dir of
        // -1 gives -1 and nothing changes.
        if (bikes.Length > activeBike+dir && 0 <= activeBike+dir)
        {
            activeBike += dir;
            orbitScript.target = bikes[activeBike];
        }
    }

}
