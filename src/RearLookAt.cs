/*
 * Each frame turns the object to face away from target, using local positions, with position added
 * to that direction as an offset.
 */
using UnityEngine;

public class RearLookAt : MonoBehaviour
{
	private void Update()
	{
		Vector3 awayFromTarget = base.transform.localPosition - this.target.localPosition;
		base.transform.localRotation = Quaternion.LookRotation(awayFromTarget + this.position);
	}

	public Transform target;

	public Vector3 position;
}
