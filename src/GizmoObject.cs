using UnityEngine;

public class GizmoObject : MonoBehaviour
{
	private void OnDrawGizmos()
	{
		// The scale is applied twice, in the matrix and in the cube size, so a GSize of 2 draws a
		// 4-unit cube.
		Matrix4x4 matrix = Matrix4x4.TRS(base.transform.position, base.transform.rotation, Vector3.one * this.GSize);
		Gizmos.matrix = matrix;
		Gizmos.color = this.GColor;
		Gizmos.DrawCube(Vector3.zero, Vector3.one * this.GSize);
	}

	public Color GColor = Color.white;

	public float GSize = 1f;
}
