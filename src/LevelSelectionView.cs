/*
 * Shows the level page of one mode: it refreshes that mode's five level buttons from DataManager,
 * fires the mode's show or hide trigger on its Animator, and animates the back and forward
 * buttons. modeNo is 1-based and picks levelModeAnimator[modeNo - 1], while levelFixtures holds
 * every level in order across all modes. A nonzero delay moves the trigger, the isHidden change
 * and the button update into a coroutine, but the fixtures are refreshed at once.
 * isBackButtonActive and isForwardButtonActive remember the button state so each button is
 * animated only when that state changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelSelectionView : BaseView
{
    public Animator[] levelModeAnimator;
    public LevelFixtures[] levelFixtures;

    public AnimationHelper backButton;
    public AnimationHelper forwardButton;

    private bool isBackButtonActive = false;
    private bool isForwardButtonActive = false;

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

    public void ResetAnimations()
    {
        foreach (Animator animator in levelModeAnimator)
        {
            animator.SetTrigger("Reset");
        }
    }

    /// <summary>
    /// Call this once after setup, since each call adds another click handler to every fixture.
    /// </summary>
    public void InitLevelFixtures()
    {
        foreach (LevelFixtures fixture in levelFixtures)
        {
            fixture.Init();
        }
    }

    public void ShowView(int modeNo, bool isShowDown = false, float delayTime = 0)
    {
        SetLevelFixtures(modeNo);

        isThisViewFullyAnimated = false;
        // With no delay the trigger fires now; otherwise ShowViewByDelayExtended runs the same
        // steps after delayTime seconds.
        if (delayTime == 0)
        {
            isHidden = false;
            if (!isShowDown)
            {
                levelModeAnimator[modeNo - 1].SetTrigger(Constants.SHOW);
            }
            else
            {
                levelModeAnimator[modeNo - 1].SetTrigger("ShowDown");
            }
            SetButtons(modeNo);
        }
        else
        {
            StartCoroutine(ShowViewByDelayExtended(delayTime, modeNo, isShowDown));
        }
    }

    public void ShowView(Action<int> callback, int modeNo, bool isShowDown = false, float delayTime = 0)
    {
        SetLevelFixtures(modeNo);

        isThisViewFullyAnimated = false;
        // A null callback keeps whatever hideViewCallback was set before.
        if (callback != null)
        {
            hideViewCallback = callback;
        }
        if (delayTime == 0)
        {
            isHidden = false;
            if (!isShowDown)
            {
                levelModeAnimator[modeNo - 1].SetTrigger(Constants.SHOW);
            }
            else
            {
                levelModeAnimator[modeNo - 1].SetTrigger("ShowDown");
            }
            SetButtons(modeNo);
        }
        else
        {
            StartCoroutine(ShowViewByDelayExtended(delayTime, modeNo, isShowDown));
        }
    }

    public void HideView(int modeNo, bool isHideDown = false, float delayTime = 0)
    {
        isThisViewFullyAnimated = false;
        // Hiding does not touch the back and forward buttons; DisableBothButtons does that
        // separately.
        if (delayTime == 0)
        {
            isHidden = true;
            if (!isHideDown)
            {
                levelModeAnimator[modeNo - 1].SetTrigger(Constants.HIDE);
            }
            else
            {
                levelModeAnimator[modeNo - 1].SetTrigger("HideDown");
            }
        }
        else
        {
            StartCoroutine(HideViewByDelayExtended(delayTime, modeNo, isHideDown));
        }
    }

    public virtual void HideView(Action<int> callback, int modeNo, bool isHideDown = false, float delayTime = 0)
    {
        isThisViewFullyAnimated = false;
        if (callback != null)
        {
            hideViewCallback = callback;
        }
        if (delayTime == 0)
        {
            isHidden = true;
            if (!isHideDown)
            {
                levelModeAnimator[modeNo - 1].SetTrigger(Constants.HIDE);
            }
            else
            {
                levelModeAnimator[modeNo - 1].SetTrigger("HideDown");
            }
        }
        else
        {
            StartCoroutine(HideViewByDelayExtended(delayTime, modeNo, isHideDown));
        }
    }

    private void SetLevelFixtures(int modeNo)
    {
        // Mode 2 gives start 5, so fixtures 5 to 9 are filled from levels 6 to 10, because
        // GetLevelData takes a 1-based level number.
        int start = 5 * (modeNo - 1);
        for (int i = start; i < start + 5; i++)
        {
            LevelData data = Singleton<DataManager>.Instance.GetLevelData(i + 1);
            levelFixtures[i].SetStars(data.achievedStars);
            // An unlocked level gets an enabled collider and a hidden lock overlay.
            levelFixtures[i].ToggleButtonState(!data.isLock);
        }
    }

    private void SetButtons(int modeNo)
    {
        // The back button is animated in once and then stays on every mode page.
        if (!isBackButtonActive)
        {
            backButton.Animate(true);
            isBackButtonActive = true;
        }
        // Forward is shown for modes up to 3 and hidden on mode 4; mode 5 or higher leaves it
        // unchanged.
        if (!isForwardButtonActive && modeNo <= 3)
        {
            forwardButton.Animate(true);
            isForwardButtonActive = true;
        }
        if (isForwardButtonActive && modeNo == 4)
        {
            forwardButton.Animate(false);
            isForwardButtonActive = false;
        }
    }

    /// <summary>
    /// Each flag is checked first so a button that is already hidden is not animated out again.
    /// </summary>
    public void DisableBothButtons()
    {
        if (isBackButtonActive)
        {
        backButton.Animate(false);
        isBackButtonActive = false;
        }
        if (isForwardButtonActive)
        {
        forwardButton.Animate(false);
        isForwardButtonActive = false;
        }
    }

    /// <summary>
    /// Repeats the immediate show path after the wait; the caller has already set the fixtures.
    /// </summary>
    protected IEnumerator ShowViewByDelayExtended(float delayTime, int modeNo, bool isShowDown)
    {
        yield return new WaitForSeconds(delayTime);
        isHidden = false;
        if (!isShowDown)
        {
            levelModeAnimator[modeNo - 1].SetTrigger(Constants.SHOW);
        }
        else
        {
            levelModeAnimator[modeNo - 1].SetTrigger("ShowDown");
        }
        SetButtons(modeNo);
    }
    /// <summary>
    /// The hide counterpart, which does not update the buttons.
    /// </summary>
    protected IEnumerator HideViewByDelayExtended(float delayTime, int modeNo, bool isHideDown)
    {
        yield return new WaitForSeconds(delayTime);
        isHidden = true;
        if (!isHideDown)
        {
            levelModeAnimator[modeNo - 1].SetTrigger(Constants.HIDE);
        }
        else
        {
            levelModeAnimator[modeNo - 1].SetTrigger("HideDown");
        }
    }
}
