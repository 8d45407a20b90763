/*
 * On start, sets this object active or inactive, but only when running on the chosen platform.
 */
using UnityEngine;

public class PlatformEnabler : MonoBehaviour
{
	public RuntimePlatform platform;

	public bool on;

	private void Start()
	{
		if (UnityExtensions.platform == this.platform)
		{
			base.gameObject.SetActive(this.on);
		}
	}
}
