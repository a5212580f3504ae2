/// <summary>
/// Holds the kinds of special power.
/// </summary>
public static class Power {
	/// <summary>
	/// None (the default) means no power is active.
	/// </summary>
	public enum SpecialPowerTypes {
		None,
		Twister,
		Freeze,
		Shield,
		Blast,
		Money
	}
}
