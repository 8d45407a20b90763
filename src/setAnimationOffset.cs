/*
 * Applies this object's animated local offset, scaled by amplitude, to the followed camera's last
 * position. This runs in LateUpdate, after the animation has moved this transform.
 */
using UnityEngine;

public class setAnimationOffset : MonoBehaviour {

	
	public static setAnimationOffset instance;
	public CamSmoothFollow subject;
	public float amplitude = 1f;
	public string animationName;
	public float speed = 1f;
	
	Vector3 initialPosition;
	private AnimationState animationState;
	
	void Start () 
	{		
		instance = this;
		initialPosition = this.transform.localPosition;
		animationState = animation[animationName];
		animationState.speed = speed;
	}
	
	void LateUpdate () 
	{		
		// For example, starting at zero and animated to (0, 0.2, 0) with amplitude 2 gives an
		// offset of (0, 0.4, 0).
		Vector3 delta = -(initialPosition - this.transform.localPosition) * amplitude;
		subject.transform.localPosition = subject.myLastPos + delta;
	}

	public void SetSpeed(float _speed)
	{
		animationState.speed = _speed;
	}
	
}
