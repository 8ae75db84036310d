using UnityEngine;

/// <summary>
/// Follows the hero every frame, held within the bounds given to SetBounds so that the view never
/// shows beyond them.
/// </summary>
public class CameraController : MonoBehaviour
{
    private Transform target;
    private Camera theCamera;
    private Vector3 minBounds;
    private Vector3 maxBounds;

    private void Start()
    {
      target = FindObjectOfType<PlayerController>().transform;
      theCamera = GetComponent<Camera>();
    }

    public void SetBounds(BoxCollider2D bounds)
    {
      minBounds = bounds.bounds.min;
      maxBounds = bounds.bounds.max;
    }

    private void LateUpdate()
    {
      float halfHeight = theCamera.orthographicSize;
      float halfWidth = halfHeight * theCamera.aspect;
      float x = Mathf.Clamp(target.position.x, minBounds.x + halfWidth, maxBounds.x - halfWidth);
      float y = Mathf.Clamp(target.position.y, minBounds.y + halfHeight, maxBounds.y - halfHeight);
      transform.position = new Vector3(x, y, transform.position.z);
    }
}
