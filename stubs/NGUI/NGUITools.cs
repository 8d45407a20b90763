// Stand-in for NGUI's NGUITools: the UI sound volume and PlaySound, which only records the last clip.
using UnityEngine;

public static class NGUITools
{
	public static float soundVolume = 1f;

	/// <summary>The last clip PlaySound was given (no audio is played).</summary>
	public static AudioClip lastPlayedClip;

	public static void PlaySound(AudioClip clip, float volume)
	{
		if (clip != null && soundVolume * volume > 0.01f) lastPlayedClip = clip;
	}
}
