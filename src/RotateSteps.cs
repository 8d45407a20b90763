/*
 * Turns in jumps of angle degrees around axis, one jump each time more than delay seconds have
 * built up. Any time beyond delay is dropped.
 */
using UnityEngine;

public class RotateSteps : MonoBehaviour
{
	public float angle = 22.5f;

	public float delay = 0.2f;

	public Vector3 axis;

	private float timer;

	private void Update()
	{
		this.timer += Time.deltaTime;
		if (this.timer > this.delay)
		{
			this.timer = 0f;
			base.transform.Rotate(this.axis * this.angle);
		}
	}
}
