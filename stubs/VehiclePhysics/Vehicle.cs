// Stand-in for the vehicle physics package (CarControl, CarVisuals, CamSmoothFollow): plain holders; CarControl only steers and brakes the body.
using System;
using UnityEngine;

/// <summary>A wheel's suspension data.</summary>
[Serializable]
public class CarWheel
{
	public Vector3 center;
}

public class CarControl : MonoBehaviour
{
	/// <summary>-1 (left) .. 1 (right).</summary>
	public float steerInput;
	public float brakeInput;
	public float handbrakeInput;
	/// <summary>The brake input of a full press.</summary>
	public float brakeMax = 1f;
	public float jumpStrength = 0.1f;
	public CarWheel[] leftWheels = { new CarWheel(), new CarWheel() };
	public CarWheel[] rightWheels = { new CarWheel(), new CarWheel() };
	/// <summary>Sideways speed at full steer and the slowing of a full brake: the little of the physics the race needs.</summary>
	public float steerSpeed = 5f, brakeDeceleration = 10f;

	void FixedUpdate()
	{
		Rigidbody body = rigidbody;
		if (body == null) return;
		Vector3 v = body.velocity;
		if (v.z > 0f) v.x = steerInput * steerSpeed;
		v.z = Mathf.Max(0f, v.z - brakeInput * brakeDeceleration * Time.deltaTime);
		body.velocity = v;
	}
}

public class CarVisuals : MonoBehaviour
{
	public Transform MeshFL, MeshFR, MeshRL, MeshRR;
	public ParticleSystem sparksEffect, sparksStayEffect, crashEffect;
}

public class CamSmoothFollow : MonoBehaviour
{
	/// <summary>The camera's last local position.</summary>
	public Vector3 myLastPos;
}
