/*
 * Turns the car rigidbody's collisions into health loss, effects and sounds, and ends the game
 * when health runs out or an impact reverses the car's motion. Awake caches the layer indices that
 * every callback branches on, hides the sliding sparks and fetches the combo manager. Touching the
 * road-border layer sets isInScratch on enter and clears it on exit. While it is set, Update
 * drains health at speed and OnCollisionStay keeps the car flat against the border and moves the
 * sparks. Update also records the velocity each frame, so OnCollisionEnter can compare the motion
 * before and after an impact.
 */
using UnityEngine;

public class CarCollide : MonoBehaviour
{
	public CarVisuals carvisual;
	public Collider bodyCollider;
	public AudioSource ScratchBodyAudio;
		
	/// <summary>
	/// Written in Update, so during OnCollisionEnter it still holds the velocity from the frame
	/// before the impact.
	/// </summary>
	private Vector3 lastRigidBodyVelocity;
	private bool continiousSparks;
	
	private int roadlayer;
	private int moblayer;
	private int propslayer;
	private int crashlayer;
	private bool isInScratch;
	public float criticalStrength = 35f;
	public float criticalDot = 0.7f;
	private ComboManager manager;
	
	/// <summary>
	/// Seconds spent nearly stopped without full handbrake input; any movement or full handbrake
	/// input resets it to zero.
	/// </summary>
	private float zeroVeclocityScratchTimer;
	
	void Awake()
	{
		roadlayer = LayerMask.NameToLayer("RoadBorder");
		moblayer = LayerMask.NameToLayer("MobLayer");
		propslayer = LayerMask.NameToLayer("PhysPropses");
		crashlayer = LayerMask.NameToLayer("Destroyable");
		
		carvisual.sparksStayEffect.gameObject.SetActive(false);
		carvisual.sparksStayEffect.Stop();
		
		manager = ComboManager.getInstance();
	}
	
	private bool isTotal;
	void Update()
	{
		lastRigidBodyVelocity = rigidbody.velocity;
		
		if(isInScratch)
		{
			// Damage is taken, only if we are moving with scracth, check this further.
			if(rigidbody.velocity.magnitude > 10f)
			{
				// Drains 3 health per second, scaled by frame time, only while scratching faster
				// than 10 units per second.
				GamePlayManager.instance.DecHealth(3f * Time.deltaTime);
			}
		}
		
		
		if(rigidbody.velocity.magnitude < 1.0f && PlayerControl.instance.control.handbrakeInput < 1f)
		{
			zeroVeclocityScratchTimer += Time.deltaTime;
			// After more than 2 seconds below 1 unit per second, ExtremeRevive is called; the
			// timer is not reset in this branch, so the call repeats each frame until the car
			// moves or the handbrake is held.
			if(zeroVeclocityScratchTimer > 2f)
			{
				{
					GamePlayManager.instance.ExtremeRevive(0f, false, true);
				}
			}
		}
		else
		{
			zeroVeclocityScratchTimer = 0f;
		}
		
		// The IsGameOver guard keeps GameOver from being requested while the game is already over.
		if(DataModel.RaceManager.CurrentRace.Health <= 0 && !GamePlayManager.instance.IsGameOver())
		{
			isTotal = true;
			GamePlayManager.instance.GameOver();
		}
	}
	
	
	void OnCollisionStay(Collision collision)
	{
		if(GamePlayManager.instance.IsGameOver())
		{
			return;
		}
		// Squared relative speed, e.g. 20 units per second gives 400 and a spark emission of
		// 400/30 ≈ 13.3; the cap of 100 is reached at 3000.
		float strength = collision.relativeVelocity.sqrMagnitude;
		if (collision.gameObject.layer == roadlayer) {
			Vector3 vel = rigidbody.velocity;
			// Removes only upward velocity and all spin and zeroes roll, so sliding along the
			// border cannot lift or tip the car.
			if (vel.y > 0)
				vel.y = 0;
			rigidbody.velocity = vel;
			rigidbody.angularVelocity = Vector3.zero;
			transform.localRotation = Quaternion.Euler(transform.localRotation.eulerAngles.x,transform.localRotation.eulerAngles.y,0);
			
			// Starts the sparks and audio here too, in case contact persists while isInScratch is
			// false.
			if(!isInScratch)
			{
				isInScratch = true;
				carvisual.sparksStayEffect.gameObject.SetActive(true);
				carvisual.sparksStayEffect.Play();
				
				ScratchBodyAudio.Play();
				
			}
			
			foreach (ContactPoint point in collision.contacts) {
				// Only contacts on the body collider move the sparks; with several such contacts,
				// the last one wins.
				if(point.thisCollider == bodyCollider)
				{
					carvisual.sparksStayEffect.transform.position = point.point;
					float emision = Mathf.Min(strength/30f,100f);
					carvisual.sparksStayEffect.emissionRate = emision;
				}
				
			}
			
		}
	}

	void OnCollisionEnter(Collision collision)
	{
		if (collision.gameObject.layer == moblayer) 
		{
			manager.breakNearMissCombo();
			
			// Base damage is the squared angular speed, with a minimum of 5 applied below.
			float strength = rigidbody.angularVelocity.sqrMagnitude;
			float headingDot = Vector3.Dot(collision.transform.forward,transform.forward);
			float velocityDot = Vector3.Dot(lastRigidBodyVelocity.normalized,rigidbody.velocity.normalized);
			float normalDot = Vector3.Dot(transform.forward,collision.contacts[0].normal);
			
			// When both cars face nearly the same way and the contact normal opposes this car's
			// forward, damage is boosted, e.g. angular sqrMagnitude 2 gives 25 + 2 × 5 = 35.
			if(headingDot > 0.8f && normalDot< -0.85f)
			{
				strength = 25 + strength * 5;
			}
			
			
			GamePlayManager.instance.DecHealth(Mathf.Max(strength,5));
			if(DataModel.RaceManager.CurrentRace.Health <= 60f)
			{
				GamePlayManager.instance.DisablePlayerLights();
			}
			
			if(DataModel.RaceManager.CurrentRace.Health <= 0)
			{
				isTotal = true;
				GamePlayManager.instance.GameOver();
			}
			
			if(rigidbody.velocity.sqrMagnitude>4)
			{
				MasterAudio.PlaySoundAndForget("Hit", 1f, Time.timeScale);
			}
			
			// A velocity direction turned by more than 120° ends the game even with health left;
			// the isTotal check avoids a second GameOver from the health test above.
			if(!isTotal && velocityDot < -0.5f)
			{
				isTotal = true;
				GamePlayManager.instance.GameOver();
				
			}
			
			// A fatal hit plays the crash effect; a non-fatal hit plays sparks and is reported to
			// analytics.
			if(isTotal)
			{
				if(carvisual != null && carvisual.crashEffect != null)
				{
					carvisual.crashEffect.transform.position = collision.contacts[0].point; 
					carvisual.crashEffect.Play();
				}
			}
			else
			{
				GameAnalyticsEvents.ReportCarCollide(1);
				if(carvisual != null && carvisual.sparksEffect != null)
				{
					carvisual.sparksEffect.transform.position = collision.contacts[0].point; 
					carvisual.sparksEffect.Play();
				}
			}
			
			// Cleared so each collision, and the health check in Update, starts from a false flag.
			isTotal = false;
		}
		else if(collision.gameObject.layer == roadlayer)
		{
			isInScratch = true;
			manager.breakNearMissCombo();
			carvisual.sparksStayEffect.gameObject.SetActive(true);
			carvisual.sparksStayEffect.Play();
			ScratchBodyAudio.Play();
			
		}
		else if(collision.gameObject.layer == this.propslayer)
		{
			MasterAudio.PlaySoundAndForget("road_conus_hit_01", 1f, Time.timeScale);
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.layer == crashlayer)
		{
			MasterAudio.PlaySoundAndForget("wood_road_blocker_crash_01", 1f, Time.timeScale);
		}
	}
	
	
	void OnCollisionExit(Collision collision)
	{
		if(collision.gameObject.layer == roadlayer)
		{
			isInScratch = false;
			carvisual.sparksStayEffect.Stop();
			ScratchBodyAudio.Stop();
		}
	}
}
