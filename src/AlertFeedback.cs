/// <summary>
/// The button a player pressed on an alert.
/// </summary>
public enum AlertFeedback {
	Ok,
	Cancel
}
