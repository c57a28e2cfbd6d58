/*
 * Holds one bike's display name, description and speed, handling and acceleration values, each
 * defaulting to 0.5.
 */
using UnityEngine;

public class BikeProperties : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}

	public string bikename;

	public string discription;

	public float speed = 0.5f;

	public float handling = 0.5f;

	public float acceleration = 0.5f;
}
