using System;
using System.Collections;
using UnityEngine;


/// <summary>
/// It's the base class of any view with animation.
/// Every animated views must inherent this class and implement the required methods marked as virtual.
/// It's event based where every subsequent block of actions are kept as sub-functions which will
/// run within the OnAnimationOver() callback which is being triggered by the animation event system.
/// </summary>
public class BaseView : MonoBehaviour {

    protected Animator thisAnimatior;

    protected Action<int> showViewCallback;     //  Invokes when view animated.
    protected Action<int> hideViewCallback;     //  Invokes when view animated.

    //	If the animation is synchronous, having some other actual process or long time process to
    //	run toghether with an animation then the animation event system must be kept in the last
    //	position of the animation, so that clips can synchronized animations with sync- over
    //	event handling to mark that asynchronous has been completed
    public bool isFullyAnimated {                   //  Identifies that view is completely animated, initially it is false.
        get { return isThisViewFullyAnimated; }
    }
    protected bool isThisViewFullyAnimated;         //  Implementation of identifier.

    protected bool isHidden = true;               //  Determines if is actually shown or hidden.

    #region OVERRIDE PROGRESSIVE METHODS

    /// <summary>
    /// Raises the awake event.
    /// Gets the animator attached to this object.
    /// </summary>
    public virtual void Awake () {

		try {
			thisAnimatior = GetComponent<Animator>();
		}
		catch (NullReferenceException) {
			CustomDebug.LogError("Animator component not attached on this view");
			throw;
		}
    }
    
    /// <summary>
    /// Raises the start event.
    /// </summary>
    public virtual void Start() {
    }

    /// <summary>
    /// Raises the update event.
    /// </summary>
    public virtual void Update () {
    }

    #endregion
    
    #region ANIMATAION PROCCESS CONTROL METHODS
    
    /// <summary>
    /// Shows the animate view when triggering via animator..
    /// </summary>
    /// <param name="delayTime">Delay time.</param>
    public virtual void ShowView(float delayTime = 0) {
        // Cleared before any delay, so isFullyAnimated reads false through both the wait and the
        // clip until a 100 report arrives.
        isThisViewFullyAnimated = false;

		// Exact zero check. Any other delay, even a tiny one, goes through a coroutine and
		// triggers at least one frame later.
		if (delayTime == 0) {

            isHidden = false;

            thisAnimatior.SetTrigger(Constants.SHOW);
        }
        else {
			// A later ShowView or HideView does not stop this coroutine, so its trigger still
			// fires after the delay.
			StartCoroutine(ShowViewByDelay(delayTime));
        }
    }

    /// <summary>
    /// Shows the animate view when triggering via animator.
    /// </summary>
    /// <param name="delayTime">Delay time.</param>
    public virtual void ShowView(Action<int> callback, float delayTime = 0) {
        isThisViewFullyAnimated = false;
        // A null callback keeps the one registered earlier. It stays in place for later calls,
        // including the overload without a callback.
        if (callback != null) {
            showViewCallback = callback;
		}

		if (delayTime == 0) {

			isHidden = false;

			thisAnimatior.SetTrigger(Constants.SHOW);

        }
        else {
			StartCoroutine(ShowViewByDelay(delayTime));
        }
    }

    /// <summary>
    /// Hides the animate view when triggering via animator.
    /// </summary>
    /// <param name="delayTime">Delay time.</param>
    public virtual void HideView(float delayTime = 0) {
		isThisViewFullyAnimated = false;

		if (delayTime == 0) {

			isHidden = true;

			thisAnimatior.SetTrigger(Constants.HIDE);
		}
        else {
			StartCoroutine(HideViewByDelay(delayTime));
        }
    }

    /// <summary>
    /// Hides the animate view when triggering via animator.
    /// </summary>
    /// <param name="delayTime">Delay time.</param>
    public virtual void HideView(Action<int> callback, float delayTime = 0) {
		isThisViewFullyAnimated = false;
		if (callback != null) {
            hideViewCallback = callback;
        }

		if (delayTime == 0) {

			isHidden = true;

			thisAnimatior.SetTrigger(Constants.HIDE);
        }
        else {
			StartCoroutine(HideViewByDelay(delayTime));
        }
    }


    /// <summary>
    /// Show animation with delay time.
    /// </summary>
    /// <param name="delayTime">Delay time.</param>
    protected IEnumerator ShowViewByDelay(float delayTime) {
        //wait x seconds
        yield return new WaitForSeconds(delayTime);

        // Set just before the trigger so this clip's animation events reach OnShowView.
        isHidden = false;

		//trigger animation state
		thisAnimatior.SetTrigger(Constants.SHOW);
    }

    /// <summary>
    /// Hide animation with delay time.
    /// </summary>
    /// <param name="delayTime">Delay time.</param>
    protected IEnumerator HideViewByDelay(float delayTime) {
        //wait x seconds
        yield return new WaitForSeconds(delayTime);

        isHidden = true;

        //triger animation state
		thisAnimatior.SetTrigger(Constants.HIDE);

    }

    #endregion

    #region OVERRIDE CALLBACK METHODS AND CUSTOM CALLBACK METHODS
    /// <summary>
    /// This callback is invoked via ViewAnimation Script by the animation event 
    /// </summary>
    public void OnAnimationOver() {

        // Routing follows isHidden, which changes only when a trigger actually fires. While a
        // delayed show or hide is still waiting, events go to the previous direction's handler.
        if (isHidden == false) {
            OnShowView(100);
        } else {
            OnHideView(100);
        }

    }
    /// <summary>
    /// Raised by a mid-clip animation event. It reports 50 and never marks the view fully animated.
    /// </summary>
    public void OnAnimationOver50() {

        if (isHidden == false) {
            OnShowView(50);
        } else {
            OnHideView(50);
        }

    }


    /// <summary>
    /// Raises when the show view and pass parameter to identify the animation progess.
    /// </summary>
    /// <param name="percent">Percent.</param>
    public virtual void OnShowView(int percent) {
        // Only the 100 report sets the flag. A 50 report leaves it false, as ShowView reset it.
        if (percent.Equals(100)) {
            isThisViewFullyAnimated = true;
        }
        if (showViewCallback != null) {
            // The callback receives both the 50 and the 100 reports, so it must check the value.
            showViewCallback(percent);
        }
    }

    /// <summary>
    /// Raises when the hide view and pass parameter to identify the animation progess.
    /// </summary>
    /// <param name="percent">Percent.</param>
    public virtual void OnHideView(int percent) {
        if (percent.Equals(100)) {
            isThisViewFullyAnimated = true;
        }
        if (hideViewCallback != null) {
            hideViewCallback(percent);
        }
    }

    #endregion
}
