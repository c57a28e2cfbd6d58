/*
 * Decides whether the selected bike or track is locked by comparing the player's stored level with
 * the selection index. The level is read from PlayerPrefs under GameSettings.levelstring, a key
 * that Start builds from the local social user's id together with the time bank key, so the checks
 * depend on Start having run. A locked selection hides the next button and shows a lock image with
 * a message naming the track to win. The tarmac checks act only after locktarmac sets the tarmac
 * flag, and setgravel clears it.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.SocialPlatforms;

public class mechanism : MonoBehaviour {

	/// <summary>
	/// Set by locktarmac and cleared by setgravel; the two tarmac checks do nothing while it is
	/// false.
	/// </summary>
	public bool tarmac;
		public Image lockimage;
		public Image bikenext;
		public string[] track_list;
		public Text UnlockText;
		public GameObject UnlockTextPanel;
		public Image tracknext;
		public Text TUnlockText;
		public Image Tlockimage;
		public GameObject TUnlockTextPanel;
		public Image lockTarmac;
		public Button tarmacbutton;
		public String[] tarmacTrackList;

	// Use this for initialization
	void Start () {

        // The keys are per social user, so each account keeps its own level and time bank; GetInt
        // returns 0 for a key never written.
        GameSettings.levelstring = Social.localUser.id + "level";
        GameSettings.timebankstring = Social.localUser.id + "TimeBank";

	}
	
	// Update is called once per frame
	void Update () {

	}

	public void lockbikes()
	{
		int selectedbike = GameSettings.selectedbike;

		// Bike index 4 is checked as if it were 5, so it needs level 5 and its message names
		// track_list[4].
		if (selectedbike == 4)
		{
			selectedbike = 5;
		}
		
		Debug.Log (":"+GameSettings.levelstring+":"+PlayerPrefs.GetInt(GameSettings.levelstring)+":"+selectedbike);
		// Bike n is locked while the level is below n; for example, at level 2 bikes 0 to 2 are
		// open and bike 3 asks for track_list[2].
		if(PlayerPrefs.GetInt(GameSettings.levelstring) < selectedbike){

			bikenext.gameObject.SetActive(false);
			lockimage.gameObject.SetActive(true);
			UnlockText.gameObject.SetActive(true);
				UnlockTextPanel.SetActive(true);
			// The message names the track one index below the bike's required level.
			int number = (selectedbike - 1);
				
				Debug.Log (selectedbike);
				
				
				UnlockText.GetComponent<Text>().text = "You need to win "+track_list[number]+" to unlock this bike.";
				
			} else {        
				bikenext.gameObject.SetActive(true);
				UnlockText.GetComponent<Text>().text = "";
				UnlockText.gameObject.SetActive(false);
				UnlockTextPanel.SetActive(false);
				lockimage.gameObject.SetActive(false);
			}

	}

	public void locktracks()
	{

			Debug.Log (":"+GameSettings.levelstring+": "+PlayerPrefs.GetInt(GameSettings.levelstring)+":"+TrackSelector.curr);
			// Same rule with TrackSelector.curr: at level 1 tracks 0 and 1 are open, and track 2
			// asks for track_list[1].
			if (PlayerPrefs.GetInt(GameSettings.levelstring) < TrackSelector.curr)
			{
				tracknext.gameObject.SetActive(false);
				Tlockimage.gameObject.SetActive(true);
				TUnlockText.gameObject.SetActive(true);
				TUnlockTextPanel.SetActive(true);
				
				TUnlockText.GetComponent<Text>().text = "You need to win "+track_list[TrackSelector.curr-1]+" to unlock this track.";
			}
			else
			{
				
				tracknext.gameObject.SetActive(true);
				TUnlockText.GetComponent<Text>().text = "";
				TUnlockText.gameObject.SetActive(false);
				TUnlockTextPanel.SetActive(false);
				Tlockimage.gameObject.SetActive(false);
			}
	}

	public void locktarmac()
	{

			tarmac = true;
			// Tarmac opens only at level 5 or above; below that the button is disabled and the
			// lock image is shown.
			if (PlayerPrefs.GetInt(GameSettings.levelstring) >= 5)
			{
				     
				tarmacbutton.interactable = true;
				lockTarmac.gameObject.SetActive(false);
			}
			else 
			{
				tarmacbutton.interactable = false;
				lockTarmac.gameObject.SetActive(true);
			}

	}

	public void tarmacBikeLock()
	{

		if(tarmac)
		{
			// Tarmac bikes need 4 more levels than their index; for example, selected bike 1 needs
			// level 5 and its message names tarmacTrackList[0].
			if(PlayerPrefs.GetInt(GameSettings.levelstring) < GameSettings.selectedbike + 4)
			{

				bikenext.gameObject.SetActive(false);
				lockimage.gameObject.SetActive(true);
				UnlockText.gameObject.SetActive(true);
				UnlockTextPanel.SetActive(true);
				
				UnlockText.GetComponent<Text>().text = "You need to win "+tarmacTrackList[GameSettings.selectedbike-1]+" track to unlock this Bike.";
				
			}
			else
			{
				bikenext.gameObject.SetActive(true);
				UnlockText.GetComponent<Text>().text = "";
				UnlockText.gameObject.SetActive(false);
				UnlockTextPanel.SetActive(false);
				lockimage.gameObject.SetActive(false);
			}
		}
		
	}
	
	public void tarmacTracklock()
	{
		
		if(tarmac)
		{
			// Compares the level with curr directly, as locktracks does, but takes the track name
			// from tarmacTrackList.
			if (PlayerPrefs.GetInt(GameSettings.levelstring) < TrackSelector.curr)
			{
				tracknext.gameObject.SetActive(false);
				Tlockimage.gameObject.SetActive(true);
				TUnlockText.gameObject.SetActive(true);
				TUnlockTextPanel.SetActive(true);
				
				TUnlockText.GetComponent<Text>().text = "You need to win "+tarmacTrackList[TrackSelector.curr-1]+" track to unlock this.";
			}
			else
			{
				
				tracknext.gameObject.SetActive(true);
				TUnlockText.GetComponent<Text>().text = "";
				TUnlockText.gameObject.SetActive(false);
				TUnlockTextPanel.SetActive(false);
				Tlockimage.gameObject.SetActive(false);
			}
		}
		
		
	}
	public void setgravel()
	{
		tarmac = false;
	}
}
