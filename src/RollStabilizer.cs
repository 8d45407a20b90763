/*
 * Each physics step it predicts the body's up vector a little ahead along its spin and applies
 * torque toward world up, damping roll.
 */
using UnityEngine;

public class RollStabilizer : MonoBehaviour 
{
	public float stability = 0.3f;

	public float speed = 2;
	
	void FixedUpdate()
	{
		Vector3 predictedUp = Quaternion.AngleAxis(
			rigidbody.angularVelocity.magnitude * Mathf.Rad2Deg * stability / speed,
			rigidbody.angularVelocity
			) * transform.up;
		
		Vector3 torqueVector = Vector3.Cross(predictedUp, Vector3.up);
		
		rigidbody.AddTorque(torqueVector * speed * speed);
	}
}
