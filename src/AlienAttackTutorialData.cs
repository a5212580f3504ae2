/// <summary>
/// Saved blob of the tutorials (key "aatutorialdata"); true means the tutorial is still to be played.
/// </summary>
[System.Serializable]
public class AlienAttackTutorialData {
	public bool smallTutorial;
	public bool[] ingameLevelTutorials;     // One per in-game tutorial level, level 1 first
}
