using UnityEngine;

/// <summary>
/// Pauses the game by stopping its time.
/// </summary>
public static class PauseManager
{
	private static bool paused;

	/// <summary>
	/// force applies the time scale even when the pause flag already holds that value.
	/// </summary>
	public static void setPause(bool pause, bool force)
	{
		if (paused == pause && !force)
		{
			return;
		}
		paused = pause;
		Time.timeScale = pause ? 0f : 1f;
	}

	public static bool togglePause()
	{
		setPause(!paused, false);
		return paused;
	}
}
