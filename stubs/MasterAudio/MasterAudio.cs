// Stand-in for MasterAudio: keeps the volume levels and records the sounds asked for; no audio.
using System.Collections.Generic;
using UnityEngine;

public static class MasterAudio
{
	public static float PlaylistMasterVolume = 1f;
	public static float MasterVolumeLevel = 1f;

	/// <summary>The sound type names PlaySoundAndForget was asked for, in order.</summary>
	public static readonly List<string> playedSounds = new List<string>();

	static MasterAudio()
	{
		Engine.Resetting += playedSounds.Clear;
	}

	public static bool PlaySoundAndForget(string sType, float volumePercentage = 1f, float? pitch = null)
	{
		playedSounds.Add(sType);
		return true;
	}
}
