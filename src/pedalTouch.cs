/*
 * On-screen steering buttons that forward to KeysControll. Finger down turns left or right
 * according to pedalType, and finger up releases. Each call is skipped when no KeysControll
 * instance exists.
 */
using UnityEngine;

public class pedalTouch : MonoBehaviour 
{
	public pedalPress.PedalType pedalType;
	public TBFingerDown tb_down;
	public TBFingerUp tb_up;
	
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
		if (KeysControll.instance == null) return;

		if (pedalType == pedalPress.PedalType.LEFT)
		{
			KeysControll.instance.TurnLeft();
		}
		if (pedalType == pedalPress.PedalType.RIGHT)
		{
			KeysControll.instance.TurnRight();
		}
	}
	
	private void OnFingerUp(TBFingerUp up)
	{
		if (KeysControll.instance == null) return;

		// Lifting a finger releases steering whatever the pedal type, so THROTTLE and BRAKE
		// buttons only release.
		KeysControll.instance.Release();
	}

}
