/*
 * Frees this car from its hinge joint when it hits a Car or MobLayer object, or when chosen from
 * the context menu. It then marks the MobCar as not alive and turns off its light.
 */
using UnityEngine;

public class CarCollideJoint : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	}
	
	[ContextMenu("detach phys")]
	public void Detach()
	{
		DetachFromJoint();
	}

	void OnCollisionEnter(Collision collision) 
	{
		if (collision.gameObject.layer == LayerMask.NameToLayer("Car"))
		{
			DetachFromJoint(collision.gameObject);
		}
		else if (collision.gameObject.layer == LayerMask.NameToLayer("MobLayer"))
		{
			DetachFromJoint();
		}
	}

    private void DetachFromJoint(GameObject other = null)
    {
        HingeJoint joint = GetComponent<HingeJoint>();
        // Returns at once when the joint is already gone, so later collisions do nothing.
        if (joint == null)
            return;

        joint.breakForce = 0;
        Destroy(joint);

        MobCar car = GetComponent<MobCar>();
        if (car != null
            && car.target != null) {
            Destroy(car.target.gameObject);
            car.target = null;
        }

        if (other != null && car != null)
        {
            // Only a hit from a Car launches the body along its forward direction at m_speed.
            Vector3 newShootingVelocity = car.transform.forward * car.m_speed;
            rigidbody.velocity = newShootingVelocity;
        }

        car.isAlive = false;

        car.disableLight();
    }
}
