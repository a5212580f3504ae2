/*
 * A Way component holds spline paths alongside integer frequencies; Curve wraps an animation curve
 * defaulting to a straight line from 0 to 1.
 */
using UnityEngine;
using System.Collections.Generic;

public class Way : MonoBehaviour {


	public RandomPaths randomPaths;
}

[System.Serializable]
public class RandomPaths{

	public List<CurvySpline> path = new List<CurvySpline>();      
	public List<int> frequency = new List<int>();

}

[System.Serializable]
public class Curve{

	public AnimationCurve curve = AnimationCurve.Linear (0, 0, 1, 1);

}
