/*
 * Handles scene navigation: load a scene by name, go home through the loading screen, or reload
 * the current scene, each restoring normal time scale.
 */
using UnityEngine;

public class LoadLevel : MonoBehaviour {


	public void Load(string levelName){
		Application.LoadLevel (levelName);
		Time.timeScale = 1;
	}
	public void Home(){
		GameSettings.selectedbike = 0;
		// The loading screen loads the main menu when the track name equals "MainMenu".
		GameSettings.trackname = "MainMenu";
		Application.LoadLevel ("loadingscreen");
		Time.timeScale = 1;
	}
	public void Retry(){
		Application.LoadLevel(Application.loadedLevel);
		Time.timeScale = 1;
	}
}
