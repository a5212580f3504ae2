using UnityEngine;

/// <summary>
/// On each weapon: the weapon's Upgrade for each upgrade level, set on the prefab (index 0 is the
/// weapon before any upgrade), picked by the upgrade level saved in DataManager.
/// </summary>
public class UpgradeManager : MonoBehaviour {
	public Upgrade[] upgrades;

	/// <summary>
	/// The saved upgrade level of the weapon type: 0 before any upgrade, then 1 and 2.
	/// </summary>
	public int GetCurrentUpgradeLevel (WeaponType weaponType) {
		return Singleton<DataManager>.Instance.GetWeaponUpgrade (weaponType);
	}

	/// <summary>
	/// The Upgrade for the saved level; a level beyond the prefab's list takes the nearest one.
	/// </summary>
	public Upgrade GetCurrentUpgrade (WeaponType weaponType) {
		return upgrades[Mathf.Clamp (GetCurrentUpgradeLevel (weaponType), 0, upgrades.Length - 1)];
	}
}
