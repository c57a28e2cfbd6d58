/*
 * Watches what ground the bike's trigger touches, using the Rigidbody and BikeControl found on its
 * parents. On Grass while controllable, time builds up: after 0.1 s an Off-Road message shows and
 * drag creeps up, and after 2 s the bike stops and moves to the last checkpoint. Any other contact
 * clears that state. On Bunny, speed above maxspeed requests a crash, and speed above 70 adds drag
 * until it reaches 1.
 */
using UnityEngine;

public class offreadtracker : MonoBehaviour
{
	private void Start()
	{
		this.rigidbody = base.GetComponentInParent<Rigidbody>();
		this.bikecontrol = base.GetComponentInParent<BikeControl>();
	}

	private void Update()
	{
	}

	private void OnTriggerStay(Collider other)
	{
		if (other.tag == "Grass" && this.bikecontrol.modified.controllable)
		{
			this.timeInOffRoad += Time.deltaTime;
			offreadtracker.offroad = true;
			if (this.timeInOffRoad > 0.1f)
			{
				GameSettings.wrongway1.text = "Off-Road";
				// OnTriggerStay runs every physics step, so drag keeps rising by 0.001 for as long
				// as contact lasts.
				this.rigidbody.drag = this.rigidbody.drag + 0.001f;
			}
			if (this.timeInOffRoad > 2f)
			{
				this.rigidbody.velocity = new Vector3(0f, 0f, 0f);
				this.rigidbody.drag = 0.01f;
				if (PlayerPrefs.GetInt("vibration") == 0)
				{
					Handheld.Vibrate();
				}
				base.transform.parent.position = GameSettings.lastcheckpoint.transform.position;
				base.transform.parent.rotation = Quaternion.LookRotation(GameSettings.lastcheckpoint.gameObject.transform.forward, Vector3.up);
			}
		}
		else
		{
			offreadtracker.offroad = false;
			GameSettings.wrongway1.text = string.Empty;
			this.timeInOffRoad = 0f;
			// The cast truncates, so a speed of 70.9 becomes 70 and fails the above-70 check.
			int bikeSpeed = (int)LoadBike.Current_Bike.GetComponent<BikeControl>().speed;
			if (other.tag == "Bunny")
			{
				if (!this.crashing && bikeSpeed > this.maxspeed)
				{
					BikeAnimation.crashnow = true;
				}
				offreadtracker.onbunny = true;
				if (bikeSpeed > 70)
				{
					if (this.rigidbody.drag < 1f)
					{
						this.rigidbody.drag = this.rigidbody.drag + 0.05f;
					}
				}
				this.rigidbody.angularDrag = 20f;
			}
			else
			{
				offreadtracker.onbunny = false;
			}
		}
	}

	public void ResetBike()
	{
		base.transform.parent.position = GameSettings.lastcheckpoint.transform.position;
		base.transform.parent.rotation = Quaternion.LookRotation(GameSettings.lastcheckpoint.gameObject.transform.forward, Vector3.up);
	}

	private new Rigidbody rigidbody;

	private BikeControl bikecontrol;

	private float timeInOffRoad;

	private bool crashing;

	public static bool offroad;

	public static bool onbunny;

	public int maxspeed;

	private int speed;
}
