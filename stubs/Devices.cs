// Stand-in for the Unity engine's settings, devices and components that the scripts touch:
// PlayerPrefs (in memory), Screen and its sleep timeout, audio, Animation, Handheld, Input, Camera, Rigidbody,
// colliders, Debug, and the Social platform user and leaderboards.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		/// <summary>
		/// Values are kept only in memory for the life of the process, unlike Unity, which saves
		/// PlayerPrefs to disk.
		/// </summary>
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		static T Get<T>(string key, T missing) => values.TryGetValue(key, out object value) && value is T found ? found : missing;

		public static int GetInt(string key) => Get(key, 0);

		public static float GetFloat(string key) => Get(key, 0f);

		public static string GetString(string key) => Get(key, "");

		public static void SetInt(string key, int value) => values[key] = value;

		public static void SetFloat(string key, float value) => values[key] = value;

		public static void SetString(string key, string value) => values[key] = value;

		public static void DeleteAll() => values.Clear();
	}

	public static class Screen
	{
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying;

		/// <summary>
		/// isPlaying stays true once set, because no clip ever finishes here, unlike Unity, where
		/// it turns false when playback ends.
		/// </summary>
		public void Play() => isPlaying = true;

		public void PlayOneShot(AudioClip clip) => isPlaying = true;
	}

	public class Animation : Behaviour
	{
		public bool isPlaying;

		public void Play() => isPlaying = true;
	}

	public static class Handheld
	{
		/// <summary>
		/// How many times the phone vibrated.
		/// </summary>
		public static int vibrations;

		/// <summary>
		/// Nothing vibrates; the call is only counted, unlike Unity, which vibrates the device.
		/// </summary>
		public static void Vibrate() => vibrations++;
	}

	public enum KeyCode
	{
		LeftArrow,
		RightArrow
	}

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) => Player.down.Contains(key);
	}

	public class Camera : Behaviour
	{
		public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;

		public float drag, angularDrag;
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
	}

	public static class Debug
	{
		/// <summary>
		/// Messages go to standard error, not to Unity's console.
		/// </summary>
		public static void Log(object message) => Console.Error.WriteLine(message);
	}

	public class LocalUser : ILocalUser
	{
		public string id { get; set; } = "";

		public string userName { get; set; } = "";

		public bool authenticated { get; private set; }

		public void Authenticate(Action<bool> callback)
		{
			authenticated = true;
			callback(true);
		}
	}

	public static class Social
	{
		/// <summary>
		/// The platform user; the host sets its id and userName.
		/// </summary>
		public static LocalUser localUser = new LocalUser();

		/// <summary>
		/// Each board's reported scores, in order.
		/// </summary>
		public static readonly Dictionary<string, List<long>> reportedScores = new Dictionary<string, List<long>>();

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			if (!reportedScores.ContainsKey(board))
			{
				reportedScores[board] = new List<long>();
			}
			reportedScores[board].Add(score);
			callback(true);
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		string id { get; }

		string userName { get; }

		bool authenticated { get; }

		void Authenticate(Action<bool> callback);
	}
}
