using UnityEngine;

/// <summary>
/// One flying reward label: the label, where it flies from and to, how fast, and the money it adds.
/// </summary>
public class MoneyAnimationData {
	public Transform trans;
	public Vector3 fromPos;
	public Vector3 toPos;
	public float speed;
	public float rewardMoney;
}
