using UnityEngine;

/// <summary>
/// Screen of the special powers: how many of each the player holds, and the money power's lock with
/// its unlock button. The counts are read again on every show.
/// </summary>
public class PowerView : BaseView
{
	public AnimationHelper animationHelper;

	public SpecialPowerButton[] powerButtons;
	public tk2dUIItem unlockMoneyPowerButton;

	/// <summary>
	/// Call once only; each call subscribes the unlock handler again.
	/// </summary>
	public void Init() {
		unlockMoneyPowerButton.OnClick += OnClickUnlockMoneyPower;
	}

	public override void ShowView(float delayTime = 0) {
		ResetFixtures();

		animationHelper.Animate(true);
	}

	public override void HideView(float delayTime = 0) {
		animationHelper.Animate(false);
	}

	/// <summary>
	/// Only the money power has a lock; the other powers are always open.
	/// </summary>
	public void ResetFixtures() {
		foreach (SpecialPowerButton button in powerButtons) {
			button.SetCount(Singleton<DataManager>.Instance.GetSpecialPowerCount(button.powerType));
			button.ToggleLock(button.powerType == Power.SpecialPowerTypes.Money && !Singleton<DataManager>.Instance.isMoneyPowerUnlocked);
		}
	}

	void OnClickUnlockMoneyPower() {
		Singleton<UIManager>.Instance.UnlockShieldPower();
	}
}
