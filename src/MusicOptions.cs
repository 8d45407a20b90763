/*
 * Two sliders control music and sound volume in steps of 0.1, and OnEnable loads both from the
 * audio system's current levels. Each step applies the slider value to the audio system and saves
 * it in PlayerPrefs.
 */
using UnityEngine;

public class MusicOptions : MonoBehaviour
{
	public UISlider musicSlider;

	public UISlider soundSlider;

	private void OnEnable()
	{
		this.musicSlider.value = MasterAudio.PlaylistMasterVolume;
		this.soundSlider.value = MasterAudio.MasterVolumeLevel;
	}

	public void OnClickMinusMusic()
	{
		this.ChangeMusicVolume(-0.1f);
	}

	private void ChangeMusicVolume(float val)
	{
		// The value applied and saved is the one the slider reports after assignment, not the raw
		// sum.
		this.musicSlider.value = this.musicSlider.value + val;
		MasterAudio.PlaylistMasterVolume = this.musicSlider.value;
		PlayerPrefs.SetFloat(Constants.Prefs.MUSIC_VOLUME, this.musicSlider.value);
	}

	public void OnClickPlusMusic()
	{
		this.ChangeMusicVolume(0.1f);
	}

	public void OnClickMinusSound()
	{
		this.ChangeSoundVolume(-0.1f);
	}

	private void ChangeSoundVolume(float val)
	{
		this.soundSlider.value = this.soundSlider.value + val;
		MasterAudio.MasterVolumeLevel = this.soundSlider.value;
		// The sound level is also applied to NGUI's interface sounds.
		NGUITools.soundVolume = this.soundSlider.value;
		PlayerPrefs.SetFloat(Constants.Prefs.SOUND_VOLUME, this.soundSlider.value);
	}

	public void OnClickPlusSound()
	{
		this.ChangeSoundVolume(0.1f);
	}
}
