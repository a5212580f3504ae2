using UnityEngine;

/// <summary>
/// Touch input (a touch arrives as mouse button 0) and conversions between screen and world space.
/// </summary>
public static class Utility {
	/// <summary>
	/// True while the screen is touched.
	/// </summary>
	public static bool GetTouchState () {
		return Input.GetMouseButton (0);
	}

	/// <summary>
	/// True in the frame the touch is released.
	/// </summary>
	public static bool GetTouchUpState () {
		return Input.GetMouseButtonUp (0);
	}

	/// <summary>
	/// The touch position in screen pixels.
	/// </summary>
	public static Vector3 GetTouchPosition () {
		return Input.mousePosition;
	}

	/// <summary>
	/// Screen position to world position through the camera (the main camera when null).
	/// </summary>
	public static Vector3 GetTouchPositionRelativeToWorldSpace (Vector3 screenPosition, Camera camera = null) {
		if (camera == null) {
			camera = Camera.main;
		}
		return camera.ScreenToWorldPoint (screenPosition);
	}

	/// <summary>
	/// World position to screen position through the camera.
	/// </summary>
	public static Vector3 GetTouchPositionRelativeToScreenSpace (Vector3 worldPosition, Camera camera) {
		return camera.WorldToScreenPoint (worldPosition);
	}
}
