/// <summary>
/// What was paid for or earned with a weapon.
/// </summary>
public enum Transaction {
	Buy,
	Sell,
	Repair
}
