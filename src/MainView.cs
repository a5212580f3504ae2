/*
 * Main menu: Play hides this view and shows the level mode view at once, and the share toggle
 * swaps one sprite.
 */
using UnityEngine;

public class MainView : BaseView
{
    public AnimationHelper sharePopup;
    public AnimationHelper settingAnimationHelper;

    public SpriteRenderer spriteRenderer;
    public Sprite shareUpSprite;
    public Sprite shareDownSprite;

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

    public void OnPlay()
    {
        HideView(0.0f);
        // levelModeView.ShowView runs LockModes first, so the mode locks are up to date when it
        // appears.
        Singleton<UIManager>.Instance.levelModeView.ShowView(0.0f);
    }
    public void OnToggleShare(bool toggleState)
    {
        // When toggled on it shows shareDownSprite, and when off it shows shareUpSprite.
        if(toggleState)
        {
            spriteRenderer.sprite = shareDownSprite;
        }
        else
        {
            spriteRenderer.sprite = shareUpSprite;
        }
    }
}
