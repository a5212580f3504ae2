using UnityEngine;

/// <summary>
/// Draws attention to an object by scaling it back and forth between fromScale and toScale along
/// the curve while wobbling. It runs on real time, so it keeps going while the game is paused.
/// Stopping puts back the scale the object had when the wobble started.
/// </summary>
public class ScaleWobble : MonoBehaviour
{
	public Vector3 fromScale = Vector3.one;
	public Vector3 toScale = Vector3.one * 1.2f;
	public Curve curve = new Curve();
	public float time = 0.5f;		// Seconds from fromScale to toScale; the way back takes as long.

	public bool isWobble {
		get { return isWobbling; }
	}

	private bool isWobbling;
	private float elapsedTime;
	private Vector3 restScale;

	/// <summary>
	/// Starting an object that already wobbles, or stopping one that doesn't, changes nothing.
	/// </summary>
	public virtual void ToggleWobbling(bool toggleState) {
		if (toggleState == isWobbling)
			return;

		isWobbling = toggleState;
		if (toggleState) {
			restScale = transform.localScale;
			elapsedTime = 0.0f;
		}
		else {
			transform.localScale = restScale;
		}
	}

	protected void Update() {
		if (!isWobbling)
			return;

		elapsedTime += Singleton<GameManager>.Instance.realDeltaTime;
		transform.localScale = Vector3.Lerp(fromScale, toScale, curve.curve.Evaluate(Mathf.PingPong(elapsedTime / time, 1.0f)));
	}
}
