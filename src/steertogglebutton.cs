/*
 * Shows a gyro or D-pad sprite on its Image to match OptionsMenu.usegyro, and tooglecontrols flips
 * that shared flag and updates the sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class steertogglebutton : MonoBehaviour {

	public Sprite gyro;
	public Sprite dpad;


	void Start () {

		if(OptionsMenu.usegyro){
			GetComponent<Image>().sprite = gyro;
		} 
		else {
			GetComponent<Image>().sprite = dpad;
		}
	}
	
	void Update () {

	}

	public void tooglecontrols(){
		// Changes only the flag and the sprite; the on-screen controls are rearranged by
		// OptionsMenu.changecontrols.
		OptionsMenu.usegyro = !OptionsMenu.usegyro;
		Debug.Log (OptionsMenu.usegyro);
		if(OptionsMenu.usegyro){
			GetComponent<Image>().sprite = gyro;
		} 
		else {
			GetComponent<Image>().sprite = dpad;
		}
	}
}
