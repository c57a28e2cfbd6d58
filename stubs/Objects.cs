// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Behaviour, MonoBehaviour, Transform and the blank art assets). Only what the game's scripts
// call; Player runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>
		/// Unity's Object overloads == so a destroyed object equals null; this class doesn't, so
		/// after destruction only this flag shows it.
		/// </summary>
		internal bool destroyed;

		/// <summary>
		/// Clones the original's GameObject with its children and components, member-wise;
		/// references to its own objects point at the clone's.
		/// </summary>
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject source = original as GameObject ?? ((Component)(object)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject copy = Clone(source, null, map);
			foreach (Object clone in map.Values.Where(o => o is Component && !(o is Transform)))
			{
				CopyFields(clone, map);
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return (T)map[original];
		}

		public static void Destroy(Object obj)
		{
			Player.destroying.Add(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			(target as GameObject ?? ((Component)target).gameObject).kept = true;
		}

		static readonly MethodInfo shallow = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			// The copy keeps the source's name, where Unity adds "(Clone)" to it.
			var go = new GameObject(source.name) { tag = source.tag, activeSelf = source.activeSelf };
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.parent = parent;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			foreach (Component component in source.components.Where(c => !(c is Transform)))
			{
				// MemberwiseClone copies every field, including private unserialized ones, which
				// Unity's Instantiate leaves at their initial values.
				var clone = (Component)shallow.Invoke(component, null);
				if (clone is MonoBehaviour behaviour)
				{
					behaviour.started = behaviour.enabledOnce = false;
				}
				go.components.Add(clone);
				map[component] = clone;
			}
			foreach (Transform child in source.transform.children)
			{
				Clone(child.gameObject, go.transform, map);
			}
			return go;
		}

		static void CopyFields(object target, Dictionary<Object, Object> map)
		{
			for (Type type = target.GetType(); type != null && type != typeof(Object); type = type.BaseType)
			{
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					field.SetValue(target, Copy(field.GetValue(target), map));
				}
			}
		}

		static object Copy(object value, Dictionary<Object, Object> map)
		{
			switch (value)
			{
				case Object o:
					return map.TryGetValue(o, out Object clone) ? clone : o;
				case Array array:
					var copy = (Array)array.Clone();
					for (int i = 0; i < copy.Length; i++)
					{
						copy.SetValue(Copy(array.GetValue(i), map), i);
					}
					return copy;
				case object serialized when serialized.GetType().IsClass && serialized.GetType().IsDefined(typeof(SerializableAttribute), false)
					&& serialized.GetType().Assembly != typeof(object).Assembly:
					object nested = shallow.Invoke(serialized, null);
					CopyFields(nested, map);
					return nested;
				default:
					return value;
			}
		}
	}

	public sealed class GameObject : Object
	{
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Player.objects.Add(this);
		}

		internal readonly List<Component> components = new List<Component>();

		internal bool kept;

		public Transform transform { get; }

		public GameObject gameObject => this;

		public string tag = "Untagged";

		public bool activeSelf { get; internal set; } = true;

		internal bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			activeSelf = value;
			// Only a switch to active fires anything; turning an object off calls no OnDisable,
			// unlike Unity.
			if (!was && activeInHierarchy)
			{
				foreach (MonoBehaviour behaviour in GetComponentsInChildren<MonoBehaviour>().Where(b => b.gameObject.activeInHierarchy && b.enabled))
				{
					behaviour.enabledOnce = true;
					Player.Call(behaviour, "OnEnable");
				}
			}
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		/// <summary>
		/// Searches inactive children too, where Unity's default overload skips components on
		/// inactive objects.
		/// </summary>
		public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

		internal IEnumerable<T> GetComponentsInChildren<T>() =>
			components.OfType<T>().Concat(transform.children.SelectMany(child => child.gameObject.GetComponentsInChildren<T>()));

		public void SendMessage(string methodName, object value)
		{
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
			{
				Player.Call(behaviour, methodName, value);
			}
		}

		/// <summary>
		/// An active object by name, or by a "Parent/Child" path.
		/// </summary>
		public static GameObject Find(string name)
		{
			string[] path = name.Split('/');
			return Player.objects.FirstOrDefault(o => o.activeInHierarchy && Matches(o.transform, path, path.Length - 1));
		}

		static bool Matches(Transform transform, string[] path, int i) =>
			transform != null && transform.gameObject.name == path[i] && (i == 0 || Matches(transform.parent, path, i - 1));

		public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

		public static GameObject[] FindGameObjectsWithTag(string tag) =>
			Player.objects.Where(o => o.activeInHierarchy && o.tag == tag).ToArray();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform => gameObject.transform;

		public string tag
		{
			get => gameObject.tag;
			set => gameObject.tag = value;
		}

		public T GetComponent<T>() => gameObject.GetComponent<T>();

		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				T found = t.gameObject.GetComponent<T>();
				if (found != null)
				{
					return found;
				}
			}
			return default;
		}
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field: setting it calls no OnEnable or OnDisable, unlike Unity's property.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started, enabledOnce;

		public void StartCoroutine(IEnumerator routine)
		{
			Player.StartCoroutine(this, routine);
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}

	public class Transform : Component
	{
		Transform parentTransform;

		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }

		public Quaternion localRotation { get; set; } = Quaternion.identity;

		/// <summary>
		/// Keeps the world position and rotation, as Unity does.
		/// </summary>
		public Transform parent
		{
			get => parentTransform;
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 position
		{
			get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
			set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
		}

		public Quaternion rotation
		{
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
		}

		public Vector3 forward => rotation * Vector3.forward;

		public void LookAt(Vector3 worldPosition)
		{
			rotation = Quaternion.LookRotation(worldPosition - position);
		}
	}

	public class Sprite : Object
	{
	}

	public class AudioClip : Object
	{
	}

	public class Animator : Object
	{
	}
}
