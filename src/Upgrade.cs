/// <summary>
/// A weapon's numbers at one upgrade level, set on the weapon prefab.
/// </summary>
[System.Serializable]
public class Upgrade {
	public float life;                  // Weapon health
	public float shootingRange;         // Scan radius
	public float shootingThreshold;     // Seconds between shots
	public float damagePower;           // Damage per hit
	public float speedEffector;         // Freezer: share of the alien speed taken away
}
