// Stand-in for UnityEngine's physics components: plain holders; a Rigidbody only moves by its own velocities.
namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;

		/// <summary>A body of unit mass and inertia, pushed for one fixed step.</summary>
		public void AddTorque(Vector3 torque) { angularVelocity += torque * Time.fixedDeltaTime; }

		/// <summary>Called by the loop each frame: moves by velocity and turns by angularVelocity (radians/s, world axes).</summary>
		internal void Simulate(float dt)
		{
			transform.position += velocity * dt;
			float angle = angularVelocity.magnitude * dt * Mathf.Rad2Deg;
			if (angle > 0f) transform.rotation = Quaternion.AngleAxis(angle, angularVelocity) * transform.rotation;
		}
	}

	public class Collider : Component
	{
	}

	public class HingeJoint : Component
	{
		public float breakForce = Mathf.Infinity;
	}

	public struct ContactPoint
	{
		public Vector3 point, normal;
		public Collider thisCollider;
	}

	/// <summary>Plain data a host fills and hands to OnCollision* messages.</summary>
	public class Collision
	{
		public GameObject gameObject;
		public Vector3 relativeVelocity;
		public ContactPoint[] contacts = new ContactPoint[0];
		public Transform transform { get { return gameObject != null ? gameObject.transform : null; } }
	}
}
