/*
 * Keeps the gyro and graphics-quality choices in static fields, so they outlive scene loads and
 * can be read by other scripts such as steertogglebutton. Start hides the options panel and
 * matches the button images and labels to those flags. It then shows the joystick with the right
 * brake for D-pad, or only the left brake for gyro. The setters change only the flags, and
 * changecontrols reapplies the control layout afterwards.
 */
using UnityEngine;
using UnityEngine.UI;

public class OptionsMenu : MonoBehaviour {
	public GameObject optionsmenu;
	public static bool usegyro;

	public Image highgraphicsbutton;
	public Image lowgraphicsbutton;
	public Text highlowtext;
	public static bool highgraphics = true;

	public Image gyro;
	public Image dpad;
	public Text gyrotext;

	public GameObject joystick;
	public GameObject brakeleft;
	public GameObject brakeright;
	
	// Use this for initialization
	void Start () {
		// Runs only when these menu references are assigned; the control block below has its own
		// check, so either group can be absent from a scene.
		if(highgraphicsbutton != null && gyro != null && dpad != null && highlowtext != null){
			optionsmenu.SetActive(false);
			// The visible button is the one that switches to the other setting, so in high mode
			// the low button shows, while the label names the current setting.
			if(highgraphics){
				highgraphicsbutton.gameObject.SetActive(false);
				lowgraphicsbutton.gameObject.SetActive(true);
				highlowtext.text = "High";
			} else {
				highlowtext.text = "Low";
				highgraphicsbutton.gameObject.SetActive(true);
				lowgraphicsbutton.gameObject.SetActive(false);
			}

			// Same pattern for controls: the visible button switches away from the current mode,
			// and the label names the current mode.
			if(usegyro){
				gyro.gameObject.SetActive(false);
				dpad.gameObject.SetActive(true);
				gyrotext.text = "Gyro";
			} else {
				gyro.gameObject.SetActive(true);
				dpad.gameObject.SetActive(false);
				gyrotext.text = "D-Pad";
			}	
		}

		if(joystick!=null && brakeleft != null && brakeright != null){
			Debug.Log("highgraphics" + highgraphics);
			// Gyro steering has no joystick, so only the left brake shows; D-pad mode shows the
			// joystick with the brake on the right.
			if(usegyro){
				joystick.SetActive(false);
				brakeleft.SetActive(true);
				brakeright.SetActive(false);
			} else {
				joystick.SetActive(true);
				brakeleft.SetActive(false);
				brakeright.SetActive(true);
			}
		}
	}

	public void setGyroSeer(bool value){
		usegyro = value;
		Debug.Log("use gyro" + usegyro);
	}

	public void setHighSettings(){
		highgraphics = true;
		Debug.Log("Now highgraphics"+ highgraphics);
	}
	public void setLowSettings(){
		highgraphics = false;

	Debug.Log("Now highgraphics"+ highgraphics);
	}

	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Needs joystick and both brakes assigned, and reads usegyro at call time, so call it after
	/// setGyroSeer.
	/// </summary>
	public void changecontrols(){
		if(usegyro){
			joystick.SetActive(false);
			brakeleft.SetActive(true);
			brakeright.SetActive(false);
		} else {
			joystick.SetActive(true);
			brakeleft.SetActive(false);
			brakeright.SetActive(true);
		}
	}
}
