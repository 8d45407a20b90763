using System.Linq;
using UnityEngine;

/// <summary>
/// A traffic car held by a joint to its target, which drives ahead at m_speed while the car is alive.
/// </summary>
public class MobCar : MonoBehaviour
{
	public Transform target;

	public float m_speed = 20f;

	public bool isAlive = true;

	public mobCarVisuals visuals;

	void FixedUpdate()
	{
		if (!isAlive || target == null)
		{
			return;
		}
		target.position += target.forward * m_speed * Time.deltaTime;
		transform.position = target.position;
		transform.rotation = target.rotation;
	}

	public void disableLight()
	{
		if (visuals == null)
		{
			return;
		}
		foreach (GameObject flare in visuals.frontFlares.Concat(visuals.backFlares).Concat(visuals.frontFlaresReflections).Concat(visuals.backFlaresReflections))
		{
			flare.SetActive(false);
		}
		visuals.lightBeam.SetActive(false);
	}
}
