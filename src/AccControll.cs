/*
 * Turns device tilt into a steering value each frame and sends it to the player car through
 * PlayerControl. While nitro sets inertia, tilt is added up over frames instead of being read
 * directly. Either way the value is eased from the previous frame's value.
 */
using UnityEngine;

public class AccControll : MonoBehaviour
{
	private float iPx;
	private float lastiPx;
	
	public float inertia;
	
	public float speed = 0.5f;
	public float multiplier = 1.0f;

	public float moveThreshold = 0.1f;
	public float smoothFactor = 3.0f;
	
	private float _multiplier = 1f;

	// Use this for initialization
	void Start ()
	{
		if (Constants.Default.controllType != Constants.ControllType.ACCELEROMETR)
		{	// wrong currently selected device mode
			enabled = false;
		}

		float sensitivity = PlayerPrefs.GetFloat("control_sensitivity", 0.5f);
		sensitivity = GameSystem.mapRange(0.0f, 1.0f, 0.0f, 2.0f, sensitivity);
		// The scaled sensitivity is folded into _multiplier only here, so a changed preference
		// takes effect on the next Start.
		_multiplier = multiplier * sensitivity;
	}

	public void Nitro(bool use)
	{
		if (use)
		{
			inertia = 0.08f;
		}
		else
		{
			inertia = 0;
		}
	}

	// Update is called once per frame
	void Update ()
	{
		if (inertia > 0)
		{
			// With inertia 0.08, each frame adds 0.0064 times the tilt, so steering builds up
			// slowly.
			iPx += inertia * inertia * Input.acceleration.x;
		}
		else
		{
			iPx = Input.acceleration.x;
		}

		if (Mathf.Abs(iPx) > moveThreshold)
		{
			iPx = Mathf.Lerp(lastiPx, iPx, smoothFactor * Time.deltaTime);
		}
		else
		{
			// Readings inside moveThreshold are eased toward zero, giving a dead zone.
			iPx = Mathf.Lerp(lastiPx, 0, smoothFactor * Time.deltaTime);
		}
		
		if (PlayerControl.instance != null)
		{
			PlayerControl.SendInputSteer(iPx * _multiplier);
		}

		lastiPx = iPx;
	}

}
