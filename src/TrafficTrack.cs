/// <summary>
/// A traffic lane: its spline and speed; a negative speed runs against the spline (oncoming traffic).
/// </summary>
public class TrafficTrack
{
	public readonly BezierSplineComponent spline;
	public readonly float trackSpeed;

	public TrafficTrack(BezierSplineComponent spline, float trackSpeed)
	{
		this.spline = spline;
		this.trackSpeed = trackSpeed;
	}

	public bool isReversed
	{
		get { return trackSpeed < 0f; }
	}
}
