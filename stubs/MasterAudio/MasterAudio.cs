// Stand-in for MasterAudio: keeps the volume levels; no audio is played.
public static class MasterAudio
{
	public static float PlaylistMasterVolume = 1f;
	public static float MasterVolumeLevel = 1f;

	public static bool PlaySoundAndForget(string sType, float volumePercentage = 1f, float? pitch = null)
	{
		return true;
	}
}
