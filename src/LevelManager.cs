using UnityEngine;

/// <summary>
/// Per-level starting money, health (100 unless set) and weapon lock flags; true means locked.
/// </summary>
public class LevelManager : MonoBehaviour {

	//This property is for initial level money
	public int initialLevelMoney;

	//This property is for initial Helth Bar value for star rating
	public int initialLevelHealth = 100;

	//Weapon level lock and unlock stages
	public bool isLazerWeaponLocked; 
	public bool isFreezerWeaponLocked; 
	public bool isFireWeaponLocked; 
	public bool isMissileWeaponLocked; 
	public bool isWaveWeaponLocked; 
	public bool isTankerWeaponLocked; 


}
