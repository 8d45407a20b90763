/*
 * On click, hides the assigned window if one is set, and otherwise does nothing.
 */
using UnityEngine;

public class ButtonRestoreProgress : MonoBehaviour
{
	public Window window;

	public void OnClick()
	{
		if (this.window != null)
		{
			this.window.Hide();
		}
	}
}
