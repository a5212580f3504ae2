using UnityEngine;

/// <summary>
/// Marker that GameManager adds to the main camera when it sets up zooming; nothing reads it.
/// </summary>
public class CameraFrustrumTest : MonoBehaviour {
}
