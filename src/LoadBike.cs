/*
 * Spawns the selected bike at the object tagged BikePosition, facing that object's forward
 * direction, and connects the camera, tachometer GUI and input script to it through static and
 * public fields. A coroutine then holds the bike still during a 3.5-second countdown. Afterwards
 * it hands control to the rider and sets GameSettings.started, which starts the race clock in
 * GameSettings. resetBike puts the bike back at the last checkpoint, or at the start position if
 * no checkpoint is set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
public class LoadBike : MonoBehaviour {

	public GameObject[] bikes;
	public GameObject bikePosition;
	public Image needle;
	public Text speed,gear;
	public Image bar;
	public BikeCamera cam;
	public int maxspeed;
	public Color color;
	public static GameObject Current_Bike;

	// Use this for initialization
	void Start () {
		bikePosition= GameObject.FindGameObjectWithTag("BikePosition");
		GameSettings.lastcheckpoint = bikePosition;
		Vector3 orient = bikePosition.transform.forward;
		// selectedbike indexes bikes directly, so it must be below bikes.Length.
		Current_Bike=Instantiate (bikes [GameSettings.selectedbike] ,bikePosition.transform.position, Quaternion.LookRotation (orient, Vector3.up)) as GameObject;
		Camera.main.transform.position = bikePosition.transform.position;
		Camera.main.transform.LookAt (bikePosition.transform.position);
		buttonpress.bike = Current_Bike;
		Current_Bike.gameObject.SetActive (true);
		Current_Bike.GetComponent<BikeControl>().bikeSetting.hitGround[1].brakeColor=color;
		cam.target=Current_Bike.transform;
		BikeGUI bikeGUI = Current_Bike.GetComponent<BikeGUI>();
		bikeGUI.tachometerNeedle=needle;
		bikeGUI.barShiftGUI=bar;
		bikeGUI.speedText=speed;
		bikeGUI.GearText=gear;
		GameSettings.NextCheckPoint=1;
		StartCoroutine(gamestart ());
	}

	IEnumerator gamestart() {
		Current_Bike.GetComponent<BikeControl>().modified.controllable=false;
		// The countdown is found by path under Canvas_lorneren, so renaming it there breaks the
		// lookup.
		GameObject countdown=GameObject.Find("Canvas_lorneren/Countdown");
		countdown.GetComponent<Animation>().Play();
		GetComponent<AudioSource>().PlayOneShot(Current_Bike.GetComponent<BikeControl>().startsound);
		Rigidbody rb = Current_Bike.GetComponent<Rigidbody> ();
		// High drag during the countdown keeps the bike from rolling before control is given.
		rb.drag = 10;
		rb.angularDrag=100;
		yield return new WaitForSeconds(3.5f);
		rb.drag = 0;
		rb.angularDrag=15;
		BikeCamera.smooth2=0.01f;
		countdown.SetActive(false);
		GameSettings.started=true;
		// The speed limit given to the off-road tracker is the base maxspeed plus the bike's own
		// addToMaxSpeed bonus.
		maxspeed=maxspeed+Current_Bike.GetComponent<BikeControl>().addToMaxSpeed;
		Current_Bike.GetComponentInChildren<offreadtracker>().maxspeed=maxspeed;
		Current_Bike.GetComponent<BikeControl>().modified.controllable=true;

	}

	public void resetBike() {
		if (PlayerPrefs.GetInt("vibration")==0) {
			Handheld.Vibrate();
		}
		Transform pos;
		// The start position is used only when lastcheckpoint is null, even though Start sets it
		// to the start object.
		if ((GameSettings.lastcheckpoint!=null)) {
			pos=GameSettings.lastcheckpoint.transform;
		} else {
			pos=bikePosition.transform;	
		}
		Current_Bike.GetComponent<Rigidbody> ().velocity = new Vector3 (0, 0, 0);
		Current_Bike.transform.position = pos.position;
		// The bike faces the target's forward direction, the same orientation Start uses at the
		// start position.
		Current_Bike.transform.rotation = Quaternion.LookRotation(pos.forward,Vector3.up);
		Current_Bike.GetComponent<Rigidbody> ().velocity = new Vector3 (0, 0, 0);
	}

}
