using System;
using System.Linq;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

/// <summary>
/// Does Unity's part for one session: the host's settings, the scenes, the frames and the taps,
/// printing what each screen shows. The scripts' own log goes to standard error.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Social.localUser.id = "player-1";
		Social.localUser.userName = "Rider";
		FB.firstName = "Alex";
		UnityWebRequest.server = new GameServer();
		Scenes.Add();
		Application.LoadLevel("MainMenu");
		Run(2f);
		Show("MainMenu", "TimeBankText", "UserName");
		Tap("Gravel");
		Show("Gravel track card", "TrackName", "TrackTime", "BestTime", "SaveTime");
		Tap("BikeNextButton");
		Run(1f);
		Show("Bike carousel, one step right", "BikeName", "BikeInfo", "BikeUnlockText");
		Tap("BikeBack");
		Run(1f);
		Show("Bike carousel, back", "BikeName", "BikeInfo");

		Tap("Race");
		Player.Step(0.1f);
		// Keeping the Text references lets them be read after one more frame without another
		// lookup by name.
		Text[] loading = { Text("LoadingTrack"), Text("LoadingBike"), Text("Tip") };
		Player.Step(0.1f);
		Console.WriteLine("== loadingscreen ==");
		Array.ForEach(loading, text => Console.WriteLine("  " + text.text));

		Player.Step(0.1f);
		// Tracks[i] is build index i + 1 (see Scenes.Add), so level 1 prints "Dust Bowl".
		Console.WriteLine("== " + Scenes.Tracks[Application.loadedLevel - 1] + " ==");
		Console.WriteLine("  countdown playing: " + GameObject.Find("Canvas_lorneren/Countdown").GetComponent<Animation>().isPlaying);
		Run(4f);
		var settings = GameObject.Find("GameSettings").GetComponent<GameSettings>();
		// Sorted by checkpointnum so the gates are passed 1 to 5 in order, whatever order the tag
		// lookup returns.
		var gates = GameObject.FindGameObjectsWithTag("Checkpoint").OrderBy(g => g.GetComponent<checkpoint>().checkpointnum).ToArray();
		for (int lap = 0; lap < settings.laps; lap++)
		{
			foreach (GameObject gate in gates)
			{
				// Nothing moves the bike, so a gate pass is made by hand: place the bike on the
				// gate, then send the trigger message with the bike's collider.
				LoadBike.Current_Bike.transform.position = gate.transform.position;
				LoadBike.Current_Bike.transform.rotation = gate.transform.rotation;
				gate.SendMessage("OnTriggerEnter", LoadBike.Current_Bike.GetComponent<Collider>());
				// Find returns null while the tutorial is inactive, so it is closed only when a
				// gate has turned it on.
				if (GameObject.Find("Tutorial") != null)
				{
					Show("Tutorial", "TutorialText");
					Tap("TutorialClose");
				}
				Run(2f);
				Show("Race", "Timer", "Status", "Lap");
			}
		}
		Run(2f);
		Show("End panel", "Status", "YourRush", "BestRush", "Savings");
		Show("Unlock screen", "UnlockTrackName");

		Tap("Home");
		Player.Step(0.1f);
		Text[] home = { Text("LoadingTrack"), Text("Tip") };
		Player.Step(0.1f);
		Console.WriteLine("== loadingscreen ==");
		Array.ForEach(home, text => Console.WriteLine("  " + text.text));
		Run(2f);
		Show("MainMenu", "TimeBankText", "UserName");
		Tap("Gravel");
		Show("Gravel track card", "TrackName", "TrackTime", "BestTime", "SaveTime");
	}

	/// <summary>
	/// Frames of a tenth of a second.
	/// </summary>
	public static void Run(float seconds)
	{
		// Rounding keeps float error from dropping a frame: 2f gives 20 steps of 0.1 s, and 0.3f *
		// 10 still gives 3.
		for (int i = 0; i < Math.Round(seconds * 10); i++)
		{
			Player.Step(0.1f);
		}
	}

	public static Text Text(string name) => GameObject.Find(name).GetComponent<Text>();

	/// <summary>
	/// Listeners run in the order they were added; a button that is missing or inactive makes Find
	/// return null and this throws.
	/// </summary>
	public static void Tap(string button) => GameObject.Find(button).GetComponent<Button>().onClick.Invoke();

	static void Show(string screen, params string[] texts)
	{
		Console.WriteLine("== " + screen + " ==");
		foreach (string name in texts)
		{
			Console.WriteLine("  " + Text(name).text);
		}
	}
}
