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
				var rY = transform.eulerAngles;

				transform.LookAt(cam);
				// Only yaw follows the camera. The previous pitch and roll are restored, so the
				// sprite stays upright.
				transform.eulerAngles = new Vector3(rY.x, transform.eulerAngles.y, rY.z);
			}
			else transform.rotation = cam.rotation;
		}
	}
}
