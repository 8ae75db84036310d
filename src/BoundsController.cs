/*
 * Hands this object's BoxCollider2D to the scene's CameraController once, at Start, through
 * SetBounds.
 */
using UnityEngine;

public class BoundsController : MonoBehaviour
{
	void Start()
	{
		bounds = GetComponent<BoxCollider2D>();
		camera = FindObjectOfType<CameraController>();

		camera.SetBounds(bounds);
	}

	private BoxCollider2D bounds;
	private CameraController camera;
}
