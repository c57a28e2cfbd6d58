// Stand-in for the bike-physics kit that the scripts drive (BikeControl, BikeGUI, BikeCamera,
// BikeAnimation, MouseOrbitImproved). No physics: the inputs are kept where a run can read them.
using System;
using UnityEngine;
using UnityEngine.UI;

public class BikeControl : MonoBehaviour
{
	public BikeSetting bikeSetting = new BikeSetting();

	public BikeModified modified = new BikeModified();

	public int addToMaxSpeed;

	public AudioClip startsound;

	public float speed;

	public float accelForward, accelBack;

	public bool brake;

	public void BikeAccelForward(float amount) => accelForward = amount;

	public void BikeAccelBack(float amount) => accelBack = amount;

	public void BikeBrake(bool on) => brake = on;

	[Serializable]
	public class BikeSetting
	{
		public HitGround[] hitGround = new HitGround[0];

		public float brakePower;
	}

	[Serializable]
	public class HitGround
	{
		public Color brakeColor;
	}

	[Serializable]
	public class BikeModified
	{
		public bool controllable;
	}
}

public class BikeGUI : MonoBehaviour
{
	public Image tachometerNeedle, barShiftGUI;

	public Text speedText, GearText;
}

public class BikeCamera : MonoBehaviour
{
	public Transform target;

	public static float smooth2;
}

public class BikeAnimation : MonoBehaviour
{
	public static bool crashnow;
}

public class MouseOrbitImproved : MonoBehaviour
{
	public Transform target;
}
