using System;
using UnityEngine;

/// <summary>
/// The popup shown over every screen: a message with OK, an alert with OK and Cancel, a tutorial
/// step, and a loading note. While any of them is open, UIManager.isAnyButtonPressed is true so the
/// back key is ignored. A new message replaces an open one together with its callback. The loading
/// note is a separate object, so it must not sit inside the animated panel.
/// </summary>
public class PopupView : BaseView
{
	/// <summary>
	/// The text of one tutorial step, set in the scene.
	/// </summary>
	[Serializable]
	public class TutorialText
	{
		public TutorialAction action;
		public string text;
	}

	public AnimationHelper animationHelper;

	public tk2dTextMesh messageText;
	public tk2dUIItem okButton;
	public tk2dTextMesh okButtonText;
	public tk2dUIItem cancelButton;
	public tk2dTextMesh cancelButtonText;

	public GameObject loadingObject;
	public tk2dTextMesh loadingText;

	public TutorialText[] tutorialTexts;

	private Action okCallback;
	private Action<AlertFeedback> alertCallback;
	private bool isPopupOpen;

	public override void Awake() {
		base.Awake();

		okButton.OnClick += OnOk;
		cancelButton.OnClick += OnCancel;
	}

	public void ShowMessage(string message, Action onOk = null) {
		Open(message, "OK", false);
		okCallback = onOk;
	}

	public void ShowAlert(string message, Action<AlertFeedback> onFeedback, string okText = "OK", string cancelText = "Cancel") {
		Open(message, okText, true);
		cancelButtonText.text = cancelText;
		alertCallback = onFeedback;
	}

	/// <summary>
	/// A step with no text in tutorialTexts shows an empty message.
	/// </summary>
	public void ShowTutorialMessage(TutorialAction tutorialAction, Action onGotIt = null) {
		string message = string.Empty;
		foreach (TutorialText tutorialText in tutorialTexts) {
			if (tutorialText.action == tutorialAction)
				message = tutorialText.text;
		}

		Open(message, "Got it", false);
		okCallback = onGotIt;
	}

	public void ShowLoading(string message) {
		loadingText.text = message;
		loadingObject.SetActive(true);
		UpdateButtonPressed();
	}

	public void HideLoading() {
		loadingObject.SetActive(false);
		UpdateButtonPressed();
	}

	/// <summary>
	/// A show or hide stops the motion still running, so a popup reopened from a closing callback
	/// is not switched off by the end of the hide.
	/// </summary>
	public override void ShowView(float delayTime = 0) {
		animationHelper.StopAllCoroutines();
		animationHelper.Animate(true);
	}

	public override void HideView(float delayTime = 0) {
		animationHelper.StopAllCoroutines();
		animationHelper.Animate(false);
	}

	void Open(string message, string okText, bool hasCancel) {
		messageText.text = message;
		okButtonText.text = okText;
		cancelButton.gameObject.SetActive(hasCancel);
		ResetState(true);
		ShowView();
	}

	/// <summary>
	/// The popup closes before the callback runs, so the callback may open the next popup.
	/// </summary>
	void OnOk() {
		Action onOk = okCallback;
		Action<AlertFeedback> onFeedback = alertCallback;
		Close();

		if (onOk != null)
			onOk();
		if (onFeedback != null)
			onFeedback(AlertFeedback.Ok);
	}

	void OnCancel() {
		Action<AlertFeedback> onFeedback = alertCallback;
		Close();

		if (onFeedback != null)
			onFeedback(AlertFeedback.Cancel);
	}

	void Close() {
		ResetState(false);
		HideView();
	}

	/// <summary>
	/// Clears the callbacks; an opening caller sets its own after Open.
	/// </summary>
	void ResetState(bool isOpen) {
		okCallback = null;
		alertCallback = null;

		isPopupOpen = isOpen;
		UpdateButtonPressed();
	}

	void UpdateButtonPressed() {
		Singleton<UIManager>.Instance.isAnyButtonPressed = isPopupOpen || loadingObject.activeSelf;
	}
}
