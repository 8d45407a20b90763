/*
 * When Escape is released, closes the topmost window at once, or opens the exit window if none is
 * open.
 */
using ObreDor;
using UnityEngine;

public class MainMenuBackButton : MonoBehaviour
{
	private void Update()
	{
		if (!Input.GetKeyUp(KeyCode.Escape))
		{
			return;
		}
		Window lastWindow = Windows.GetLastWindow();
		if (lastWindow == null)
		{
			Windows.Show(WindowType.ExitWindow);
		}
		else
		{
			lastWindow.Hide(0f);
		}
	}
}
