/*
 * Builds each scene's objects in code and registers one builder per scene with Player, in the
 * order that fixes the build indices. The menu builder wires the lock state, time bank, track card
 * and bike carousel to each other. All six race scenes share one builder, which reads
 * Application.loadedLevel to pick gravel or tarmac bikes. Small helpers make named objects, add
 * one component each and attach button listeners, so every script field points at an object the
 * run can also find by name.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's scenes, laid out in code as the editor would, with only the objects that the
/// scripts look up or that their fields are wired to. Art is blank.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Tracks[i] is build index i + 1; the first GravelTracks entries are gravel and the last is
	/// the tarmac track.
	/// </summary>
	public static readonly string[] Tracks = { "Dust Bowl", "Pine Trail", "Red Rock", "Mud Creek", "Quarry Run", "Harbour Loop" };

	/// <summary>
	/// Parallel to Tracks: entry i goes with Tracks[i], and TrackType slices both arrays with the
	/// same Skip and Take to keep them aligned.
	/// </summary>
	public static readonly int[] TimeToBeat = { 330, 260, 310, 405, 210, 220 };

	/// <summary>
	/// The five gravel bikes, then the three tarmac bikes.
	/// </summary>
	public static readonly string[] Bikes = { "Scout 125", "Trail 250", "Ridge 350", "Summit 450", "Storm 500", "Street 600", "Apex 750", "Bolt 1000" };

	/// <summary>
	/// GravelTracks also splits the build indices (Race treats a level above 5 as tarmac);
	/// GravelBikes splits Bikes into the gravel bikes and the rest.
	/// </summary>
	public const int GravelTracks = 5, GravelBikes = 5;

	/// <summary>
	/// Build order: 0 "MainMenu", 1-5 the gravel tracks, 6 the tarmac track, 7 "loadingscreen".
	/// </summary>
	public static void Add()
	{
		// Reordering these calls changes the build indices that Race and Program compute from
		// Application.loadedLevel.
		Player.AddScene("MainMenu", MainMenu);
		foreach (string track in Tracks)
		{
			Player.AddScene(track, Race);
		}
		Player.AddScene("loadingscreen", LoadingScreen);
	}

	/// <summary>
	/// The new object is named after the component's role, so GameObject.Find can reach it by that
	/// name.
	/// </summary>
	static T Add<T>(string name, GameObject parent = null) where T : Component, new() => Panel(name, parent).AddComponent<T>();

	/// <summary>
	/// A null parent leaves the object at the root; active false creates it hidden from Find until
	/// something activates it.
	/// </summary>
	static GameObject Panel(string name, GameObject parent = null, bool active = true)
	{
		var panel = new GameObject(name);
		panel.transform.parent = parent?.transform;
		panel.SetActive(active);
		return panel;
	}

	/// <summary>
	/// Listeners run in the order given, so for the arrow buttons the track or bike step runs
	/// before the lock refreshes.
	/// </summary>
	static Button Tap(string name, GameObject parent, params Action[] calls)
	{
		var button = Add<Button>(name, parent);
		Array.ForEach(calls, call => button.onClick.AddListener(call));
		return button;
	}

	/// <summary>
	/// One blank sprite per name, in the same order, so art index i matches name index i.
	/// </summary>
	static Sprite[] Art(params string[] names) => names.Select(n => new Sprite { name = n }).ToArray();

	static void MainMenu()
	{
		// Runs first, as it makes the keys that the others read.
		var locks = Add<mechanism>("Mechanism");
		locks.track_list = Tracks;
		locks.tarmacTrackList = new[] { Tracks[4], Tracks[5] };
		locks.lockimage = Add<Image>("BikeLock");
		locks.bikenext = Add<Image>("BikeNext");
		locks.UnlockText = Add<Text>("BikeUnlockText");
		locks.UnlockTextPanel = Panel("BikeUnlockPanel");
		locks.tracknext = Add<Image>("TrackNext");
		locks.Tlockimage = Add<Image>("TrackLock");
		locks.TUnlockText = Add<Text>("TrackUnlockText");
		locks.TUnlockTextPanel = Panel("TrackUnlockPanel");
		locks.lockTarmac = Add<Image>("TarmacLock");

		var bank = Add<timebank>("TimeBank");
		bank.tb = Add<Text>("TimeBankText");
		bank.username = Add<Text>("UserName");
		Add<DontDestroy>("DontDestroy").tb = bank;

		var card = Add<TrackSelector>("TrackDetail");
		card.trackName = Add<Text>("TrackName");
		card.tracktime = Add<Text>("TrackTime");
		card.bestTime = Add<Text>("BestTime");
		card.SaveTime = Add<Text>("SaveTime");
		card.mapImage = Add<Image>("TrackMap");
		card.left = Add<Image>("TrackLeft");
		card.rigt = Add<Image>("TrackRight");
		bank.trackSelector = card;
		// Gravel takes Tracks[0..4] with times 330 to 210; tarmac skips five and takes one, giving
		// "Harbour Loop" with 220.
		card.type_gravel = TrackType("Gravel", card, 0, GravelTracks, locks.setgravel, locks.locktracks);
		card.type_tarmac = TrackType("Tarmac", card, GravelTracks, 1, locks.locktarmac, locks.tarmacTracklock);
		// TrackType put the Button and the TypeSelect on the same object, so the Button is read
		// from it.
		locks.tarmacbutton = card.type_tarmac.GetComponent<Button>();
		// Parented to the arrow image's object, so while that object is inactive Find can't reach
		// the button either.
		Tap("TrackBack", card.left.gameObject, () => card.NextTrack(-1), locks.locktracks, locks.tarmacTracklock);
		Tap("TrackNextButton", card.rigt.gameObject, () => card.NextTrack(1), locks.locktracks, locks.tarmacTracklock);
		Tap("Race", null, card.LoadTrack);

		var carousel = Add<BikeSelector>("Bikes");
		carousel.gameObject.AddComponent<AudioSource>();
		// Only the five gravel bikes are shown, each placed by its index; bikenames still holds
		// all eight names.
		carousel.bikes = Bikes.Take(GravelBikes).Select((bike, i) => Showcase(bike, i, carousel.gameObject)).ToArray();
		carousel.bikenames = Bikes;
		carousel.speed = Add<Slider>("SpeedSlider");
		carousel.handling = Add<Slider>("HandlingSlider");
		carousel.acc = Add<Slider>("AccelerationSlider");
		carousel.Righbtn = Add<Image>("BikeRight");
		carousel.Leftbtn = Add<Image>("BikeLeft");
		carousel.bikenametext = Add<Text>("BikeTitle");
		carousel.bikename = Add<Text>("BikeName");
		carousel.bikeinfo = Add<Text>("BikeInfo");
		Tap("BikeBack", carousel.Leftbtn.gameObject, () => carousel.NextBike(-1), locks.lockbikes);
		Tap("BikeNextButton", carousel.Righbtn.gameObject, () => carousel.NextBike(1), locks.lockbikes);
	}

	/// <summary>
	/// One object per track type: a Button whose listeners are the given lock refreshes, plus a
	/// TypeSelect holding that type's slice of tracks, times and art.
	/// </summary>
	static TypeSelect TrackType(string name, TrackSelector card, int first, int count, params Action[] locks)
	{
		TypeSelect type = Tap(name, null, locks).gameObject.AddComponent<TypeSelect>();
		type.tracknames = Tracks.Skip(first).Take(count).ToArray();
		type.timetobeat = TimeToBeat.Skip(first).Take(count).ToArray();
		type.trackimages = Art(type.tracknames);
		type.trackdetial = card.gameObject;
		return type;
	}

	/// <summary>
	/// Bikes stand 20 units apart in the carousel's row.
	/// </summary>
	static GameObject Showcase(string name, int i, GameObject row)
	{
		var bike = Add<BikeProperties>(name, row);
		bike.transform.localPosition = new Vector3(20f * i, 0f, 0f);
		bike.bikename = name;
		// Takes the second word of the name: "Trail 250" gives "A 250cc gravel bike."; a name
		// without a space would throw here.
		bike.discription = "A " + name.Split(' ')[1] + "cc gravel bike.";
		// The three stats share one value that climbs with the index: 0.4 for i = 0, 1.0 for i =
		// 4.
		bike.speed = bike.handling = bike.acceleration = 0.4f + 0.15f * i;
		return bike.gameObject;
	}

	static void LoadingScreen()
	{
		var screen = Add<loadingscreen>("LoadingScreen");
		// Both fields get the same Tracks array, not copies.
		screen.tracknames = screen.TrackTextNames = Tracks;
		screen.trackiamges = Art(Tracks);
		screen.bikenames = Bikes;
		screen.bikeimages = Art(Bikes);
		// These counts tell the screen where gravel ends in the track and bike lists.
		screen.GravelTrackCount = GravelTracks;
		screen.GravelBikeCount = GravelBikes;
		screen.selectedtrack = Add<Image>("LoadingTrackImage");
		screen.bikeimage = Add<Image>("LoadingBikeImage");
		screen.homeimage = Add<Image>("HomeImage");
		screen.TrackName = Add<Text>("LoadingTrack");
		screen.BikeName = Add<Text>("LoadingBike");
		screen.tip = Add<Text>("Tip");
		screen.bike = Panel("BikePanel");
		screen.track = Panel("TrackPanel");
	}

	/// <summary>
	/// Every track: five checkpoints 40 units apart along z, a grass verge and a bunny jump.
	/// </summary>
	static void Race()
	{
		var camera = Add<Camera>("Main Camera");
		camera.tag = "MainCamera";
		// Only its tag is needed, so the object isn't kept in a variable.
		new GameObject("BikePosition") { tag = "BikePosition" };
		GameObject canvas = Panel("Canvas_lorneren");
		Add<Animation>("Countdown", canvas);
		Add<Collider>("Grass").tag = "Grass";
		Add<Collider>("Bunny").tag = "Bunny";

		var settings = Add<GameSettings>("GameSettings");
		settings.gameObject.AddComponent<AudioSource>();
		settings.hb = settings.gameObject.AddComponent<LornerenLeaderBoard>();
		settings.cheers = new AudioClip { name = "cheers" };
		settings.TimerText = Add<Text>("Timer", canvas);
		settings.LapText = Add<Text>("Lap", canvas);
		settings.endtext = Add<Text>("Status", canvas);
		settings.TimeBank = Add<Text>("RaceTimeBank", canvas);
		settings.wrongway = Add<Text>("WrongWay", canvas);
		settings.ControllUI = Panel("Controls", canvas);
		settings.TachometerUI = Panel("Tachometer", canvas);
		settings.endpanel = Panel("EndPanel", canvas);
		settings.endtime = Add<Text>("YourRush", settings.endpanel);
		settings.previousTime = Add<Text>("BestRush", settings.endpanel);
		settings.SavedTime = Add<Text>("Savings", settings.endpanel);
		settings.newpersonalrecord = Add<Text>("NewRecord", settings.endpanel);
		var navigation = Add<LoadLevel>("Navigation");
		settings.returnbutton = Tap("Home", settings.endpanel, navigation.Home);
		Tap("Retry", settings.endpanel, navigation.Retry);

		// One buttonpress per BType value, named after the value and placed under Controls.
		foreach (buttonpress.BType type in Enum.GetValues<buttonpress.BType>())
		{
			Add<buttonpress>(type.ToString(), settings.ControllUI).current = type;
		}
		var options = Add<OptionsMenu>("Options");
		options.joystick = Panel("Joystick", settings.ControllUI);
		options.brakeleft = Panel("BrakeLeft", settings.ControllUI);
		options.brakeright = Panel("BrakeRight", settings.ControllUI);
		// The pause menu starts inactive.
		Add<playandpause>("Pause").ingamemenu = Panel("PauseMenu", canvas, false);

		// With the build order in Add, only level 6, "Harbour Loop", is above GravelTracks.
		bool tarmac = Application.loadedLevel > GravelTracks;
		var unlock = Add<UnlockMechanism>("Unlock", canvas);
		unlock.gameSettings = settings;
		unlock.trackNames = Tracks;
		// Seven entries: indexes 0 to 3 are Bikes[0] to Bikes[3], index 4 is empty, 5 is Bikes[4]
		// and 6 is Bikes[7]; Art still makes a sprite for the empty one.
		unlock.bikeNames = new[] { Bikes[0], Bikes[1], Bikes[2], Bikes[3], "", Bikes[4], Bikes[7] };
		unlock.trackImages = Art(unlock.trackNames);
		unlock.bikeImages = Art(unlock.bikeNames);
		unlock.trackPanel = Panel("UnlockTrack", unlock.gameObject);
		unlock.bikePanel = Panel("UnlockBike", unlock.gameObject, false);
		unlock.crf250R = Panel("crf250R", unlock.gameObject, false);
		unlock.txtTrackName = Add<Text>("UnlockTrackName", unlock.trackPanel);
		unlock.imgTrack = Add<Image>("UnlockTrackImage", unlock.trackPanel);
		unlock.txtBikeName = Add<Text>("UnlockBikeName", unlock.bikePanel);
		unlock.imgBike = Add<Image>("UnlockBikeImage", unlock.bikePanel);
		// Turned off only after its children exist; while inactive neither it nor its texts are
		// found by name.
		unlock.gameObject.SetActive(false);
		settings.unlockpanel = unlock.gameObject;

		var tutorial = Add<TutorialScript>("Tutorial", canvas);
		tutorial.TutorialTexts = new[] { "Press A to accelerate.", "Press B to brake.", "Lean into the corners." };
		tutorial.TutorialImages = Art(tutorial.TutorialTexts);
		tutorial.TutorialText = Add<Text>("TutorialText", tutorial.gameObject);
		tutorial.TutorialImage = Add<Image>("TutorialImage", tutorial.gameObject);
		tutorial.next = Tap("TutorialNext", tutorial.gameObject, () => tutorial.nexttutorial(1));
		tutorial.previous = Tap("TutorialPrevious", tutorial.gameObject, () => tutorial.nexttutorial(-1));
		// Close resumes the game first, then hides the tutorial.
		Tap("TutorialClose", tutorial.gameObject, settings.continueGame, () => tutorial.gameObject.SetActive(false));
		// Starts inactive; the gates keep a direct reference to it, which works while it is
		// hidden.
		tutorial.gameObject.SetActive(false);

		// Gates 1 to 5 stand at z = 40, 80, 120, 160 and 200; only gate 1 has TutoOn.
		for (int i = 1; i <= 5; i++)
		{
			var gate = Add<checkpoint>("Checkpoint" + i);
			gate.tag = "Checkpoint";
			gate.gameObject.AddComponent<BoxCollider>();
			gate.transform.position = new Vector3(0f, 0f, 40f * i);
			gate.checkpointnum = i;
			gate.TutoOn = i == 1;
			gate.TutorialPlane = tutorial.gameObject;
		}

		var loader = Add<LoadBike>("LoadBike");
		loader.gameObject.AddComponent<AudioSource>();
		// Gravel races get Bikes[0..4]; tarmac skips five and takes three, giving Street 600, Apex
		// 750 and Bolt 1000. Select passes each bike's index to Bike.
		loader.bikes = Bikes.Skip(tarmac ? GravelBikes : 0).Take(tarmac ? 3 : GravelBikes).Select(Bike).ToArray();
		loader.cam = camera.gameObject.AddComponent<BikeCamera>();
		loader.needle = Add<Image>("Needle", settings.TachometerUI);
		loader.bar = Add<Image>("ShiftBar", settings.TachometerUI);
		loader.speed = Add<Text>("Speed", settings.TachometerUI);
		loader.gear = Add<Text>("Gear", settings.TachometerUI);
		loader.maxspeed = 80;
		loader.color = new Color(1f, 0f, 0f, 1f);
	}

	/// <summary>
	/// A bike prefab: inactive until LoadBike spawns a copy.
	/// </summary>
	static GameObject Bike(string name, int i)
	{
		var control = Add<BikeControl>(name);
		control.tag = "Bike";
		control.gameObject.AddComponent<BoxCollider>();
		control.gameObject.AddComponent<Rigidbody>();
		control.gameObject.AddComponent<BikeGUI>();
		control.bikeSetting.hitGround = new[] { new BikeControl.HitGround(), new BikeControl.HitGround() };
		// Grows with the position in the race's list: 0, 5, 10 and so on.
		control.addToMaxSpeed = 5 * i;
		control.startsound = new AudioClip { name = "engine" };
		Add<offreadtracker>("OffRoadTracker", control.gameObject);
		// Inactive, so name and tag lookups skip the prefab itself.
		control.gameObject.SetActive(false);
		return control.gameObject;
	}
}
