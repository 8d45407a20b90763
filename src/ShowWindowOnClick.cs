/*
 * Opens the window of the configured type when clicked.
 */
using ObreDor;
using UnityEngine;

public class ShowWindowOnClick : MonoBehaviour
{
	public WindowType windowType;

	private void OnClick()
	{
		ObreDor.Windows.Show(this.windowType);
	}
}
