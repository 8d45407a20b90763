using UnityEngine;

/// <summary>
/// Moves the view target round the car as the garage camera turns: 0..1 is one full turn.
/// </summary>
public class ViewTargetController : MonoBehaviour
{
	public static ViewTargetController instance;

	public Transform target;

	public float radius = 1f;

	void Awake()
	{
		instance = this;
	}

	public void SetPosition(float turn)
	{
		float angle = turn * 2f * Mathf.PI;
		target.localPosition = new Vector3(Mathf.Sin(angle), 0f, Mathf.Cos(angle)) * radius;
	}
}
