/*
 * Holds the player's progress as plain public fields with no logic: level records, star and money
 * totals, settings for six weapons, unlock flags, counts for five powers, and Genius and Master
 * flags.
 */
using System.Collections.Generic;

/// <summary>
/// The main saved blob (key "aadata"), written as JSON by DataManager, which fills a new one.
/// </summary>
[System.Serializable]
public class AllienAttackData {
	/// <summary>
	/// Null in a new instance because no initializer is given, unlike the value fields below, which
	/// start at zero or false.
	/// </summary>
	public List<LevelData> levelData;
	public int totalStars;
	public int totalMoney;

	/// <summary>
	/// Weapon spellings differ between groups (frezzer and Freezer, tank and Tanker, laser and
	/// Lazer), so search every form when renaming one weapon.
	/// </summary>
	public int laserWeaponUpgradeLevel;
	public int flameWeaponUpgradeLevel;
	public int frezzerWeaponUpgradeLevel;
	public int missileGunWeaponUpgradeLevel;
	public int tankWeaponUpgradeLevel;
	public int waveWeaponUpgradeLevel;

	/// <summary>
	/// Each weapon has an Up1 and an Up2 flag, and the MsgShowen group below mirrors this list in
	/// the same order.
	/// </summary>
	public bool isLazerWeaponUp1Available;
	public bool isLazerWeaponUp2Available;
	public bool isFlameWeaponUp1Available;
	public bool isFlameWeaponUp2Available;
	public bool isFreezerWeaponUp1Available;
	public bool isFreezerWeaponUp2Available;
	public bool isMissileWeaponUp1Available;
	public bool isMissileWeaponUp2Available;
	public bool isTankerWeaponUp1Available;
	public bool isTankerWeaponUp2Available;
	public bool isWaveWeaponUp1Available;
	public bool isWaveWeaponUp2Available;

	public bool isLazerWeaponUp1MsgShowen;
	public bool isLazerWeaponUp2MsgShowen;
	public bool isFlameWeaponUp1MsgShowen;
	public bool isFlameWeaponUp2MsgShowen;
	public bool isFreezerWeaponUp1MsgShowen;
	public bool isFreezerWeaponUp2MsgShowen;
	public bool isMissileWeaponUp1MsgShowen;
	public bool isMissileWeaponUp2MsgShowen;
	public bool isTankerWeaponUp1MsgShowen;
	public bool isTankerWeaponUp2MsgShowen;
	public bool isWaveWeaponUp1MsgShowen;
	public bool isWaveWeaponUp2MsgShowen;

	public bool isWaveWeaponUnlocked;
	public bool isMoneyPowerUnlocked;
	public bool isWeaponUpgradeAvailable;
	public bool isLevel12To20Unlocked;

	public int twisterPowerCount;
	public int freezePowerCount;
	public int shieldPowerCount;
	public int blastPowerCount;
	public int moneyPowerCount;

	public bool tutorial;
	public bool isAppRated;
	public bool isAd;

	/// <summary>
	/// Ten flags: a Genius and a Master flag for each of Day, Snow, Desert and Night, plus one pair
	/// for AliensAttack.
	/// </summary>
	public bool isGeniusOfDay;
	public bool isGeniusOfSnow;
	public bool isGeniusOfDesert;
	public bool isGeniusOfNight;
	public bool isMasterOfDay;
	public bool isMasterOfSnow;
	public bool isMasterOfDesert;
	public bool isMasterOfNight;
	public bool isGeniusOfAliensAttack;
	public bool isMasterOfAliensAttack;
}
