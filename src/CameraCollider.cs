/*
 * Component whose Start and Update are empty, so adding it changes nothing by itself.
 */
using UnityEngine;

public class CameraCollider : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}
}
