// Stand-in for the spline package: cubic Bezier splines walked by arc length (a sampled length table).
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class BaseSpline
{
	/// <summary>Arc length of the whole spline (local units).</summary>
	public abstract float Length { get; }
	protected abstract Vector3 PositionAt(float distance);
	protected abstract Vector3 TangentAt(float distance);

	/// <summary>Walks from the start toward the end.</summary>
	public SplineIterator GetIterator() { return new SplineIterator(this, false); }

	/// <summary>Walks from the end toward the start; offsets still count from the start.</summary>
	public SplineIterator GetReverseIterator() { return new SplineIterator(this, true); }

	public class SplineIterator
	{
		readonly BaseSpline spline;
		readonly bool reverse;
		Transform transform;
		float offset;

		internal SplineIterator(BaseSpline spline, bool reverse)
		{
			this.spline = spline;
			this.reverse = reverse;
			offset = reverse ? spline.Length : 0f;
		}

		/// <summary>Positions and tangents are given in this transform's world space.</summary>
		public void SetTransform(Transform t) { transform = t; }

		/// <summary>Distance from the spline's start, clamped to its length.</summary>
		public void SetOffset(float distance) { offset = Mathf.Clamp(distance, 0f, spline.Length); }

		public float GetOffset() { return offset; }

		/// <summary>Moves distanceDelta along the direction of travel; true when the end is reached.</summary>
		public bool Iterate(float distanceDelta)
		{
			offset += reverse ? -distanceDelta : distanceDelta;
			bool end = reverse ? offset <= 0f : offset >= spline.Length;
			offset = Mathf.Clamp(offset, 0f, spline.Length);
			return end;
		}

		public Vector3 GetPosition()
		{
			Vector3 p = spline.PositionAt(offset);
			return transform != null ? transform.TransformPoint(p) : p;
		}

		/// <summary>Unit direction of travel.</summary>
		public Vector3 GetTangent()
		{
			Vector3 d = spline.TangentAt(offset);
			if (reverse) d = -d;
			if (transform != null) d = transform.TransformDirection(d);
			return d.normalized;
		}
	}
}

/// <summary>Cubic Bezier segments: points 0..3 make the first, and every 3 more points one more (sharing the last).</summary>
public class BezierSpline : BaseSpline
{
	const int Samples = 32;
	readonly Vector3[] p;
	readonly int segments;
	readonly float[] lengths;	// arc length at each sample, Samples per segment

	public BezierSpline(IList<Vector3> points)
	{
		p = new Vector3[points.Count];
		points.CopyTo(p, 0);
		segments = p.Length < 4 ? 0 : (p.Length - 1) / 3;
		lengths = new float[segments * Samples + 1];
		Vector3 prev = Point(0, 0f);
		for (int i = 1; i < lengths.Length; i++)
		{
			Vector3 cur = Point((i - 1) / Samples, ((i - 1) % Samples + 1) / (float)Samples);
			lengths[i] = lengths[i - 1] + Vector3.Distance(prev, cur);
			prev = cur;
		}
	}

	public override float Length { get { return lengths[lengths.Length - 1]; } }

	protected override Vector3 PositionAt(float distance)
	{
		int seg; float t;
		Locate(distance, out seg, out t);
		return Point(seg, t);
	}

	protected override Vector3 TangentAt(float distance)
	{
		int seg; float t;
		Locate(distance, out seg, out t);
		if (segments == 0) return Vector3.forward;
		Vector3 a = p[seg * 3], b = p[seg * 3 + 1], c = p[seg * 3 + 2], d = p[seg * 3 + 3];
		float u = 1f - t;
		Vector3 tangent = (b - a) * (3f * u * u) + (c - b) * (6f * u * t) + (d - c) * (3f * t * t);
		return tangent.sqrMagnitude > 0f ? tangent : d - a;
	}

	Vector3 Point(int seg, float t)
	{
		if (segments == 0) return p.Length > 0 ? p[0] : Vector3.zero;
		Vector3 a = p[seg * 3], b = p[seg * 3 + 1], c = p[seg * 3 + 2], d = p[seg * 3 + 3];
		float u = 1f - t;
		return a * (u * u * u) + b * (3f * u * u * t) + c * (3f * u * t * t) + d * (t * t * t);
	}

	/// <summary>The segment and its parameter at an arc length, interpolating the length table.</summary>
	void Locate(float distance, out int seg, out float t)
	{
		if (segments == 0) { seg = 0; t = 0f; return; }
		int i = Array.BinarySearch(lengths, distance);
		if (i < 0) i = ~i;
		i = Math.Max(1, Math.Min(i, lengths.Length - 1));
		float span = lengths[i] - lengths[i - 1];
		float f = span > 0f ? Mathf.Clamp01((distance - lengths[i - 1]) / span) : 0f;
		float s = (i - 1 + f) / Samples;	// sample position in segments
		seg = Math.Min((int)s, segments - 1);
		t = s - seg;
	}
}

public class BezierSplineComponent : MonoBehaviour
{
	/// <summary>Control points in local space: every 3 after the first end a segment.</summary>
	public List<Vector3> points = new List<Vector3>();

	[NonSerialized] BezierSpline spline;
	[NonSerialized] int builtCount = -1;

	/// <summary>Built from points when first asked for (and again if the point count changed).</summary>
	public BezierSpline Spline
	{
		get
		{
			if (spline == null || builtCount != points.Count)
			{
				spline = new BezierSpline(points);
				builtCount = points.Count;
			}
			return spline;
		}
	}
}
