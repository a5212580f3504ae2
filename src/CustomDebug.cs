using UnityEngine;

/// <summary>
/// The game's logging, passed on to Unity's Debug.
/// </summary>
public static class CustomDebug {
	public static void Log (object message) {
		Debug.Log (message);
	}

	public static void LogError (object message) {
		Debug.LogError (message);
	}

	public static void DrawRay (Vector3 start, Vector3 dir) {
		Debug.DrawRay (start, dir);
	}
}
