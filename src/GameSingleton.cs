/*
 * Sets global app state. Awake restores the saved music and sound volumes, defaulting to full.
 * Start keeps the screen awake, caps the app at 60 frames per second, logs the app open and starts
 * cheat detection. Every scene load unpauses the game.
 */
using CodeStage.AntiCheat.Detectors;
using Parse;
using UnityEngine;

public class GameSingleton : MonoBehaviour {

	void OnLevelWasLoaded(int level)
	{
		PauseManager.setPause(false, true);
	}

	void Awake()
	{
		MasterAudio.PlaylistMasterVolume = PlayerPrefs.GetFloat(Constants.Prefs.MUSIC_VOLUME, 1f);
	    NGUITools.soundVolume = MasterAudio.MasterVolumeLevel = PlayerPrefs.GetFloat(Constants.Prefs.SOUND_VOLUME, 1f);

		CrossOfferManager.Init();
	}

	void Start ()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		Application.targetFrameRate = 60;

		ParseAnalytics.TrackAppOpenedAsync();
        
		ObscuredCheatingDetector.StartDetection(CheaterDetected);
	}
    
	private void CheaterDetected()
	{
		var info = DataModel.PlayerInfo;
		if (info == null) return;
		info.IsCheater = true;
	}

	public static bool NGUIGlobalFilter(Vector2 position)
	{
		// Returns true only when the point hits no NGUI element, so input over the UI is filtered
		// out.
		return !UICamera.Raycast(new Vector3(position.x, position.y, 0));
	}
}
