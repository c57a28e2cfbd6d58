/*
 * Turns pointer presses on a UI element into bike input. Depending on current, a press starts
 * forward throttle, braking or reverse throttle, and a release sends zero or false. Every instance
 * drives the one GameObject in the static bike field, so that field must be set before any press.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class buttonpress : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
	public void OnPointerDown(PointerEventData eventData)
	{
		switch (this.current)
		{
		case buttonpress.BType.accel:
			buttonpress.bike.GetComponent<BikeControl>().BikeAccelForward(1f);
			break;
		case buttonpress.BType.brake:
			buttonpress.bike.GetComponent<BikeControl>().BikeBrake(true);
			break;
		case buttonpress.BType.reverse:
			buttonpress.bike.GetComponent<BikeControl>().BikeAccelBack(-1f);
			break;
		}
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		switch (this.current)
		{
		case buttonpress.BType.accel:
			buttonpress.bike.GetComponent<BikeControl>().BikeAccelForward(0f);
			break;
		case buttonpress.BType.brake:
			buttonpress.bike.GetComponent<BikeControl>().BikeBrake(false);
			break;
		case buttonpress.BType.reverse:
			buttonpress.bike.GetComponent<BikeControl>().BikeAccelBack(0f);
			break;
		}
	}

	public static GameObject bike;

	public buttonpress.BType current;

	/// <summary>
	/// Unity stores enum fields as integers, so reordering these values changes what existing
	/// buttons do.
	/// </summary>
	public enum BType
	{
		accel,
		reverse,
		brake
	}
}
