// Replacement for the Curvy splines plug-in: CurvySpline, a piecewise linear path through control points, and CurvyClamping.
using System.Collections.Generic;
using UnityEngine;

public enum CurvyClamping
{
	Loop,
	PingPong,
	Clamp
}

public class CurvySpline : MonoBehaviour
{
	/// <summary>Control points in world space set by the host; when empty, the child transforms' positions in order.</summary>
	public List<Vector3> points = new List<Vector3>();

	private readonly List<Vector3> built = new List<Vector3>();
	private readonly List<float> lengthAt = new List<float>();	// length from the first point to each point

	/// <summary>True once the path has at least two control points.</summary>
	public bool IsInitialized
	{
		get { Build(); return built.Count > 1; }
	}

	public float Length
	{
		get { Build(); return lengthAt.Count > 0 ? lengthAt[lengthAt.Count - 1] : 0f; }
	}

	/// <summary>The world point at fraction tf (0..1) of the length.</summary>
	public Vector3 Interpolate(float tf)
	{
		Build();
		if (built.Count == 0)
			return transform.position;
		float length = lengthAt[lengthAt.Count - 1];
		if (tf <= 0f || length <= 0f)
			return built[0];
		if (tf >= 1f)
			return built[built.Count - 1];
		float d = tf * length;
		int i = Segment(d);
		float span = lengthAt[i + 1] - lengthAt[i];
		return span > 0f ? Vector3.Lerp(built[i], built[i + 1], (d - lengthAt[i]) / span) : built[i];
	}

	/// <summary>
	/// Moves tf by a world distance in direction dir (negative is backward) and returns the new
	/// point. Clamp stops at exactly 0 or 1; Loop wraps; PingPong turns back and flips dir.
	/// </summary>
	public Vector3 MoveByFast(ref float tf, ref int dir, float distance, CurvyClamping clamping)
	{
		float length = Length;
		if (length > 0f)
		{
			float t = tf + (dir < 0 ? -distance : distance) / length;
			if (clamping == CurvyClamping.Loop)
			{
				t = Mathf.Repeat(t, 1f);
			}
			else if (clamping == CurvyClamping.PingPong && (t > 1f || t < 0f))
			{
				t = t > 1f ? 2f - t : -t;
				dir = dir < 0 ? 1 : -1;
			}
			tf = Mathf.Clamp01(t);
		}
		return Interpolate(tf);
	}

	/// <summary>A rotation about Z that turns the transform's up along the path at tf.</summary>
	public Quaternion GetOrientationFast(float tf)
	{
		Build();
		if (built.Count < 2)
			return transform.rotation;
		int i = Segment(Mathf.Clamp01(tf) * lengthAt[lengthAt.Count - 1]);
		Vector3 along = built[i + 1] - built[i];
		if (along.x == 0f && along.y == 0f)
			return transform.rotation;
		return Quaternion.Euler(0f, 0f, Mathf.Atan2(along.y, along.x) * Mathf.Rad2Deg - 90f);
	}

	// The index of the segment holding distance d, skipping empty segments where it can.
	private int Segment(float d)
	{
		int i = 0;
		while (i < built.Count - 2 && (lengthAt[i + 1] < d || lengthAt[i + 1] == lengthAt[i]))
			i++;
		return i;
	}

	// Rebuilt on every query, so the host may move or add control points at any time.
	private void Build()
	{
		built.Clear();
		lengthAt.Clear();
		if (points.Count > 0)
			built.AddRange(points);
		else
			for (int i = 0; i < transform.childCount; i++)
				built.Add(transform.GetChild(i).position);
		for (int i = 0; i < built.Count; i++)
			lengthAt.Add(i == 0 ? 0f : lengthAt[i - 1] + Vector3.Distance(built[i - 1], built[i]));
	}
}
