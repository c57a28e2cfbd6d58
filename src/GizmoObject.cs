/*
 * Draws a GColor cube in the editor scene view at the object's position and rotation, scaled by
 * GSize.
 */
using UnityEngine;

public class GizmoObject : MonoBehaviour
{
	private void OnDrawGizmos()
	{
		Gizmos.matrix = Matrix4x4.TRS(base.transform.position, base.transform.rotation, Vector3.one * this.GSize);
		Gizmos.color = this.GColor;
		Gizmos.DrawCube(Vector3.zero, Vector3.one);
	}

	public Color GColor = Color.white;

	public float GSize = 1f;
}
