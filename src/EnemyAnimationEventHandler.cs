/*
 * Forwards an animation-end event as the parent enemy's blast event.
 */
using UnityEngine;

public class EnemyAnimationEventHandler : MonoBehaviour {

	public void OnAnimationOver(){
		GameEvents.RaiseOnBlastEnemy (transform.parent, transform.parent.GetComponent<Enemy> ().alienName);
	}
}
