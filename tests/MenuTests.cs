/*
 * Drives the menu scripts one at a time. Each test builds its objects with Make and runs one
 * Player.Step so OnEnable and Start run. It then calls the script's button methods and checks the
 * shown UI and the static GameSettings and OptionsMenu fields. Saved progress goes straight into
 * PlayerPrefs under the keys the scripts read. GameTest's constructor resets the world,
 * PlayerPrefs and those statics, so every test starts from the same state.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
	/// <summary>
	/// Builds a carousel with one bike per given speed, named "Bike 0", "Bike 1" and so on, then
	/// runs one frame. Make fills only GameObject and UnityEngine.UI fields, so the AudioSource is
	/// added to the carousel's object by hand.
	/// </summary>
	static BikeSelector Carousel(params float[] speeds)
	{
		BikeSelector carousel = Make<BikeSelector>();
		carousel.gameObject.AddComponent<AudioSource>();
		carousel.bikenames = speeds.Select((_, i) => "Bike " + i).ToArray();
		carousel.bikes = speeds.Select((speed, i) =>
		{
			BikeProperties bike = Make<BikeProperties>("Bike " + i);
			bike.bikename = "Bike " + i;
			bike.discription = "Bike number " + i;
			bike.speed = speed;
			return bike.gameObject;
		}).ToArray();
		Player.Step(0.1f);
		return carousel;
	}

	[Fact]
	public void BikeCarouselShowsTheChosenBikeAndSlidesTheRow()
	{
		BikeSelector carousel = Carousel(0.2f, 0.6f, 0.9f);
		Assert.False(carousel.Leftbtn.gameObject.activeSelf);
		Assert.True(carousel.Righbtn.gameObject.activeSelf);
		Assert.Equal(0.2f, carousel.speed.value);

		// One step right, with six seconds for the slide, leaves the row at x -20 and makes bike 1
		// the selected bike.
		carousel.NextBike(1);
		Run(6f);
		Assert.Equal(0.6f, carousel.speed.value);
		Assert.Equal("Bike 1", carousel.bikename.text);
		Assert.Equal("Bike number 1", carousel.bikeinfo.text);
		Assert.Equal("Bike 1", carousel.bikenametext.text);
		Assert.Equal(1, GameSettings.selectedbike);
		Assert.Equal(-20f, carousel.transform.position.x, 0);

		// initializebike with setrightbuttion goes back to bike 0 and slides the row to x 0 within
		// a single frame.
		carousel.initializebike();
		carousel.setrightbuttion();
		Player.Step(0.1f);
		Assert.Equal(0f, carousel.transform.position.x, 1);
		Assert.Equal(0, GameSettings.selectedbike);
		Assert.Equal("Bike 0", carousel.bikenametext.text);
	}

	[Fact]
	public void BikeCarouselHidesTheArrowsAtEitherEndAndClampsItsSliders()
	{
		// Slider.value clamps to 0..1, so a speed of 1.7 shows as 1 and -0.5 shows as 0.
		BikeSelector carousel = Carousel(1.7f, -0.5f);
		Assert.Equal(1f, carousel.speed.value);
		carousel.NextBike(1);
		Assert.Equal(0f, carousel.speed.value);
		Assert.False(carousel.Righbtn.gameObject.activeSelf);
		Assert.True(carousel.Leftbtn.gameObject.activeSelf);

		// A step past either end is ignored, so the selected index stays within 0..1.
		carousel.NextBike(1);
		Assert.Equal(1, GameSettings.selectedbike);
		carousel.NextBike(-1);
		Assert.False(carousel.Leftbtn.gameObject.activeSelf);
		Assert.True(carousel.Righbtn.gameObject.activeSelf);
		carousel.NextBike(-1);
		Assert.Equal(0, GameSettings.selectedbike);
	}

	[Fact]
	public void BikeIndexButtonsStayWithinTheBikes()
	{
		// setTotal(2) bounds the index to 0..1. Two increases stop at 1, two decreases stop at 0,
		// and initializebike sets 1 back to 0.
		GameSettings settings = new GameObject("GameSettings").AddComponent<GameSettings>();
		settings.setTotal(2);
		settings.increaseSelect();
		settings.increaseSelect();
		Assert.Equal(1, GameSettings.selectedbike);
		settings.decreaseSelect();
		settings.decreaseSelect();
		Assert.Equal(0, GameSettings.selectedbike);
		settings.increaseSelect();
		settings.initializebike();
		Assert.Equal(0, GameSettings.selectedbike);
	}

	/// <summary>
	/// The id is set before the first frame, so the keys built at Start are rider7level and
	/// rider7TimeBank rather than the p1 keys from GameTest.
	/// </summary>
	static mechanism Locks()
	{
		Social.localUser.id = "rider7";
		mechanism locks = Make<mechanism>();
		locks.track_list = Scenes.Tracks;
		locks.tarmacTrackList = new[] { "Quarry Run", "Harbour Loop" };
		Player.Step(0.1f);
		return locks;
	}

	[Fact]
	public void BikeLocksFollowTheSavedLevel()
	{
		mechanism locks = Locks();
		Assert.Equal("rider7level", GameSettings.levelstring);
		Assert.Equal("rider7TimeBank", GameSettings.timebankstring);

		GameSettings.selectedbike = 1;
		locks.lockbikes();
		Assert.True(locks.lockimage.gameObject.activeSelf);
		Assert.Equal("You need to win Dust Bowl to unlock this bike.", locks.UnlockText.text);

		PlayerPrefs.SetInt("rider7level", 1);
		locks.lockbikes();
		Assert.False(locks.lockimage.gameObject.activeSelf);
		Assert.True(locks.bikenext.gameObject.activeSelf);
	}

	[Fact]
	public void SavedLevelOpensTheBikesAndTarmac()
	{
		mechanism locks = Locks();
		// A saved level of 4 still locks bike 4 and the tarmac button, and level 5 opens both. On
		// tarmac, bike 2 waits on Harbour Loop, but after setgravel it is open again.
		PlayerPrefs.SetInt("rider7level", 4);
		GameSettings.selectedbike = 4;
		locks.lockbikes();
		Assert.Equal("You need to win Quarry Run to unlock this bike.", locks.UnlockText.text);
		locks.locktarmac();
		Assert.False(locks.tarmacbutton.interactable);
		Assert.True(locks.lockTarmac.gameObject.activeSelf);

		PlayerPrefs.SetInt("rider7level", 5);
		locks.lockbikes();
		Assert.False(locks.lockimage.gameObject.activeSelf);
		locks.locktarmac();
		Assert.True(locks.tarmacbutton.interactable);
		Assert.False(locks.lockTarmac.gameObject.activeSelf);

		GameSettings.selectedbike = 2;
		locks.tarmacBikeLock();
		Assert.Equal("You need to win Harbour Loop track to unlock this Bike.", locks.UnlockText.text);
		GameSettings.selectedbike = 1;
		locks.tarmacBikeLock();
		Assert.False(locks.lockimage.gameObject.activeSelf);

		locks.setgravel();
		GameSettings.selectedbike = 2;
		locks.tarmacBikeLock();
		Assert.False(locks.lockimage.gameObject.activeSelf);
	}

	/// <summary>
	/// Gravel gets three tracks and tarmac one, each type on its own object with a Button, and a
	/// frame runs before the test taps them.
	/// </summary>
	static TrackSelector Card()
	{
		TrackSelector card = Make<TrackSelector>();
		card.type_gravel = Make<TypeSelect>("Gravel");
		card.type_gravel.gameObject.AddComponent<Button>();
		card.type_gravel.tracknames = new[] { "Dust Bowl", "Pine Trail", "Red Rock" };
		card.type_gravel.timetobeat = new[] { 330, 260, 310 };
		card.type_gravel.trackimages = new Sprite[3];
		card.type_gravel.trackdetial = card.gameObject;
		card.type_tarmac = Make<TypeSelect>("Tarmac");
		card.type_tarmac.gameObject.AddComponent<Button>();
		card.type_tarmac.tracknames = new[] { "Harbour Loop" };
		card.type_tarmac.timetobeat = new[] { 220 };
		Player.Step(0.1f);
		return card;
	}

	[Fact]
	public void TrackTypeButtonHandsItsTracksToTheCard()
	{
		PlayerPrefs.SetString("NAME", "Alex");
		PlayerPrefs.SetFloat("AlexPine Trail", 100.5f);
		TrackSelector card = Card();
		// Tapping the gravel button hands its tracks to the card at the first one. With no saved
		// best, the best line ends after the colon.
		card.type_gravel.GetComponent<Button>().onClick.Invoke();
		Assert.Equal("Dust Bowl", card.trackName.text);
		Assert.Equal("Time To Rush : 05:30:00", card.tracktime.text);
		Assert.Equal("Best Rush    : ", card.bestTime.text);
		Assert.False(card.left.gameObject.activeSelf);

		// Times show as minutes, seconds and hundredths. A best of 100.5, saved under the NAME
		// value plus the track name, shows 01:40:50. The saving 260 - 100.5 = 159.5 shows
		// 02:39:50.
		card.NextTrack(1);
		Assert.Equal("Pine Trail", card.trackName.text);
		Assert.Equal("Best Rush    : 01:40:50", card.bestTime.text);
		Assert.Equal("Savings      : 02:39:50", card.SaveTime.text);
		Assert.True(card.left.gameObject.activeSelf);
		card.NextTrack(1);
		Assert.Equal("Red Rock", card.trackName.text);
		Assert.False(card.rigt.gameObject.activeSelf);

		card.assigntracks(new Sprite[2], new[] { "Quarry Run", "Harbour Loop" }, new[] { 210, 220 });
		card.NextTrack(1);
		card.NextTrack(-1);
		Assert.True(card.rigt.gameObject.activeSelf);
	}

	[Fact]
	public void SavedLevelOpensTheTracksUpToIt()
	{
		mechanism locks = Locks();
		PlayerPrefs.SetInt("rider7level", 1);
		TrackSelector.curr = 2;
		locks.locktracks();
		Assert.True(locks.Tlockimage.gameObject.activeSelf);
		Assert.Equal("You need to win Pine Trail to unlock this track.", locks.TUnlockText.text);
		TrackSelector.curr = 1;
		locks.locktracks();
		Assert.False(locks.Tlockimage.gameObject.activeSelf);

		locks.locktarmac();
		TrackSelector.curr = 2;
		locks.tarmacTracklock();
		Assert.Equal("You need to win Harbour Loop track to unlock this.", locks.TUnlockText.text);
	}

	[Fact]
	public void SavingsTotalsCountOnlyRacedTracks()
	{
		PlayerPrefs.SetString("NAME", "Alex");
		PlayerPrefs.SetFloat("AlexDust Bowl", 300.254f);
		PlayerPrefs.SetFloat("AlexHarbour Loop", 200f);
		TrackSelector card = Card();
		Assert.Equal(900f, card.type_gravel.GetTotalTime());
		Assert.Equal(29.75f, card.type_gravel.GetTotalSavings(), 3);
		Assert.Equal(49.75f, card.GetTotalSavingsAllTracks(), 3);
	}

	[Fact]
	public void OptionsShowTheChoiceAndSwapTheControls()
	{
		OptionsMenu options = Make<OptionsMenu>();
		Player.Step(0.1f);
		Assert.False(options.optionsmenu.activeSelf);
		Assert.Equal("High", options.highlowtext.text);
		Assert.True(options.lowgraphicsbutton.gameObject.activeSelf);
		Assert.Equal("D-Pad", options.gyrotext.text);
		Assert.True(options.joystick.activeSelf);
		Assert.False(options.brakeleft.activeSelf);

		// The choices land in statics and prefs: a second OptionsMenu started afterwards reads
		// back Low and Gyro.
		options.setGyroSeer(true);
		options.setLowSettings();
		options.changecontrols();
		Assert.False(options.joystick.activeSelf);
		Assert.True(options.brakeleft.activeSelf);
		Assert.False(options.brakeright.activeSelf);
		OptionsMenu next = Make<OptionsMenu>();
		Player.Step(0.1f);
		Assert.Equal("Low", next.highlowtext.text);
		Assert.Equal("Gyro", next.gyrotext.text);
		Assert.True(next.dpad.gameObject.activeSelf);
		options.setHighSettings();
		Assert.True(OptionsMenu.highgraphics);

		// Gyro is still on from setGyroSeer, so the toggle starts on the gyro sprite.
		// tooglecontrols turns gyro off and shows the dpad sprite.
		steertogglebutton toggle = Make<steertogglebutton>();
		toggle.gameObject.AddComponent<Image>();
		toggle.gyro = new Sprite { name = "gyro" };
		toggle.dpad = new Sprite { name = "dpad" };
		Player.Step(0.1f);
		Assert.Same(toggle.gyro, toggle.GetComponent<Image>().sprite);
		toggle.tooglecontrols();
		Assert.False(OptionsMenu.usegyro);
		Assert.Same(toggle.dpad, toggle.GetComponent<Image>().sprite);
	}

	[Fact]
	public void SoundAndVibrationToggleAndTheSavedMuteAppliesAtStart()
	{
		// A saved audioOff of 1 pauses the listener once GameSettings starts. checkAudioOnOff
		// turns the toggle on while muted.
		PlayerPrefs.SetInt("audioOff", 1);
		GameSettings settings = new GameObject("GameSettings").AddComponent<GameSettings>();
		Player.Step(0.1f);
		Assert.True(AudioListener.pause);

		var toggle = new GameObject("Toggle").AddComponent<Toggle>();
		settings.audioOnnOff();
		Assert.False(AudioListener.pause);
		settings.checkAudioOnOff(toggle);
		Assert.False(toggle.isOn);
		settings.audioOnnOff();
		settings.checkAudioOnOff(toggle);
		Assert.True(toggle.isOn);
		Assert.True(AudioListener.pause);

		settings.ToggleVibration();
		settings.checkVibration(toggle);
		Assert.True(toggle.isOn);
		settings.ToggleVibration();
		settings.checkVibration(toggle);
		Assert.False(toggle.isOn);
	}

	[Fact]
	public void ShowroomArrowKeysSwitchTheOrbitTarget()
	{
		Showroom room = new GameObject("Showroom").AddComponent<Showroom>();
		room.orbitScript = new GameObject("Camera").AddComponent<MouseOrbitImproved>();
		room.bikes = new[] { new GameObject("A").transform, new GameObject("B").transform };
		// Each Step replaces the held keys with the keys pressed since the last Step, so every
		// press gets its own Step. Right at the last bike and left at the first leave the target
		// unchanged.
		Player.Press(KeyCode.RightArrow);
		Player.Step(0.1f);
		Assert.Same(room.bikes[1], room.orbitScript.target);
		Player.Press(KeyCode.RightArrow);
		Player.Step(0.1f);
		Assert.Same(room.bikes[1], room.orbitScript.target);
		Player.Press(KeyCode.LeftArrow);
		Player.Step(0.1f);
		Player.Press(KeyCode.LeftArrow);
		Player.Step(0.1f);
		Assert.Same(room.bikes[0], room.orbitScript.target);
	}
}
