/*
 * Arrow-key steering. Key presses start HOTween tweens that move newTranslation toward plus or
 * minus strength, and a release tweens it back to zero. Update sends the current value to
 * PlayerControl each frame and treats Space as the brake. The static instance lets on-screen
 * pedals drive the same tweens, and Init enables the component only in KEYS control mode.
 */
using UnityEngine;
using Holoville.HOTween;

public class KeysControll : MonoBehaviour
{
	public static	KeysControll	instance;
    
    public float	newTranslation;
	
	private Tweener tweener;

    public float	timeToTween = 5.0f;
    public float	strength = 1.0f;

    void Start()
    {
		instance = this;
		
		Init();
    }
    
    public void Init()
	{
		if (Constants.Default.controllType != Constants.ControllType.KEYS)
		{	// wrong currently selected device mode
			enabled = false;
		}
		else
		{
			enabled = true;
		}

		float sensitivity = PlayerPrefs.GetFloat("control_sensitivity", 0.5f);
		sensitivity = GameSystem.mapRange(0.0f, 1.0f, 0.2f, 3.8f, sensitivity);
		// The mapped sensitivity sets how far a turn tween moves newTranslation.
		strength = sensitivity;
	}

    public void TurnRight()
    {
        // Killing the running tween first keeps two tweens from driving newTranslation at once.
        if (tweener != null)
        {
            tweener.Kill();
            tweener = null;
        }

        tweener = HOTween.To(this, timeToTween, new TweenParms().Prop("newTranslation", strength));
    }

    public void TurnLeft()
    {
        if (tweener != null)
        {
            tweener.Kill();
            tweener = null;
        }

        tweener = HOTween.To(this, timeToTween, new TweenParms().Prop("newTranslation", -strength));
    }

	public void Release()
	{
        if (tweener != null)
        {
            tweener.Kill();
            tweener = null;
        }
		
		// Returning to center takes twice timeToTween: 10 seconds at the default of 5.
		tweener = HOTween.To(this, timeToTween * 2.0f, new TweenParms().Prop("newTranslation", 0));
	}

    void Update()
	{
        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            TurnLeft();
        }

        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            TurnRight();
        }
		
		// Release only when the lifted key is not still paired with the other arrow held; when it
		// is, steering turns to the arrow still held.
		if (Input.GetKeyUp(KeyCode.LeftArrow) && !Input.GetKey(KeyCode.RightArrow)
			|| Input.GetKeyUp(KeyCode.RightArrow) && !Input.GetKey(KeyCode.LeftArrow))
		{
			Release();
		}
		else if (Input.GetKeyUp(KeyCode.LeftArrow))
		{
			TurnRight();
		}
		else if (Input.GetKeyUp(KeyCode.RightArrow))
		{
			TurnLeft();
		}

        if (PlayerControl.instance != null)
        {
            PlayerControl.SendInputSteer(newTranslation);
        }

        // Brakes are held at brakeMax on every frame Space is down and set to 0 when it is
        // released.
        if (Input.GetKey(KeyCode.Space) && PlayerControl.instance != null)
        {
            PlayerControl.SendInputBrakes(PlayerControl.instance.control.brakeMax);
        }

        if (Input.GetKeyUp(KeyCode.Space) && PlayerControl.instance != null)
        {
            PlayerControl.SendInputBrakes(0.0f);
        }
    }

}
