/*
 * When Escape is released, acts on the current race status. Paused or Starting forwards a
 * finger-down to the pause button, Killed calls HideAndShowFinishWindow, and every other status
 * ignores the key.
 */
using UnityEngine;

public class GameBackButton : MonoBehaviour
{
	[SerializeField]
	private PauseFingerDown backButton;

	private void Update()
	{
		if (!Input.GetKeyUp(KeyCode.Escape))
		{
			return;
		}
		RaceState status = DataModel.RaceManager.CurrentRace.Status;
		if (status == RaceState.Paused || status == RaceState.Starting)
		{
			this.backButton.OnFingerDown(null);
			return;
		}
		if (status == RaceState.Killed)
		{
			ReviveManager.Instance.HideAndShowFinishWindow();
		}
	}
}
