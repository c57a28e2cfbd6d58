/*
 * Runs a timed, checkpoint-based race and the game's audio and vibration settings. Start loads the
 * time limit, lap count and checkpoint count for the loaded scene, along with the player's saved
 * best time. Once the static started flag is true, Update counts Timer down and advances laps when
 * NextCheckPoint passes the last checkpoint. The race then ends either through winplayer or
 * through the time-out branch, and both endings hand off to the brakeandwait coroutine, which
 * stops the bike and fills the end panel. The static fields are shared with LoadBike, which places
 * the bike, sets the restart point and sets started after the countdown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
 
public class GameSettings : MonoBehaviour {
 
	/// <summary>
	/// NextCheckPoint is the 1-based number of the checkpoint expected next, so NextCheckPoint-1
	/// checkpoints have been passed in the current lap.
	/// </summary>
	public static int NextCheckPoint=1, LastCheckPoint=1;
	public static int selectedbike ;
	public int totalbikes;
	public static GameObject lastcheckpoint;
	public static string trackname;
	public Text TimerText,LapText,endtext,TimeBank,AccountName,wrongway;
	public static Text wrongway1;
	public Button returnbutton;
	public GameObject ControllUI,TachometerUI;
	public GameObject endpanel;
	public Text endtime;
	public int totaltime;
	public GameObject unlockpanel;
	/// <summary>
	/// Seconds left on the clock. It starts at totaltime and can drop below zero in the frame that
	/// ends the race.
	/// </summary>
	public static float Timer;
	public static bool gameonpause;
	public static bool started;
	/// <summary>
	/// Time limit in seconds and lap count per track, indexed by trackLevel-1, so only levels 1 to
	/// 6 have entries.
	/// </summary>
	int[] trackTimes= new int[6]{330,260,310,405,210,220};
	int[] trackLaps= new int[6]{1,2,2,1,2,3};
	/// <summary>
	/// Stays at 34 only when trackLevel is 0; otherwise Start replaces it with the number of
	/// objects tagged Checkpoint.
	/// </summary>
	int checkpoints = 34;
	public int laps =1;
	int currentlap=1;
	public Text previousTime;
	public Text SavedTime;
	public int trackLevel;
	private float preTime;
	string TrackWithID;
	public Text newpersonalrecord;

	public LornerenLeaderBoard hb;
	public AudioClip cheers;
	private AudioSource audioSource;
	public static string levelstring;
	public static string timebankstring;

	// Use this for initialization
	void Start () {
		InitializeSettings();

		// The best-time key is per player and per track: the saved NAME followed by trackname. A
		// missing key reads as 0, which the rest of the class treats as having no record yet.
		TrackWithID = PlayerPrefs.GetString ("NAME") + trackname;
		preTime=PlayerPrefs.GetFloat (TrackWithID);
		Debug.Log ("pretime for "+TrackWithID+" : "+preTime);

		trackLevel =Application.loadedLevel;                     // 1 based index!

		if (trackLevel>0) {
			totaltime = trackTimes [trackLevel - 1];
			laps = trackLaps [trackLevel - 1];
			checkpoints= GameObject.FindGameObjectsWithTag("Checkpoint").Length;
			Debug.Log(checkpoints);
		}

		started = false;
		appstorelogin ();

		// Keeps the screen from dimming during a race.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		// The race HUD is set up only when the wrong-way label is assigned; scenes without it skip
		// the timer, lap text and time bank display.
		if (wrongway != null) {
			wrongway.text = string.Empty;
			audioSource = GetComponent<AudioSource>();
			wrongway1 = wrongway;
			if (endpanel != null) {
				endpanel.SetActive (false);
			}
			Timer = totaltime;
			if (LapText != null) {
				LapText.text 
					= "Lap : "+currentlap+" / "+laps;
			}

			// The bank is shown as minutes, seconds and hundredths, so 125.37 displays as
			// 02:05:37.
			float timebankfloat = PlayerPrefs.GetFloat (timebankstring);
			int timebankseconds = (int)timebankfloat % 60;
			int timebankminutes = (int)timebankfloat / 60;     
			int timebankmiliseconds = (int)((timebankfloat - (int)timebankfloat) * 100);
			TimeBank.text = "Time Bank: " + timebankminutes.ToString("00") + ":" + timebankseconds.ToString("00") + ":" + timebankmiliseconds.ToString("00");


		}

	}


			
		
	// Update is called once per frame
	void Update () {

		if (TimerText != null) {
			if (started) {
				// Shows how many checkpoints have been passed in this lap, for example 5/34 while
				// NextCheckPoint is 6.
				endtext.text=NextCheckPoint-1+"/"+checkpoints;
				Timer -= Time.deltaTime;
				int seconds = (int)Timer % 60;
				int minutes = (int)Timer / 60;
				// The third field is hundredths of a second, so a Timer of 83.46 displays as
				// 01:23:46.
				int miliseconds = (int)(Timer * 100) % 100;
				TimerText.text = "Savings : " + minutes.ToString ("00") + ":" + seconds.ToString ("00") + ":" +  miliseconds.ToString ("00");
				// The time-out check runs before the lap check. A race that runs out this frame
				// ends here, and because started is then false the lap block below is skipped.
				if ((Timer<=0)) {
					started=false;
					// NextCheckPoint is one past the last checkpoint only once every checkpoint of
					// the lap has been passed, so a last lap finished right at zero still counts as
					// a win.
					if (NextCheckPoint==checkpoints+1 && currentlap==laps) 	//	win game	
					{	
						winplayer();						
					} else {
						endtext.text="RUSH AGAIN!";
						newpersonalrecord.gameObject.SetActive(false);
						started=true;
						SavedTime.gameObject.SetActive(false);
						returnbutton.gameObject.SetActive(true);
						started=false;
						returnbutton.gameObject.SetActive(true);
						TachometerUI.SetActive(false);
						ControllUI.SetActive(false);
						LoadBike.Current_Bike.GetComponent<BikeControl>().modified.controllable=false;
						StartCoroutine(brakeandwait());
					}
				}
				// Reaching checkpoints+1 means the lap is complete. On the last lap this is a win;
				// on any other lap currentlap goes up and the checkpoint count restarts at 1.
				if (started && NextCheckPoint == checkpoints+1) {
					if (currentlap==laps) {	//	win game	
						LapText.text 
							= "Lap : "+currentlap+" / "+laps;
						winplayer();
					} else {
						currentlap++;
						LapText.text 
							= "Lap : "+currentlap+" / "+laps;
						NextCheckPoint = 1;
					}

				}


			}
		}

	}

	/// <summary>
	/// Selection is clamped to 0..totalbikes-1, so setTotal must run before it can move; with
	/// totalbikes at 0 or 1 it never increases.
	/// </summary>
	public void increaseSelect() {
		if (selectedbike<totalbikes-1) {
			selectedbike++;
			Debug.Log(selectedbike);
		}
	}

	public void decreaseSelect() {
		if (selectedbike>0) {
			selectedbike--;
			Debug.Log(selectedbike);
		}
	}

	public void initializebike () {
		selectedbike = 0;
	}

	public void setTotal(int bikes) {
		totalbikes = bikes;
	}

	/// <summary>
	/// Brakes the bike hard, waits one second, then stops it and fills the end panel. The race time
	/// is totaltime minus whatever remains on Timer, after Timer has been clamped to 0.
	/// </summary>
	IEnumerator brakeandwait() {
		LoadBike.Current_Bike.GetComponent<BikeControl>().bikeSetting.brakePower=1000000000;
		LoadBike.Current_Bike.GetComponent<BikeControl>().BikeBrake (true);
		yield return new WaitForSeconds(1);
		LoadBike.Current_Bike.GetComponent<Rigidbody>().velocity=new Vector3(0,0,0);
		endpanel.SetActive(true);
		if (Timer<=0) {
			Timer=0;
		}
		float raceTime =totaltime- Timer;
		// Rounding to hundredths before splitting keeps the displayed fields consistent with a
		// two-decimal time.
		raceTime = Mathf.RoundToInt(raceTime * 100f) / 100f;
		int seconds = (int)raceTime % 60;
		int minutes = (int)raceTime / 60;
		// When the clock has run out, the race time is the whole limit, a whole number of seconds
		// from trackTimes, so the hundredths are set to 0.
		int miliseconds = (Timer==0)?0:Mathf.RoundToInt((raceTime - (int)raceTime) * 100f);
		if (miliseconds==100) {
			seconds++;
			miliseconds=0;
		}
		int previousSeconds = (int)preTime % 60;
		int previousminutes = (int)preTime / 60;
		int previousmilliseconds = (preTime==0f)?0:Mathf.RoundToInt((preTime - (int)preTime) * 100f);

		// A fraction that rounds up to 100 hundredths carries into the seconds, so a preTime of
		// 75.997 displays as 01:16:00.
		if (previousmilliseconds==100) {
			previousSeconds++;
			previousmilliseconds=0;
		}
		Debug.Log ("Pretime :"+preTime+ " Timer : "+Timer+ " Lefttime : "+raceTime);
		// Best Rush shows the saved time only if one exists and is faster than this run; otherwise
		// this run is shown as the best.
		if ((preTime!=0f)&&(preTime < raceTime)) {
			previousTime.text="Best Rush    : "+ previousminutes.ToString ("00") + ":" + previousSeconds.ToString ("00") + ":" +  previousmilliseconds.ToString ("00");
		} else {
			previousTime.text="Best Rush    : "+ minutes.ToString ("00") + ":" + seconds.ToString ("00") + ":" +  miliseconds.ToString ("00");
		}

		if (Timer >= 0) {
			endtime.text = "Your Rush    : " + minutes.ToString ("00") + ":" + seconds.ToString ("00") + ":" +  miliseconds.ToString ("00");
		} else {
			endtime.text = "Time To Rush : " + minutes.ToString ("00") + ":" + seconds.ToString ("00") + ":" +  miliseconds.ToString ("00");
		}
		LoadBike.Current_Bike.GetComponent<BikeControl>().BikeBrake (false);
		if (Timer >= 0) {
			float timebankfloat = Timer;
			timebankfloat = Mathf.RoundToInt(timebankfloat * 100f) / 100f;
			int timebankseconds = (int)timebankfloat % 60;
			int timebankminutes = (int)timebankfloat / 60;
			int timebankmiliseconds = Mathf.RoundToInt((timebankfloat - (int)timebankfloat) * 100f);
			SavedTime.gameObject.SetActive(true);
			endtime.gameObject.SetActive(true);
			SavedTime.text = "Savings      : " + timebankminutes.ToString ("00") + ":" + timebankseconds.ToString ("00") + ":" + timebankmiliseconds.ToString ("00");
		} else {
			SavedTime.gameObject.SetActive(false);
		}
		// With no saved record and an expired clock there is no time to show as best, so a
		// placeholder is used.
		if (preTime==0f&&Timer==0) {
			previousTime.text = "Best Rush    : _ _ _";
		}
	}


	/// <summary>
	/// Called from Update once the final lap is complete. It records progress, updates the best
	/// time and the time bank, then ends the race through brakeandwait.
	/// </summary>
	void winplayer() {
		PlayerPrefs.SetInt ("TutorialOff", 1);
		audioSource.PlayOneShot (cheers);
		// The value under levelstring is the highest track number completed; finishing a higher
		// track raises it and shows the unlock panel.
		if (PlayerPrefs.GetInt (levelstring) < trackLevel) {
			Debug.Log("level string: "+PlayerPrefs.GetInt(levelstring));
			Debug.Log("TrackLevel: "+trackLevel);
			PlayerPrefs.SetInt (levelstring, trackLevel);
			Debug.Log("level string: "+PlayerPrefs.GetInt(levelstring));
			unlockpanel.SetActive (true);
		} else {
			unlockpanel.SetActive (false);
		}
		Debug.Log ("preTime for : " + TrackWithID + preTime + " newTime : " + (totaltime - Timer));
		Debug.Log ("TimeBankString "+timebankstring);

		if (Timer < 0) {
			Timer = 0;
		}
		// A run counts as a new best when it is faster than preTime, or whenever preTime is 0.
		if (preTime>(totaltime-Timer)||preTime==0f) { //if personal best record
			PlayerPrefs.SetFloat (TrackWithID,totaltime-Timer);
			if (preTime!=0) {
				// The bank grows by the improvement over the old best. The new time is totaltime -
				// Timer, so the amount added is preTime minus that. With totaltime 330, Timer 150
				// and preTime 200, the new time is 180 and 20 is added. A first finish adds all
				// the remaining seconds instead.
				PlayerPrefs.SetFloat (timebankstring, Timer + PlayerPrefs.GetFloat (timebankstring)-totaltime+preTime); 
			} else {
				PlayerPrefs.SetFloat (timebankstring, Timer + PlayerPrefs.GetFloat (timebankstring)); 
			}
			// The key is rebuilt from the platform user id after the unlock check above has
			// already used the previous value.
			levelstring = Social.localUser.id + "level";
			// The bank total is submitted to the leaderboard only when the stored level is 6 or
			// more and a leaderboard object is assigned.
			if ((PlayerPrefs.GetInt(levelstring)>=6)&&(hb!=null)){
				hb.saveScore(PlayerPrefs.GetFloat(timebankstring));
			}
			newpersonalrecord.gameObject.SetActive(true);
		} else {
			newpersonalrecord.gameObject.SetActive(false);
		}

		endtext.text="RUSH COMPLETED!";
		started=false;
		returnbutton.gameObject.SetActive(true);
		TachometerUI.SetActive(false);
		ControllUI.SetActive(false);
		LoadBike.Current_Bike.GetComponent<BikeControl>().modified.controllable=false;
		StartCoroutine (brakeandwait ());
	}

	/// <summary>
	/// Resumes from pause by restoring normal time scale; audio is unpaused only when the player
	/// has not muted it.
	/// </summary>
	public void continueGame() {
		Time.timeScale=1;
		if (PlayerPrefs.GetInt("audioOff")!=1) {
			AudioListener.pause = false;
		}

		gameonpause=false;
	}

	public void appstorelogin() {
		Social.localUser.Authenticate((bool success) => Debug.Log("platform sign-in: " + success));
	}
	/// <summary>
	/// Flips audioOff between 0 and 1 and pauses or unpauses all audio to match; any other stored
	/// value is left unchanged.
	/// </summary>
	public void audioOnnOff() {
		if (PlayerPrefs.GetInt("audioOff")==1) {
			PlayerPrefs.SetInt("audioOff",0);
			Debug.Log("audio "+PlayerPrefs.GetInt("audioOff"));
			AudioListener.pause = false;
		} else if (PlayerPrefs.GetInt("audioOff")==0) {
			PlayerPrefs.SetInt("audioOff",1);                 
			AudioListener.pause = true;
		}
	}

	/// <summary>
	/// Any value other than 1, including a missing key, becomes 1.
	/// </summary>
	public void ToggleVibration() {
		if (PlayerPrefs.GetInt("vibration")==1) {
			PlayerPrefs.SetInt("vibration",0);
			Debug.Log("vibration "+PlayerPrefs.GetInt("vibration"));
		} else {
				PlayerPrefs.SetInt("vibration",1);
			Debug.Log("vibration "+PlayerPrefs.GetInt("vibration"));
		}
	}

	/// <summary>
	/// Brings the UI toggle and the audio pause state in line with the stored audioOff value.
	/// </summary>
	public void checkAudioOnOff(Toggle toggle) {
		if (PlayerPrefs.GetInt("audioOff") == 1) {
			toggle.isOn = true;
			AudioListener.pause = true;
		} else if (PlayerPrefs.GetInt("audioOff") == 0) {
				AudioListener.pause= false;
				toggle.isOn=false;
		}
	}
	public void checkVibration(Toggle toggle) {
		toggle.isOn = PlayerPrefs.GetInt("vibration") == 1;
	}

	private void InitializeSettings() {
		AudioListener.pause = PlayerPrefs.GetInt("audioOff") == 1;
	}

	/// <summary>
	/// Setting started lets Update begin counting Timer down.
	/// </summary>
	public void gamestarted() {
		started = true;
	}

}
