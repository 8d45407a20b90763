/*
 * Forwards a click to the shared rating controller's OpenURL.
 */
using UnityEngine;

public class ButtonRate : MonoBehaviour
{
	private void OnClick()
	{
		RateMeController.Instance.OpenURL();
	}
}
