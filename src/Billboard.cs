/*
 * Each late update turns the object toward the camera: copying the camera's rotation, or turning
 * only about the vertical axis when lookAt is set.
 */
using UnityEngine;

public class Billboard : MonoBehaviourExt
{
	public bool lookAt;

	public Transform cam;

	void Start ()
	{
		if (cam == null) cam = Camera.main.transform;
	}

	void LateUpdate()
	{
		if (cam != null)
		{
			if (lookAt)
			{
				var previousAngles = transform.eulerAngles;

				transform.LookAt(cam);
				// LookAt changes only the yaw here, because the old pitch and roll are put back,
				// so the object stays upright.
				transform.eulerAngles = new Vector3(previousAngles.x, transform.eulerAngles.y, previousAngles.z);
			}
			else transform.rotation = cam.rotation;
		}
	}
}
