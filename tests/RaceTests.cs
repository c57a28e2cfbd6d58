/*
 * Plays whole scenes through Load and Race: loading, the countdown, checkpoints and laps, winning
 * and losing, resets, pausing and the tutorial. A level load asked for during a frame runs at the
 * end of that Player.Step, after destroys. So the new scene's objects can be found after one Step
 * and run Start on the next. Results are read back from PlayerPrefs under GameTest's p1 keys and
 * the NAME value that Race stores.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RaceTests : GameTest
{
	[Fact]
	public void LoadTrackShowsTheChoiceOnTheLoadingScreenAndLoadsIt()
	{
		Load("MainMenu");
		Tap("Gravel");
		Tap("TrackNextButton");
		GameSettings.selectedbike = 2;
		// Race leads to the loading screen, whose texts exist only after the next Step; the Step
		// after that fills them and ends on the chosen track's build index.
		Tap("Race");
		Player.Step(0.1f);
		Text track = Text("LoadingTrack"), bike = Text("LoadingBike"), tip = Text("Tip");
		Player.Step(0.1f);
		Assert.Equal("Pine Trail", track.text);
		Assert.Equal("Ridge 350", bike.text);
		Assert.StartsWith("Tip: ", tip.text);
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void LoadingScreenTakesTarmacBikesAfterTheGravelOnes()
	{
		// A tarmac track with bike index 1 must show the first tarmac bike, counted after the
		// gravel bikes.
		GameSettings.trackname = "Harbour Loop";
		GameSettings.selectedbike = 1;
		Scenes.Add();
		Application.LoadLevel("loadingscreen");
		Player.Step(0.1f);
		Text bike = Text("LoadingBike");
		Player.Step(0.1f);
		Assert.Equal("Apex 750", bike.text);
		Assert.Equal(6, Application.loadedLevel);
	}

	[Fact]
	public void NavigationGoesHomeThroughTheLoadingScreenAndRetriesAtFullSpeed()
	{
		Race(3);
		GameSettings.selectedbike = 2;
		GameObject.Find("Pause").GetComponent<playandpause>().pause();
		// Retry from pause reloads the same track and puts timeScale back to 1.
		GameObject.Find("Navigation").GetComponent<LoadLevel>().Retry();
		Run(0.2f);
		Assert.Equal(3, Application.loadedLevel);
		Assert.Equal(1f, Time.timeScale);

		GameObject.Find("Pause").GetComponent<playandpause>().pause();
		// Home restores timeScale and resets the bike at once. It then goes to the loading screen,
		// build index 7, one Step later, and to the main menu, index 0, one Step after that.
		GameObject.Find("Navigation").GetComponent<LoadLevel>().Home();
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(0, GameSettings.selectedbike);
		Player.Step(0.1f);
		Assert.Equal(7, Application.loadedLevel);
		Player.Step(0.1f);
		Assert.Equal(0, Application.loadedLevel);

		// Loading the loading screen directly also restores a timeScale left at the pause value.
		Time.timeScale = 0.001f;
		new GameObject("Navigation").AddComponent<LoadLevel>().Load("loadingscreen");
		Player.Step(0.1f);
		Assert.Equal(7, Application.loadedLevel);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void FirstPersistentObjectSurvivesLoadsAndLaterCopiesGo()
	{
		Player.AddScene("Empty", () => { });
		// When the Empty scene loads, only the first DontDestroy survives among unparented
		// objects, and the second copy is gone.
		DontDestroy first = new GameObject("First").AddComponent<DontDestroy>();
		new GameObject("Second").AddComponent<DontDestroy>();
		Application.LoadLevel("Empty");
		Player.Step(0.1f);
		Assert.Same(first.gameObject, GameObject.Find("First"));
		Assert.Null(GameObject.Find("Second"));
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
	}

	[Fact]
	public void RaceStartSpawnsTheBikeHoldsItForTheCountdownThenHandsItOver()
	{
		GameSettings.selectedbike = 2;
		PlayerPrefs.SetInt("TutorialOff", 1);
		// Until the countdown ends, the spawned bike is held: it is not controllable and its drag
		// is 10.
		Load("Dust Bowl");
		GameObject bike = LoadBike.Current_Bike;
		Assert.Equal("Ridge 350", bike.name);
		Assert.Equal(GameObject.Find("BikePosition").transform.position, bike.transform.position);
		Assert.Same(bike.transform, GameObject.Find("Main Camera").GetComponent<BikeCamera>().target);
		Assert.Same(GameObject.Find("Speed").GetComponent<Text>(), bike.GetComponent<BikeGUI>().speedText);
		Assert.True(GameObject.Find("Canvas_lorneren/Countdown").GetComponent<Animation>().isPlaying);
		Assert.False(bike.GetComponent<BikeControl>().modified.controllable);
		Assert.Equal(10f, bike.GetComponent<Rigidbody>().drag);
		Assert.True(Social.localUser.authenticated);

		// After 3.3 seconds the race has not started yet. Calling gamestarted and running on hands
		// control over, drops drag to 0 and removes the countdown.
		Run(3.3f);
		Assert.False(GameSettings.started);
		GameObject.Find("GameSettings").GetComponent<GameSettings>().gamestarted();
		Assert.True(GameSettings.started);
		Run(0.3f);
		Assert.True(GameSettings.started);
		Assert.True(bike.GetComponent<BikeControl>().modified.controllable);
		Assert.Equal(0f, bike.GetComponent<Rigidbody>().drag);
		Assert.Equal(90, bike.GetComponentInChildren<offreadtracker>().maxspeed);
		Assert.Null(GameObject.Find("Canvas_lorneren/Countdown"));
	}

	[Fact]
	public void ClockCountsDownAndCheckpointsCountLaps()
	{
		// Passing the five gates of lap 1 moves the lap text to 2 / 2 and sets the next checkpoint
		// back to 1.
		GameSettings settings = Race(2);
		Assert.Equal("Lap : 1 / 2", Text("Lap").text);
		Ride(1);
		Ride(2);
		Assert.Equal("2/5", Text("Status").text);
		Ride(3);
		Ride(4);
		Ride(5);
		Assert.Equal("Lap : 2 / 2", Text("Lap").text);
		Assert.Equal(1, GameSettings.NextCheckPoint);
		Assert.True(GameSettings.started);

		GameSettings.Timer = 125.5f;
		// A zero-second Step gives deltaTime 0, so the timer stays at 125.5 and shows as 02:05:50.
		Player.Step(0f);
		Assert.Equal("Savings : 02:05:50", Text("Timer").text);
	}

	[Fact]
	public void WinSavesTheBestTimeFillsTheBankAndUnlocksTheNextLevel()
	{
		Race(1);
		RideAll();
		Assert.Equal("RUSH COMPLETED!", Text("Status").text);
		// The whole ride takes well under a second, so the best falls between 0.5 and 1 and the
		// bank gains 330 minus that best.
		float best = PlayerPrefs.GetFloat("AlexDust Bowl");
		Assert.InRange(best, 0.5f, 1f);
		Assert.Equal(330f - best, PlayerPrefs.GetFloat("p1TimeBank"), 3);
		Assert.Equal(1, PlayerPrefs.GetInt("p1level"));
		Assert.Empty(Social.reportedScores);
		Assert.Equal("Pine Trail", Text("UnlockTrackName").text);

		Run(1.2f);
		Assert.StartsWith("Your Rush    : 00:00:", Text("YourRush").text);
		// Both results lines are 15 characters of label and then the time, so this compares the
		// times alone: a new best equals this run.
		Assert.Equal(Text("YourRush").text.Substring(15), Text("BestRush").text.Substring(15));
		Assert.StartsWith("Savings      : 05:29:", Text("Savings").text);
		Assert.True(GameObject.Find("NewRecord").activeSelf);

		GameObject.Find("Unlock").GetComponent<UnlockMechanism>().ShowBike();
		Assert.Equal("Trail 250", Text("UnlockBikeName").text);
	}

	[Fact]
	public void ImprovedBestAddsOnlyTheImprovementAndNoLevelIsUnlockedTwice()
	{
		// The old bank of 320 equals 330 - 10, so adding only the improvement over the best of 10
		// leaves the bank at 330 minus the new best. Level 3 stays.
		PlayerPrefs.SetFloat("AlexDust Bowl", 10f);
		PlayerPrefs.SetFloat("p1TimeBank", 320f);
		PlayerPrefs.SetInt("p1level", 3);
		Race(1);
		RideAll();
		float best = PlayerPrefs.GetFloat("AlexDust Bowl");
		Assert.Equal(330f - best, PlayerPrefs.GetFloat("p1TimeBank"), 3);
		Assert.Equal(3, PlayerPrefs.GetInt("p1level"));
		Assert.Null(GameObject.Find("Unlock"));
	}

	[Fact]
	public void SlowerRunKeepsTheOldBestShownWithItsHundredthsCarried()
	{
		PlayerPrefs.SetFloat("AlexDust Bowl", 0.996f);
		PlayerPrefs.SetFloat("p1TimeBank", 7f);
		Race(1);
		// Two extra seconds make this run slower than 0.996, so nothing is saved. The old best's
		// 99.6 hundredths round to 100 and carry into one second, showing 00:01:00.
		Run(2f);
		RideAll();
		Run(1.2f);
		Assert.Equal(0.996f, PlayerPrefs.GetFloat("AlexDust Bowl"));
		Assert.Equal(7f, PlayerPrefs.GetFloat("p1TimeBank"));
		Assert.Equal("Best Rush    : 00:01:00", Text("BestRush").text);
		Assert.Null(GameObject.Find("NewRecord"));
	}

	[Fact]
	public void LoseWhenTheClockRunsOutSavesNothing()
	{
		Race(1);
		Ride(1);
		// With the timer near zero, the clock runs out within Run(0.2f). Your Rush shows the full
		// 330 seconds, and nothing is saved.
		GameSettings.Timer = 0.05f;
		Run(0.2f);
		Assert.Equal("RUSH AGAIN!", Text("Status").text);
		Assert.False(LoadBike.Current_Bike.GetComponent<BikeControl>().modified.controllable);
		Run(1.2f);
		Assert.Equal("Your Rush    : 05:30:00", Text("YourRush").text);
		Assert.Equal("Best Rush    : _ _ _", Text("BestRush").text);
		Assert.True(GameObject.Find("Home").activeSelf);
		Assert.Equal(0f, PlayerPrefs.GetFloat("AlexDust Bowl"));
		Assert.Equal(0f, PlayerPrefs.GetFloat("p1TimeBank"));
		Assert.Equal(0, PlayerPrefs.GetInt("p1level"));
	}

	/// <summary>
	/// Skipping to gate 3 and riding gate 2 the wrong way both send the bike back to gate 1,
	/// stopped, with gate 2 next and one vibration.
	/// </summary>
	[Theory]
	[InlineData(3, false)]
	[InlineData(2, true)]
	public void SkippedOrWrongWayCheckpointPutsTheBikeBackAtTheLastOne(int gate, bool backwards)
	{
		Race(1);
		Ride(1);
		LoadBike.Current_Bike.GetComponent<Rigidbody>().velocity = Vector3.one;
		Ride(gate, backwards);
		Assert.Equal("Resetting", Text("WrongWay").text);
		Run(1f);
		Assert.Equal(GameObject.Find("Checkpoint1").transform.position, LoadBike.Current_Bike.transform.position);
		Assert.Equal(Vector3.zero, LoadBike.Current_Bike.GetComponent<Rigidbody>().velocity);
		Assert.Equal(2, GameSettings.NextCheckPoint);
		Assert.Equal(1, Handheld.vibrations);
	}

	[Fact]
	public void OffRoadSlowsTheBikeThenPutsItBackAndJumpsTooFastCrash()
	{
		Race(1);
		Ride(1);
		GameObject bike = LoadBike.Current_Bike;
		GameObject tracker = bike.GetComponentInChildren<offreadtracker>().gameObject;
		Collider grass = GameObject.Find("Grass").GetComponent<Collider>();
		bike.transform.position = new Vector3(30f, 0f, 50f);
		// Nineteen frames on grass only slow the bike, down to drag 0.018; two more stays put it
		// back at the last checkpoint.
		for (int i = 0; i < 19; i++)
		{
			tracker.SendMessage("OnTriggerStay", grass);
			Player.Step(0.1f);
		}
		Assert.Equal("Off-Road", Text("WrongWay").text);
		Assert.Equal(new Vector3(30f, 0f, 50f), bike.transform.position);
		Assert.Equal(0.018f, bike.GetComponent<Rigidbody>().drag, 4);
		tracker.SendMessage("OnTriggerStay", grass);
		tracker.SendMessage("OnTriggerStay", grass);
		Assert.Equal(GameObject.Find("Checkpoint1").transform.position, bike.transform.position);
		Assert.Equal(0.01f, bike.GetComponent<Rigidbody>().drag);

		Collider bunny = GameObject.Find("Bunny").GetComponent<Collider>();
		// A speed of 80.9 on the jump does not crash but 81 does; this test checks no speed in
		// between.
		bike.GetComponent<BikeControl>().speed = 80.9f;
		tracker.SendMessage("OnTriggerStay", bunny);
		Assert.False(BikeAnimation.crashnow);
		Assert.Equal(0.06f, bike.GetComponent<Rigidbody>().drag, 4);
		bike.GetComponent<BikeControl>().speed = 81f;
		bike.GetComponent<Rigidbody>().drag = 0.98f;
		tracker.SendMessage("OnTriggerStay", bunny);
		tracker.SendMessage("OnTriggerStay", bunny);
		Assert.True(BikeAnimation.crashnow);
		Assert.Equal(1.03f, bike.GetComponent<Rigidbody>().drag, 4);
		Assert.Equal(20f, bike.GetComponent<Rigidbody>().angularDrag);
	}

	[Fact]
	public void ResetPutsTheBikeAtTheLastCheckpoint()
	{
		Race(1);
		Ride(1);
		Ride(2);
		GameObject bike = LoadBike.Current_Bike;
		bike.transform.position = new Vector3(9f, 0f, 9f);
		// Both reset paths move the bike to the spot expected after gates 1 and 2.
		GameObject.Find("LoadBike").GetComponent<LoadBike>().resetBike();
		Assert.Equal(new Vector3(0f, 0f, 80f), bike.transform.position);
		Assert.Equal(1, Handheld.vibrations);

		bike.transform.position = new Vector3(9f, 0f, 9f);
		bike.GetComponentInChildren<offreadtracker>().ResetBike();
		Assert.Equal(new Vector3(0f, 0f, 80f), bike.transform.position);
	}

	[Fact]
	public void TouchButtonsDriveTheBike()
	{
		Race(1);
		BikeControl bike = LoadBike.Current_Bike.GetComponent<BikeControl>();
		var touch = new UnityEngine.EventSystems.PointerEventData();
		// Pressing each button sets its input, and releasing it clears that input again.
		GameObject.Find("accel").GetComponent<buttonpress>().OnPointerDown(touch);
		GameObject.Find("reverse").GetComponent<buttonpress>().OnPointerDown(touch);
		GameObject.Find("brake").GetComponent<buttonpress>().OnPointerDown(touch);
		Assert.Equal(1f, bike.accelForward);
		Assert.Equal(-1f, bike.accelBack);
		Assert.True(bike.brake);
		GameObject.Find("accel").GetComponent<buttonpress>().OnPointerUp(touch);
		GameObject.Find("reverse").GetComponent<buttonpress>().OnPointerUp(touch);
		GameObject.Find("brake").GetComponent<buttonpress>().OnPointerUp(touch);
		Assert.Equal(0f, bike.accelForward);
		Assert.Equal(0f, bike.accelBack);
		Assert.False(bike.brake);
	}

	[Fact]
	public void PauseNearlyStopsTimeAndResumingKeepsAMutedGameMuted()
	{
		GameSettings settings = Race(1);
		playandpause pause = GameObject.Find("Pause").GetComponent<playandpause>();
		pause.pause();
		Assert.Equal(0.001f, Time.timeScale);
		Assert.True(AudioListener.pause);
		Assert.True(GameSettings.gameonpause);
		pause.unpause();
		Assert.Equal(1f, Time.timeScale);
		Assert.False(AudioListener.pause);
		Assert.False(GameSettings.gameonpause);

		// With audioOff saved, continueGame and unpause restore the time but leave audio paused.
		PlayerPrefs.SetInt("audioOff", 1);
		pause.pause();
		settings.continueGame();
		Assert.Equal(1f, Time.timeScale);
		Assert.True(AudioListener.pause);
		pause.pause();
		pause.unpause();
		Assert.True(AudioListener.pause);
	}

	[Fact]
	public void TutorialOpensOnAFirstRunAndPagesThrough()
	{
		Race(1);
		// Race turns the tutorial off, so it is turned back on here to make it open at the first
		// gate.
		PlayerPrefs.SetInt("TutorialOff", 0);
		Ride(1);
		Assert.Equal(0.001f, Time.timeScale);
		Assert.True(GameSettings.gameonpause);
		Assert.Equal("Press A to accelerate.", Text("TutorialText").text);
		TutorialScript tutorial = GameObject.Find("Tutorial").GetComponent<TutorialScript>();
		tutorial.nexttutorial(1);
		Assert.Equal("Press B to brake.", tutorial.TutorialText.text);
		Assert.True(tutorial.previous.gameObject.activeSelf);
		tutorial.nexttutorial(1);
		Assert.False(tutorial.next.gameObject.activeSelf);
		tutorial.initializeTutorial();
		Assert.True(tutorial.next.gameObject.activeSelf);
		Assert.False(tutorial.previous.gameObject.activeSelf);
		Tap("TutorialClose");
		Assert.Equal(1f, Time.timeScale);
		Assert.Null(GameObject.Find("Tutorial"));
	}

	[Fact]
	public void TutorialStaysShutOnceTheTrackHasABest()
	{
		// A saved best for the track keeps the tutorial shut even with TutorialOff at 0.
		PlayerPrefs.SetFloat("AlexDust Bowl", 100f);
		Race(1);
		PlayerPrefs.SetInt("TutorialOff", 0);
		Ride(1);
		Assert.Equal(1f, Time.timeScale);
		Assert.Null(GameObject.Find("Tutorial"));
	}

	[Fact]
	public void SmallBehaviours()
	{
		Text tap = new GameObject("Tap").AddComponent<Text>();
		tap.gameObject.AddComponent<TapText>();
		Player.Step(0f);
		// The alpha swings between 0 and 1 every 1.5 seconds: 33 seconds ends at 0, and a further
		// 0.75 lands on 0.5.
		Assert.Equal(0f, tap.color.a);
		Run(1.5f);
		Assert.Equal(1f, tap.color.a, 3);
		Run(1.5f);
		Assert.Equal(0f, tap.color.a, 3);
		Run(30f);
		Player.Step(0.75f);
		Assert.Equal(0.5f, tap.color.a, 3);

		RearLookAt mirror = new GameObject("Mirror").AddComponent<RearLookAt>();
		mirror.target = new GameObject("Rider").transform;
		mirror.target.localPosition = new Vector3(0f, 0f, 5f);
		slowmotion slow = new GameObject("Slow").AddComponent<slowmotion>();
		slow.speed = 0.5f;
		Player.Step(0.1f);
		// The target sits at z 5, and the mirror ends up facing -z, away from it.
		Assert.Equal(-1f, mirror.transform.forward.z, 4);
		Assert.Equal(0.5f, Time.timeScale);

		GizmoObject gizmo = new GameObject("Gizmo").AddComponent<GizmoObject>();
		gizmo.GSize = 2f;
		gizmo.transform.position = new Vector3(1f, 2f, 3f);
		gizmo.gameObject.SendMessage("OnDrawGizmos", null);
		// The gizmo cube is drawn GSize on each side, centred on the object's position.
		Assert.Equal(new Vector3(2f, 2f, 2f), Gizmos.cubeSize);
		Assert.Equal(new Vector3(1f, 2f, 3f), Gizmos.cubeCenter);
	}
}
