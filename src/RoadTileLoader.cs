using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The road's traffic lanes: one spline and one speed per lane.
/// </summary>
public class RoadTileLoader : MonoBehaviour
{
	public static RoadTileLoader instance;

	public List<BezierSplineComponent> splineTracks;

	public List<float> tracksSpeed;

	void Awake()
	{
		instance = this;
	}
}
