/*
 * Drives one level button: Init links its click to GameEvents.RaiseOnLevelSelected with levelNo,
 * ToggleButtonState locks or unlocks it, and SetStars tints its stars.
 */
using UnityEngine;

public class LevelFixtures : MonoBehaviour
{
    public int levelNo;
    public tk2dUIItem uiItem;
    public GameObject lockObject;
    public SpriteRenderer[] stars;

    void Start()
    {
    }
    void Update()
    {
    }

    public void Init()
    {
        // Each call adds another handler, so calling Init twice makes one click raise the event
        // twice.
        uiItem.OnClick += OnLevelClick;
    }

    public void ToggleButtonState(bool isEnable)
    {
        collider.enabled = isEnable;
        if (isEnable && lockObject.activeSelf)
        {
            lockObject.SetActive(false);
        }
        else if (!isEnable && !lockObject.activeSelf)
        {
            lockObject.SetActive(true);
        }
    }

    public void SetStars(int starCount)
    {
        for (int i = 0; i < stars.Length; i++)
        {
            // The first starCount stars turn white and the rest gray; starCount 2 with three stars
            // gives white, white, gray.
            if (i < starCount)
                stars[i].color = Constants.WHITE_COLOR;
            else
                stars[i].color = Constants.GRAY_COLOR;
        }
    }

    private void OnLevelClick()
    {
        GameEvents.RaiseOnLevelSelected(levelNo);
    }
}
