using UnityEngine;

/// <summary>
/// Base of the scene's single managers. Instance is the object of type T in the scene: it is found once
/// and kept, and found again after the kept one has been destroyed.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour {
	private static T instance;

	public static T Instance {
		get {
			if (instance == null) {
				instance = (T)FindObjectOfType(typeof(T));
			}
			return instance;
		}
	}
}
