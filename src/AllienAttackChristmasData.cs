using System.Collections.Generic;

/// <summary>
/// Saved blob of the daily free gift (key "aachristmasdata"): the dates whose gift was taken.
/// </summary>
[System.Serializable]
public class AllienAttackChristmasData {
	public Dictionary<string, bool> freeGiftDays;
}
