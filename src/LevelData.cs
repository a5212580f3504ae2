/// <summary>
/// Saved progress of one level. The constructor's parameter names match the fields, so
/// Newtonsoft.Json uses it when it reads a save.
/// </summary>
[System.Serializable]
public class LevelData {
	public int levelNo;
	public int achievedStars;
	public bool isLock;
	public bool isShareOnFB;

	public LevelData (int levelNo, int achievedStars, bool isLock, bool isShareOnFB) {
		this.levelNo = levelNo;
		this.achievedStars = achievedStars;
		this.isLock = isLock;
		this.isShareOnFB = isShareOnFB;
	}
}
