/*
 * Orbits a camera around a target from single-touch drags. Yaw and pitch are kept in x and y and
 * smoothed with SmoothDamp in each LateUpdate. A touch-down rereads the angles from the transform.
 * While dragging, the angles may pass the soft limits up to a wider hard clamp, and after release
 * HOTween eases them back over 0.7 seconds. Horizontal drag also spins podiumCircle with a
 * decaying speed, and a sudden change in that speed briefly drops one side's wheel colliders on
 * the garage car.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;


public class cameraOrbitGarage : MonoBehaviour {

    public Transform target;
    public float distance = 10.0f;

	public float xSpeed = 1.0f;
	public float ySpeed = 1.0f;

	/// <summary>
	/// The limits are offsets from the start angles. A drag clamps pitch to initY - yMinLimit/2 ..
	/// initY + 2*yMaxLimit and yaw to initX ± twice its limits. After release, values outside initX
	/// or initY ± the limits are eased back to the limit.
	/// </summary>
	public float yMinLimit = 10.0f;
    public float yMaxLimit = 10.0f;
    public float xMinLimit = 10.0f;
    public float xMaxLimit = 10.0f;

	public float x = 0;	
	public float y = 0;

	public Rect  touchZoneClamp;

	public float smoothTime = 0.3f;
	protected float xSmooth;
    protected float ySmooth;
	protected float xVelocity = 0f; // reference velocity                                         
	protected float yVelocity = 0f;
    protected Vector3 posSmooth = Vector3.zero;
    protected Vector3 posVelocity = Vector3.zero;
    protected bool started = false;
    protected float rotateVelocity;

    /// <summary>
    /// The start angles are captured once in Start, and every limit is measured from them.
    /// </summary>
    protected float initX, initY;

    protected Tweener xTweener;
    protected Tweener yTweener;

    public GameObject podiumCircle;

	// Use this for initialization
    void Start() 
    {
	    var angles = transform.eulerAngles;
	    x = angles.y;
	    y = angles.x;
        initX = x;
        initY = y;
        initCLick();
    }

    /// <summary>
    /// Returns true when the NGUI filter rejects the touch or the touch lies in the touchZoneClamp
    /// margins. x and y are the left and bottom margins; width and height are the right and top
    /// margins.
    /// </summary>
    protected bool IsWrongZone(Vector2 position)
    {
        return !GameSingleton.NGUIGlobalFilter(position)
            || position.x < touchZoneClamp.x 
            || position.x > Screen.width - touchZoneClamp.width
            || position.y < touchZoneClamp.y 
            || position.y > Screen.height - touchZoneClamp.height;
    }

    protected float lastVelocity;

    // Update is called once per frame
    public virtual void LateUpdate() 
    {
        if (target)
        {
            // Kills any running ease-back tweens so they do not fight the new drag, then rereads
            // the angles from the transform.
            if (TouchInput.isTouchDown())
            {
                if (xTweener != null) clearXTweener();
                if (yTweener != null) clearYTweener();
                initCLick();
            }

            if (!started)
                return;

            // Only exactly one touch drives the orbit. Zero touches or several touches fall
            // through to the ease-back branch.
            if (TouchInput.touchCount > 0 && TouchInput.touchCount < 2)
            {
                if (!IsWrongZone(TouchInput.touches[0].position))
                {
                    Vector2 delta = TouchInput.touches[0].deltaPosition;

                    // Example with xSpeed 1: a 50-pixel horizontal drag adds 1 degree of yaw.
                    x += delta.x * xSpeed * 0.02f;
                    y -= delta.y * ySpeed * 0.02f;
                    // rotateVelocity adds up the drag and is later applied as degrees per frame to
                    // the podium.
                    rotateVelocity += delta.x * Time.deltaTime;

                    y = Mathf.Clamp(y, initY - yMinLimit / 2, initY + yMaxLimit * 2);
                    x = Mathf.Clamp(x, initX - xMinLimit * 2, initX + xMaxLimit * 2);
                }
            }
            else
            {
                if (xTweener == null)
                {
                    if (x < initX - xMinLimit)
                    {
                        // A tween starts only when no x tween is running. OnComplete clears the
                        // field, so a later overshoot can start a new tween.
                        xTweener = HOTween.To(this, 0.7f, new TweenParms().Prop("x", initX - xMinLimit).OnComplete(clearXTweener));
                    }
                    else if (x > initX + xMaxLimit)
                    {
                        xTweener = HOTween.To(this, 0.7f,  new TweenParms().Prop("x", initX + xMaxLimit).OnComplete(clearXTweener));
                    }
                }

                if (yTweener == null)
                {
                    if (y < initY - yMinLimit)
                    {
                        yTweener = HOTween.To(this, 0.7f, new TweenParms().Prop("y", initY - yMinLimit).OnComplete(clearYTweener));
                    }
                    else if (y > initY + yMaxLimit)
                    {
                        yTweener = HOTween.To(this, 0.7f, new TweenParms().Prop("y", initY + yMaxLimit).OnComplete(clearYTweener));
                    }
                }
            }

            // v is this frame's change in spin speed. A change above 1.5 while no jump is running
            // starts a jump on the side matching its sign.
            float v = rotateVelocity - lastVelocity;
            if(!jumped && Mathf.Abs(v) > 1.5f)
            {
                if (v > 0)
                {
                    StartCoroutine(JumpRight(v));
                }
                else
                {
                    StartCoroutine(JumpLeft(v));
                }
            }   

            podiumCircle.transform.Rotate(0, -rotateVelocity, 0);

            // The spin decays by 3% each frame, for example 10, then 9.7, then 9.409.
            rotateVelocity *= 0.97f;

			xSmooth = Mathf.SmoothDamp(xSmooth, x, ref xVelocity, smoothTime);

            ySmooth = Mathf.SmoothDamp(ySmooth, y, ref yVelocity, smoothTime);
            
            var rotation = Quaternion.Euler(ySmooth, xSmooth, 0);
            
            posSmooth = target.position;

            transform.rotation = rotation;
            // Places the camera distance units behind the target along the smoothed rotation.
            transform.position = (rotation * new Vector3(0.0f, 0.0f, -distance)) + posSmooth;
            
            lastVelocity = rotateVelocity;
        }
    }

    protected bool jumped = false;

    [ContextMenu("jump")]
    public void Jump()
    {
        StartCoroutine(JumpRight(0f));
    }

    /// <summary>
    /// Lowers the left wheel collider centers by jumpStrength for 0.1 seconds, then restores them.
    /// While the jump runs, jumped blocks new jumps.
    /// </summary>
    protected IEnumerator JumpLeft(float strength)
    {
        CarControl car = GarageCarController.Instance.CarResources.GetComponent<CarControl>();
        
        car.leftWheels[0].center = Vector3.down * car.jumpStrength;
        car.leftWheels[1].center = Vector3.down * car.jumpStrength;
        
        jumped = true;
        yield return new WaitForSeconds(0.1f);
        
        car.leftWheels[0].center = Vector3.zero;
        car.leftWheels[1].center = Vector3.zero;
        jumped = false;
        
        yield return true;
    }

    /// <summary>
    /// Does the same as JumpLeft for the right wheels.
    /// </summary>
    protected IEnumerator JumpRight(float strength)
    {
        CarControl car = GarageCarController.Instance.CarResources.GetComponent<CarControl>();

        car.rightWheels[0].center = Vector3.down * car.jumpStrength;
        car.rightWheels[1].center = Vector3.down * car.jumpStrength;
        
        jumped = true;
        yield return new WaitForSeconds(0.1f);

        car.rightWheels[0].center = Vector3.zero;
        car.rightWheels[1].center = Vector3.zero;
        jumped = false;
        
        yield return true;
    }


    public void clearXTweener()
    {
        if (xTweener != null)
            xTweener.Kill();
        xTweener = null;
    }

    public void clearYTweener()
    {
        if (yTweener != null)
            yTweener.Kill();        
        yTweener = null;
    }

    /// <summary>
    /// Also sets the smoothed angles to the new values so the camera does not snap. It recomputes
    /// distance from the current positions and sets started, which LateUpdate waits for.
    /// </summary>
    protected virtual void initCLick()
    {
        var angles = transform.eulerAngles;
        // The angles are taken on the side of the starting pose, so -10 stays -10 and not 350.
        x = initX + Mathf.DeltaAngle(initX, angles.y);
        y = initY + Mathf.DeltaAngle(initY, angles.x);
        xSmooth = x;
        ySmooth = y;
        distance = (transform.position - target.position).magnitude;
        started = true;
    }
    
    /// <summary>
    /// Wraps by 360 only once, and only beyond ±360, before clamping. For example, -370 becomes
    /// -10.
    /// </summary>
    protected static float ClampAngle(float angle, float min, float max) 
    {
	    if (angle < -360f)
            angle += 360f;
        if (angle > 360f)
            angle -= 360f;
        return Mathf.Clamp (angle, min, max);
    }
}
