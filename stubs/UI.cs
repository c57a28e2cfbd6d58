// Stand-in for Unity's UI module (UnityEngine.UI) and event system (UnityEngine.EventSystems):
// plain components holding what the scripts set; the host taps buttons with onClick.Invoke.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text = "";

		public Color color = Color.white;
	}

	public class Image : MonoBehaviour
	{
		public Sprite sprite;
	}

	public class Button : MonoBehaviour
	{
		public readonly ButtonClickedEvent onClick = new ButtonClickedEvent();

		public bool interactable = true;

		public class ButtonClickedEvent
		{
			readonly List<Action> listeners = new List<Action>();

			public void AddListener(Action call) => listeners.Add(call);

			public void Invoke() => listeners.ForEach(call => call());
		}
	}

	public class Toggle : MonoBehaviour
	{
		public bool isOn;
	}

	public class Slider : MonoBehaviour
	{
		float current;

		public float minValue = 0f, maxValue = 1f;

		/// <summary>
		/// Clamped to minValue .. maxValue.
		/// </summary>
		public float value
		{
			get => current;
			set => current = Math.Clamp(value, minValue, maxValue);
		}
	}
}

namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler
	{
	}

	public interface IPointerDownHandler : IEventSystemHandler
	{
		void OnPointerDown(PointerEventData eventData);
	}

	public interface IPointerUpHandler : IEventSystemHandler
	{
		void OnPointerUp(PointerEventData eventData);
	}

	public class PointerEventData
	{
	}
}
