// Stand-in for NGUI's NGUITools: the UI sound volume; PlaySound plays nothing here.
using UnityEngine;

public static class NGUITools
{
	public static float soundVolume = 1f;

	public static void PlaySound(AudioClip clip, float volume) { }
}
