using UnityEngine;

public class RearLookAt : MonoBehaviour
{
	private void Update()
	{
		// Points away from target. These are local positions, so target should share this
		// transform's parent.
		Vector3 vector = base.transform.localPosition - this.target.localPosition;
		Quaternion localRotation = Quaternion.LookRotation(vector + this.position);
		base.transform.localRotation = localRotation;
	}

	public Transform target;

	public Vector3 position;
}
