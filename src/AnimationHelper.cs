/*
 * Slides this object between two stored positions over a set time, shaped by a curve, in world or
 * local space. Animate shows the object if hidden and starts a coroutine. Running backward goes
 * from toPosition to fromPosition and can hide the object at the end.
 */
using UnityEngine;
using System.Collections;

public class AnimationHelper : MonoBehaviour {
	public Vector3 fromPosition;
	public Vector3 toPosition;
	public Curve animationCurve;
	public float time;
	public bool isLocal;
	public bool isDeactive;
	private Transform thisTransform;

	void Awake () {
		thisTransform = transform;
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	internal bool isOpen;
	public void Animate(bool isForward = true) {
		if (!gameObject.activeSelf) {
			gameObject.SetActive(true);
		}
		StartCoroutine(ProcessAnimate(time, isForward));
	}
	
	private IEnumerator ProcessAnimate(float time, bool isForward) {
		isOpen = isForward;

		float i = 0.0f;
		// For example, time 0.5 gives rate 2, so progress reaches 1 after about half a second of
		// the manager's real delta time.
		float rate = 1.0f / time;

		while (i < 1.0f) {
			i += Singleton<GameManager>.Instance.realDeltaTime * rate;

			if (isForward) {
				if (!isLocal)
					thisTransform.position = Vector3.Lerp(fromPosition, toPosition, animationCurve.curve.Evaluate(i));
				else
					thisTransform.localPosition = Vector3.Lerp(fromPosition, toPosition, animationCurve.curve.Evaluate(i));
			} else {
				if (!isLocal)
					thisTransform.position = Vector3.Lerp(toPosition, fromPosition, animationCurve.curve.Evaluate(i));
				else
					thisTransform.localPosition = Vector3.Lerp(toPosition, fromPosition, animationCurve.curve.Evaluate(i));
			}
			yield return 0;
		}

		// Hiding happens only after a backward run with isDeactive set.
		if (isDeactive && gameObject.activeSelf && !isForward) {
			gameObject.SetActive(false);
		}
	}
}
