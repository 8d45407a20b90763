/*
 * Spins continuously by axis degrees per second, independent of frame rate.
 */
using UnityEngine;

public class RotateSimple : MonoBehaviour
{
	public Vector3 axis;

	private void Update()
	{
		base.transform.Rotate(this.axis * Time.deltaTime);
	}
}
