/*
 * Shows the level mode menu, and before each show locks or unlocks each mode button from the
 * per-level lock flags in DataManager.
 */
using UnityEngine;

public class LevelModeView : BaseView
{
    public tk2dTextMesh starText;
    public GameObject[] levelModesLockSprites;
    public BoxCollider[] levelModesColliders;
    // Use this for initialization
    public override void Start()
    {
        base.Start();
    }

    // Update is called once per frame
    public override void Update()
    {
        base.Update();
    }

    public void SetStar(int star)
    {
        starText.text = star.ToString();
    }

    public override void ShowView(float delayTime = 0)
    {
        LockModes();
        base.ShowView(delayTime);
    }

    public void LockModes()
    {
        for (int i = 0; i < levelModesLockSprites.Length; i++)
        {
            // Mode i covers levels i*5+1 to i*5+5, so index 1 checks levels 6 to 10; the sprite
            // and collider arrays are indexed in step.
            if (IsLockedLevels(i * 5 + 1, i * 5 + 5))
            {
                levelModesLockSprites[i].SetActive(true);
                levelModesColliders[i].enabled = false;
            }
            else
            {
                levelModesLockSprites[i].SetActive(false);
                levelModesColliders[i].enabled = true;
            }
        }
    }

    private bool IsLockedLevels(int levelStart, int levelEnd)
    {
        // A mode counts as locked only when all five of its levels are locked; the first unlocked
        // level returns false.
        for (int i = levelStart; i <= levelEnd; i++)
        {
            if (!Singleton<DataManager>.Instance.GetLevelData(i).isLock)
            {
                return false;
            }
        }
        return true;
    }
}
