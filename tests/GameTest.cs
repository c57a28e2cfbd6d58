global using static Program;
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty world, empty PlayerPrefs and the game's statics as at launch.
/// </summary>
public abstract class GameTest
{
	protected GameTest()
	{
		Player.Reset();
		Social.localUser.id = "p1";
		Social.localUser.userName = "Rider";
		GameSettings.levelstring = "p1level";
		GameSettings.timebankstring = "p1TimeBank";
		GameSettings.selectedbike = 0;
		GameSettings.trackname = null;
		GameSettings.started = GameSettings.gameonpause = false;
		DontDestroy.initialized = false;
		TrackSelector.curr = 0;
		OptionsMenu.usegyro = false;
		OptionsMenu.highgraphics = true;
		BikeAnimation.crashnow = false;
	}

	/// <summary>
	/// A new object with the component; its empty GameObject and UI fields each get an object of
	/// their own, named after the field.
	/// </summary>
	protected static T Make<T>(string name = null) where T : Component, new()
	{
		T component = new GameObject(name ?? typeof(T).Name).AddComponent<T>();
		foreach (FieldInfo field in typeof(T).GetFields().Where(f => f.GetValue(component) == null))
		{
			if (field.FieldType == typeof(GameObject))
			{
				field.SetValue(component, new GameObject(field.Name));
			}
			else if (field.FieldType.Namespace == "UnityEngine.UI")
			{
				MethodInfo add = typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(field.FieldType);
				field.SetValue(component, add.Invoke(new GameObject(field.Name), null));
			}
		}
		return component;
	}

	/// <summary>
	/// Loads a scene of the game and runs its first frame.
	/// </summary>
	protected static void Load(string scene)
	{
		Scenes.Add();
		Application.LoadLevel(scene);
		Run(0.2f);
	}

	/// <summary>
	/// Loads a track, as the loading screen does, and runs past the countdown.
	/// </summary>
	protected static GameSettings Race(int level)
	{
		PlayerPrefs.SetString("NAME", "Alex");
		PlayerPrefs.SetInt("TutorialOff", 1);
		GameSettings.trackname = Scenes.Tracks[level - 1];
		Load(Scenes.Tracks[level - 1]);
		Run(3.6f);
		return GameObject.Find("GameSettings").GetComponent<GameSettings>();
	}

	/// <summary>
	/// Puts the bike at a checkpoint, facing its way or the other, and enters its trigger.
	/// </summary>
	protected static void Ride(int gate, bool backwards = false)
	{
		Transform at = GameObject.Find("Checkpoint" + gate).transform;
		LoadBike.Current_Bike.transform.position = at.position;
		LoadBike.Current_Bike.transform.rotation = Quaternion.LookRotation(at.forward * (backwards ? -1f : 1f));
		at.gameObject.SendMessage("OnTriggerEnter", LoadBike.Current_Bike.GetComponent<Collider>());
		Player.Step(0.1f);
	}

	protected static void RideAll(int laps = 1)
	{
		for (int lap = 0; lap < laps; lap++)
		{
			for (int gate = 1; gate <= 5; gate++)
			{
				Ride(gate);
			}
		}
	}
}
