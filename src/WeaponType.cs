/// <summary>
/// The six weapons, in the order of Constants and of the upgrade levels kept by DataManager.
/// </summary>
public enum WeaponType {
	LaserWeapon,
	FlameWeapon,
	FreezerWeapon,
	MissileGunWeapon,
	TankWeapon,
	WaveWeapon
}
