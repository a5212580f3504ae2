/*
 * Moves this object to the touch point in world space each frame while a touch is active, raised
 * by a vertical offset. The offset eases between zero and WEAPON_TOUCH_Y_OFFSET when the touch
 * crosses a screen-height threshold. The change is run by a coroutine and shaped by a curve.
 */
using UnityEngine;
using System.Collections;

public class Dragger : MonoBehaviour {
    public Curve offsetChangeCurve;
    Transform thisTransform;
    Vector3 touchPosition;
    float offset;
    bool isOffsetMinimized;
    bool isOffsetMinimizing;

    void Awake () {
        thisTransform = transform;
    }

    void Start () {
        offset = 0f;
        isOffsetMinimized = true;
    }

    void Update () {
        if ( Utility.GetTouchState() ) {
            touchPosition = Utility.GetTouchPositionRelativeToWorldSpace( Utility.GetTouchPosition(), null );
            touchPosition.z += 10f;
            thisTransform.position = touchPosition + Vector3.up * offset;
        }
        // Runs even on frames with no touch, using whatever GetTouchPosition returns.
        CheckForMinimizeOffset();
    }

    void CheckForMinimizeOffset () {
        if ( Utility.GetTouchPosition().y <= Constants.WEAPON_TOUCH_Y_MINIMIZE_SCREEN_THRESHOLD && !isOffsetMinimized && !isOffsetMinimizing ) {
            // StartCoroutine runs the coroutine up to its first yield at once, so
            // isOffsetMinimizing is already true here.
            StartCoroutine( "SmoothChangeOffset", true );
            isOffsetMinimized = true;
        }
        else if ( Utility.GetTouchPosition().y > Constants.WEAPON_TOUCH_Y_MINIMIZE_SCREEN_THRESHOLD && isOffsetMinimized && !isOffsetMinimizing ) {
            StartCoroutine( "SmoothChangeOffset", false );
            isOffsetMinimized = false;
        }
    }

    IEnumerator SmoothChangeOffset ( bool isMinimize ) {
        isOffsetMinimizing = true;
        float i = 0f;
        // One third per second of realDeltaTime, so i reaches 1 after about three seconds.
        float rate = 1f / 3f;
        while ( i < 1f ) {
            i += Singleton<GameManager>.Instance.realDeltaTime * rate;
            if ( isMinimize ) {
                offset = Mathf.Lerp( Constants.WEAPON_TOUCH_Y_OFFSET, 0f, offsetChangeCurve.curve.Evaluate( i ) );
            }
            else {
                offset = Mathf.Lerp( 0f, Constants.WEAPON_TOUCH_Y_OFFSET, offsetChangeCurve.curve.Evaluate( i ) );
            }
            yield return 0;
        }
        // Cleared only after the loop ends, so no new transition can start mid-animation.
        isOffsetMinimizing = false;
    }
}
