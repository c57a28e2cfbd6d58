// Stand-in for the Unity player loop: Time, coroutines, WaitForSeconds, AsyncOperation and
// Application's scene loading. Player is the host's side (not Unity's API): it adds the scenes,
// runs one frame per Step, presses keys and resets the world.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Player
	{
		internal static List<GameObject> objects = new List<GameObject>();

		internal static List<Object> destroying = new List<Object>();

		static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();

		static readonly List<Routine> routines = new List<Routine>();

		static readonly Dictionary<(Type, string), MethodInfo> callbacks = new Dictionary<(Type, string), MethodInfo>();

		internal static HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();

		internal static int? pendingLevel;

		static int frame;

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public int frame;
			public float wait;
		}

		/// <summary>
		/// Adds a scene; its build index is the order added.
		/// </summary>
		public static void AddScene(string name, Action build)
		{
			scenes.Add((name, build));
		}

		internal static int SceneIndex(string name) => scenes.FindIndex(s => s.name == name);

		/// <summary>
		/// The key is down in the next frame.
		/// </summary>
		public static void Press(KeyCode key)
		{
			pressed.Add(key);
		}

		/// <summary>
		/// One frame: Start for behaviours not yet started, Update, coroutines, tweens, then
		/// destroys and a pending level load.
		/// </summary>
		public static void Step(float seconds)
		{
			frame++;
			Time.deltaTime = seconds * Time.timeScale;
			(down, pressed) = (pressed, new HashSet<KeyCode>());
			List<MonoBehaviour> waiting;
			while ((waiting = Running().Where(b => !b.started && Runs(b)).ToList()).Count > 0)
			{
				foreach (MonoBehaviour behaviour in waiting.Where(b => !b.started && Runs(b)))
				{
					if (!behaviour.enabledOnce)
					{
						behaviour.enabledOnce = true;
						Call(behaviour, "OnEnable");
					}
					behaviour.started = true;
					Call(behaviour, "Start");
				}
			}
			foreach (MonoBehaviour behaviour in Running().Where(b => b.started).ToList())
			{
				if (Runs(behaviour))
				{
					Call(behaviour, "Update");
				}
			}
			foreach (Routine routine in routines.ToList())
			{
				if (routine.frame == frame || !routines.Contains(routine))
				{
					continue;
				}
				if (routine.owner.gameObject.destroyed)
				{
					routines.Remove(routine);
					continue;
				}
				if (routine.body.Current is AsyncOperation operation ? operation.isDone : (routine.wait -= Time.deltaTime) <= 0f)
				{
					Resume(routine);
				}
			}
			DG.Tweening.DOTween.Update(Time.deltaTime);
			foreach (Object obj in destroying.ToList())
			{
				Remove(obj);
			}
			destroying.Clear();
			if (pendingLevel is int level)
			{
				pendingLevel = null;
				foreach (GameObject root in objects.Where(o => o.transform.parent == null && !o.kept).ToList())
				{
					Remove(root);
				}
				Application.loadedLevel = level;
				scenes[level].build();
			}
		}

		/// <summary>
		/// An empty world, and every stand-in as new.
		/// </summary>
		public static void Reset()
		{
			objects.Clear();
			destroying.Clear();
			scenes.Clear();
			routines.Clear();
			pressed.Clear();
			down.Clear();
			pendingLevel = null;
			Application.loadedLevel = 0;
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			Time.timeScale = 1f;
			AudioListener.pause = false;
			Handheld.vibrations = 0;
			PlayerPrefs.DeleteAll();
			Social.localUser = new LocalUser();
			Social.reportedScores.Clear();
			Facebook.Unity.FB.Reset();
			Networking.UnityWebRequest.server = null;
			DG.Tweening.DOTween.tweens.Clear();
		}

		static IEnumerable<MonoBehaviour> Running() => objects.ToList().SelectMany(o => o.components.OfType<MonoBehaviour>().ToList());

		static bool Runs(MonoBehaviour behaviour) => behaviour.enabled && !behaviour.gameObject.destroyed && behaviour.gameObject.activeInHierarchy;

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			var routine = new Routine { owner = owner, body = body, frame = frame };
			routines.Add(routine);
			Resume(routine);
		}

		static void Resume(Routine routine)
		{
			if (!routine.body.MoveNext())
			{
				routines.Remove(routine);
				return;
			}
			routine.frame = frame;
			routine.wait = (routine.body.Current as WaitForSeconds)?.seconds ?? 0f;
		}

		/// <summary>
		/// Calls a callback by name, private or public, with the argument when it takes one.
		/// </summary>
		internal static void Call(MonoBehaviour behaviour, string name, object argument = null)
		{
			(Type, string) key = (behaviour.GetType(), name);
			if (!callbacks.TryGetValue(key, out MethodInfo method))
			{
				callbacks[key] = method = behaviour.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			}
			method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 1 ? new[] { argument } : null, null);
		}

		static void Remove(Object obj)
		{
			if (obj is GameObject go)
			{
				go.transform.parent?.children.Remove(go.transform);
				foreach (GameObject gone in go.GetComponentsInChildren<Transform>().Select(t => t.gameObject).ToList())
				{
					gone.destroyed = true;
					objects.Remove(gone);
				}
			}
			else if (obj is Component component)
			{
				component.destroyed = true;
				component.gameObject.components.Remove(component);
			}
		}
	}

	public static class Time
	{
		/// <summary>
		/// The frame's seconds times timeScale.
		/// </summary>
		public static float deltaTime { get; internal set; }

		public static float timeScale = 1f;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class AsyncOperation
	{
		public bool isDone { get; internal set; }
	}

	public enum NetworkReachability
	{
		NotReachable,
		ReachableViaLocalAreaNetwork
	}

	public static class Application
	{
		/// <summary>
		/// The loaded scene's build index.
		/// </summary>
		public static int loadedLevel { get; internal set; }

		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

		/// <summary>
		/// Loads at the end of the frame.
		/// </summary>
		public static void LoadLevel(string name)
		{
			LoadLevel(Player.SceneIndex(name));
		}

		public static void LoadLevel(int index)
		{
			Player.pendingLevel = index;
		}
	}
}
