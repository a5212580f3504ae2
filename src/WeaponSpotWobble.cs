using UnityEngine;

/// <summary>
/// The highlight of a weapon spot, pointed at by the tutorials. It is shown and pulses while
/// wobbling, and is hidden when stopped.
/// </summary>
public class WeaponSpotWobble : ScaleWobble
{
	public override void ToggleWobbling(bool toggleState) {
		gameObject.SetActive(toggleState);
		base.ToggleWobbling(toggleState);
	}
}
