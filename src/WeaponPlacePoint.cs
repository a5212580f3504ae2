using UnityEngine;

/// <summary>
/// A spot a weapon can stand on: its object, position, index among the spots and whether a weapon
/// holds it. A pointIndex of -1 marks "no spot".
/// </summary>
public struct WeaponPlacePoint {
	public GameObject thisObj;
	public Vector3 point;
	public int pointIndex;
	public bool isAlloctaed;

	public WeaponPlacePoint (GameObject thisObj, Vector3 point, int pointIndex, bool isAlloctaed) {
		this.thisObj = thisObj;
		this.point = point;
		this.pointIndex = pointIndex;
		this.isAlloctaed = isAlloctaed;
	}
}
