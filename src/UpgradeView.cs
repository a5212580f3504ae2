using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Screen where stars buy weapon upgrades. Each weapon has one button per upgrade step; only the
/// next step can be pressed. The wave weapon stays locked until it is unlocked with stars. A step
/// flagged as available wobbles its button, which needs a ScaleWobble beside its UIUpgradeButton.
/// </summary>
public class UpgradeView : BaseView
{
	public AnimationHelper animationHelper;

	public UIUpgradeButton[] laserWeaponButtons;
	public UIUpgradeButton[] freezerWeaponButtons;
	public UIUpgradeButton[] missileWeaponButtons;
	public UIUpgradeButton[] fireWeaponButtons;
	public UIUpgradeButton[] waveWeaponButtons;
	public UIUpgradeButton[] tankWeaponButtons;

	public Sprite enableSprite;
	public Sprite disableSprite;

	public tk2dTextMesh starText;
	public GameObject waveWeaponLock;		// Covers the wave weapon's steps and holds its unlock button.
	public GameObject inGameBackground;		// Shown behind the view only over a level, where the menu backdrop is off.

	/// <summary>
	/// Buttons, stars and wobbles are refreshed before the view comes in.
	/// </summary>
	public void ShowView(float delayTime, bool isFromGame) {
		inGameBackground.SetActive(isFromGame);
		SetFixtures();
		SetStars(Singleton<DataManager>.Instance.totalStars);
		foreach (UIUpgradeButton button in AllButtons())
			button.GetComponent<ScaleWobble>().ToggleWobbling(IsUpgradeAvailable(button));

		animationHelper.Animate(true);
	}

	public override void HideView(float delayTime = 0) {
		animationHelper.Animate(false);
	}

	public void SetFixtures() {
		foreach (UIUpgradeButton button in AllButtons()) {
			if (IsNextStep(button))
				button.EnableButton(enableSprite);
			else
				button.DisableButton(disableSprite);
		}

		waveWeaponLock.SetActive(!Singleton<DataManager>.Instance.isWaveWeaponUnlocked);
	}

	public void SetStars(int star) {
		starText.text = star.ToString();
	}

	/// <summary>
	/// Stops the wobble of this weapon's steps that are no longer available, e.g. just bought.
	/// </summary>
	public void CheckForDisableWobble(WeaponType weaponType) {
		foreach (UIUpgradeButton button in AllButtons()) {
			if (button.weaponType == weaponType && !IsUpgradeAvailable(button))
				button.GetComponent<ScaleWobble>().ToggleWobbling(false);
		}
	}

	/// <summary>
	/// The step right after the weapon's saved upgrade level, e.g. Upgrade2 after level 1.
	/// </summary>
	bool IsNextStep(UIUpgradeButton button) {
		if (button.weaponType == WeaponType.WaveWeapon && !Singleton<DataManager>.Instance.isWaveWeaponUnlocked)
			return false;

		return (int)button.upgradeLevel == Singleton<DataManager>.Instance.GetWeaponUpgrade(button.weaponType) + 1;
	}

	bool IsUpgradeAvailable(UIUpgradeButton button) {
		return IsNextStep(button) && Singleton<DataManager>.Instance.GetWeaponUpgradeAvailableState(button.weaponType, (int)button.upgradeLevel);
	}

	IEnumerable<UIUpgradeButton> AllButtons() {
		UIUpgradeButton[][] weaponButtons = { laserWeaponButtons, freezerWeaponButtons, missileWeaponButtons, fireWeaponButtons, waveWeaponButtons, tankWeaponButtons };
		foreach (UIUpgradeButton[] buttons in weaponButtons) {
			foreach (UIUpgradeButton button in buttons)
				yield return button;
		}
	}
}
