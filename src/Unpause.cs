/*
 * PauseGame pauses or resumes the race, then shows the pause window or hides the topmost window. A
 * click resumes the game.
 */
using ObreDor;
using UnityEngine;

public class Unpause : MonoBehaviour
{
	public static void PauseGame(bool pause, bool updateValue = true)
	{
		// Passing false for updateValue skips the pause manager, so only the race and the windows
		// change.
		if (updateValue)
		{
			PauseManager.setPause(pause, false);
		}
		DataModel.RaceManager.PauseRace(pause);
		if (pause)
		{
			Windows.Show(WindowType.PauseGameWindow);
		}
		else
		{
			Window lastWindow = Windows.GetLastWindow();
			if (lastWindow != null)
			{
				lastWindow.Hide();
			}
		}
	}

	public void OnClick()
	{
		Unpause.PauseGame(false, true);
	}
}
