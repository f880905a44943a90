using UnityEngine;

/// <summary>
/// Pins the object to the bottom screen edge, plus the offset, while its real position is below it.
/// </summary>
public class OffscreenMarker : MonoBehaviour
{
    public Vector3 offset;

    private Camera cam;
    // Start is called before the first frame update
    void Start()
    {
        cam = WELTENEX.AppBinder.Camera.Camera;
    }

    // Update is called once per frame
    void Update()
    {
        // The marker first returns to its parent's position, so each frame starts from the true
        // spot.
        transform.localPosition = Vector3.zero;
        var screenPoint = cam.WorldToScreenPoint(transform.position);
        if (screenPoint.y - offset.y < 0)
        {
            // Keeps the view depth, so the clamped point stays at the same depth as the object.
            var newPosition = cam.ScreenToWorldPoint(new Vector3(screenPoint.x, 0, screenPoint.z) + offset);
            transform.position = newPosition;
        }
    }
}
