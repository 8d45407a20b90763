using ObreDor;
using UnityEngine;

/// <summary>
/// Offers the revive buttons after a crash and settles the race when the player gives up.
/// </summary>
public class ReviveManager : MonoBehaviour
{
	public static ReviveManager Instance { get; private set; }

	public reviveButtonTime[] reviveButtons;

	void Awake()
	{
		Instance = this;
	}

	public void ShowRevive()
	{
		if (DataModel.RaceManager.CurrentRace.CanRevive(ReviveReason.Video) == ReviveStatus.AllUsed)
		{
			HideAndShowFinishWindow();
			return;
		}
		foreach (reviveButtonTime button in reviveButtons)
		{
			button.gameObject.SetActive(true);
		}
	}

	public void HideRevive()
	{
		foreach (reviveButtonTime button in reviveButtons)
		{
			button.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Settles the race once: its gold and best result go through AbortRace, then the finish window shows.
	/// </summary>
	public void HideAndShowFinishWindow()
	{
		HideRevive();
		Race race = DataModel.RaceManager.CurrentRace;
		if (race == null || race.Status == RaceState.Finished)
		{
			return;
		}
		DataModel.RaceManager.AbortRace();
		Windows.Show(WindowType.FinishGameWindow);
	}
}
