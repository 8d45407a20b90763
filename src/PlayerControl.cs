using UnityEngine;

/// <summary>
/// The player's car: hands steering and brakes to its CarControl, measures speed and distance, and
/// shows the opposing-lane GUI while the car is on the oncoming lane.
/// </summary>
public class PlayerControl : MonoBehaviour
{
	public static PlayerControl instance;

	public CarControl control;

	/// <summary>
	/// Lanes left of this x carry the oncoming traffic.
	/// </summary>
	public float oncomingLaneX = 0f;

	[HideInInspector]
	public GameObject opposingLaneGui;

	[HideInInspector]
	public UILabel opposingLaneTime;

	public float carDistance;

	private float timeOnOpposingLane;

	public float rigidbodySpeed
	{
		get { return rigidbody.velocity.magnitude; }
	}

	public bool IsOnOpposingLane
	{
		get { return transform.position.x < oncomingLaneX; }
	}

	void Awake()
	{
		instance = this;
	}

	public static void SendInputSteer(float steer)
	{
		instance.control.steerInput = steer;
	}

	public static void SendInputBrakes(float brakes)
	{
		instance.control.brakeInput = brakes;
	}

	void Update()
	{
		carDistance += rigidbodySpeed * Time.deltaTime;

		timeOnOpposingLane = IsOnOpposingLane ? timeOnOpposingLane + Time.deltaTime : 0f;
		if (opposingLaneGui != null)
		{
			opposingLaneGui.SetActive(timeOnOpposingLane > 0f);
		}
		if (opposingLaneTime != null)
		{
			opposingLaneTime.text = timeOnOpposingLane.ToString("0.0");
		}
	}
}
