/*
 * Tracks race progress through numbered trigger checkpoints, using GameSettings.NextCheckPoint and
 * GameSettings.lastcheckpoint. When the bike enters a checkpoint, its trigger turns off for four
 * seconds. Hitting the expected number advances the count, while riding backward or skipping ahead
 * blinks a message and puts the bike back at the last checkpoint. While wrongway is set, Update
 * clears the message once the bike faces roughly along the last checkpoint and is within 100
 * units. A checkpoint with TutoOn set can pause play to show a tutorial step.
 */
using System;
using System.Collections;
using UnityEngine;

public class checkpoint : MonoBehaviour
{
	private void Start()
	{
		this.wrongway = false;
	}

	private void Update()
	{
		if (this.wrongway)
		{
			this.angle = Vector3.Dot(Vector3.Normalize(LoadBike.Current_Bike.gameObject.transform.forward), Vector3.Normalize(GameSettings.lastcheckpoint.gameObject.transform.forward));
			float distance = Vector3.Distance(LoadBike.Current_Bike.transform.position, GameSettings.lastcheckpoint.transform.position);
			// The dot of two unit vectors is the cosine of the angle between them, so above 0.5
			// means within 60 degrees. For example, 0.8 at distance 50 clears the message.
			if (this.angle < 1f && this.angle > 0.5 && distance < 100f)
			{
				GameSettings.wrongway1.text = string.Empty;
				this.wrongway = false;
			}
		}
	}

	private void OnTriggerEnter(Collider other)
	{
		Debug.Log(other.tag + " :" + this.checkpointnum + " : " + GameSettings.NextCheckPoint);
		if (other.tag == "Bike")
		{
			// Turning the trigger off stops repeat entries while the bike passes through, and
			// enablecollider turns it back on after 4 s.
			base.gameObject.GetComponent<BoxCollider>().enabled = false;
			base.StartCoroutine(this.enablecollider());
			// A negative dot means the bike points more than 90 degrees away from this
			// checkpoint's forward.
			float heading = Vector3.Dot(Vector3.Normalize(base.transform.forward), Vector3.Normalize(LoadBike.Current_Bike.transform.forward));
			// Riding backward through the last checkpoint itself is ignored, but any other
			// checkpoint resets the bike.
			if (heading < 0f && this.checkpointnum != GameSettings.lastcheckpoint.GetComponent<checkpoint>().checkpointnum)
			{
				base.StartCoroutine(this.blinktext("Resetting"));
			}
			else if (this.checkpointnum == GameSettings.NextCheckPoint)
			{
				// NextCheckPoint 3 with checkpointnum 3 becomes 4, and this checkpoint becomes the
				// respawn point.
				GameSettings.NextCheckPoint++;
				GameSettings.wrongway1.text = string.Empty;
				this.wrongway = false;
				Debug.Log(GameSettings.NextCheckPoint);
				GameSettings.lastcheckpoint = base.gameObject;
				if (this.TutoOn)
				{
					this.OnTutorial();
				}
			}
			else if (this.checkpointnum > GameSettings.NextCheckPoint && this.checkpointnum != GameSettings.lastcheckpoint.GetComponent<checkpoint>().checkpointnum)
			{
				// A higher number than expected means checkpoints were skipped, while lower
				// numbers fall through with no effect.
				base.StartCoroutine(this.blinktext("Resetting"));
			}
		}
	}

	private IEnumerator enablecollider()
	{
		yield return new WaitForSeconds(4f);
		base.gameObject.GetComponent<BoxCollider>().enabled = true;
		yield break;
	}

	/// <summary>
	/// Shows the message twice for 0.25 s each. Between the flashes it re-enables the trigger and
	/// moves the bike to the last checkpoint with zero velocity, facing along that checkpoint's
	/// forward. Vibration fires only when the vibration pref is 0.
	/// </summary>
	private IEnumerator blinktext(string message)
	{
		if (PlayerPrefs.GetInt("vibration") == 0)
		{
			Handheld.Vibrate();
		}
		GameSettings.wrongway1.text = message;
		yield return new WaitForSeconds(0.25f);
		GameSettings.wrongway1.text = string.Empty;
		yield return new WaitForSeconds(0.25f);
		base.gameObject.GetComponent<BoxCollider>().enabled = true;
		LoadBike.Current_Bike.transform.position = GameSettings.lastcheckpoint.transform.position;
		LoadBike.Current_Bike.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
		LoadBike.Current_Bike.transform.rotation = Quaternion.LookRotation(GameSettings.lastcheckpoint.gameObject.transform.forward, Vector3.up);
		this.reseting = false;
		GameSettings.wrongway1.text = message;
		yield return new WaitForSeconds(0.25f);
		GameSettings.wrongway1.text = string.Empty;
		yield return new WaitForSeconds(0.25f);
		yield break;
	}

	/// <summary>
	/// Runs the same reset as blinktext at once, with no message or vibration.
	/// </summary>
	private void imideatereser()
	{
		base.gameObject.GetComponent<BoxCollider>().enabled = true;
		LoadBike.Current_Bike.transform.position = GameSettings.lastcheckpoint.transform.position;
		LoadBike.Current_Bike.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
		LoadBike.Current_Bike.transform.rotation = Quaternion.LookRotation(GameSettings.lastcheckpoint.gameObject.transform.forward, Vector3.up);
		this.reseting = false;
	}

	private void OnTutorial()
	{
		// GetFloat returns 0 for a missing key, so the tutorial shows until a value is stored for
		// this player and track, unless TutorialOff is 1.
		string key = PlayerPrefs.GetString("NAME") + GameSettings.trackname;
		if (PlayerPrefs.GetFloat(key) == 0f && PlayerPrefs.GetInt("TutorialOff") != 1)
		{
			// A timeScale of 0.001 runs play at a thousandth of normal speed while the tutorial
			// plane is shown.
			Time.timeScale = 0.001f;
			AudioListener.pause = true;
			GameSettings.gameonpause = true;
			this.TutorialPlane.SetActive(true);
			this.TutorialPlane.GetComponent<TutorialScript>().OnTutorial(this.tutorialnumber);
			// Cleared so that this instance shows its tutorial step at most once.
			this.TutoOn = false;
		}
	}

	public int checkpointnum;

	public bool wrongway;

	private float angle;

	private bool reseting;

	public bool TutoOn;

	public int tutorialnumber;

	public GameObject TutorialPlane;
}
