/*
 * On-screen brake pedal: finger down sends full brakes to the player, and finger up releases them.
 * Handlers are attached in OnEnable and removed in OnDisable, so a disabled pedal gets no events.
 */
using UnityEngine;

public class pedalPress : MonoBehaviour 
{
	public enum PedalType {THROTTLE, BRAKE, LEFT, RIGHT};
	
	public PedalType pedalType;
	public TBFingerDown tb_down;
	public TBFingerUp tb_up;
	
	private bool isPressed = false;

	public void OnEnable()
	{
		if (tb_down != null)
		{
			tb_down.OnFingerDown += OnFingerDown;
		}
		if (tb_up != null)
		{
			tb_up.OnFingerUp += OnFingerUp;
		}
	}
	
	public void OnDisable()
	{
		if (tb_down != null)
		{
			tb_down.OnFingerDown -= OnFingerDown;
		}
		if (tb_up != null)
		{
			tb_up.OnFingerUp -= OnFingerUp;
		}
	}
	
	private void OnFingerDown(TBFingerDown down)
	{
		isPressed = true;

		PlayerControl.SendInputBrakes(PlayerControl.instance.control.brakeMax);
	}
	
	private void OnFingerUp(TBFingerUp up)
	{
		isPressed = false;

		PlayerControl.SendInputBrakes(0.0f);
	}

}
