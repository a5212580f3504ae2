/// <summary>
/// A weapon's upgrade step; the value is the upgrade level saved by DataManager (0 = not upgraded).
/// </summary>
public enum UpgradeLevel {
	Upgrade1 = 1,
	Upgrade2 = 2
}
