/*
 * Checks a new player's first menu: prefs and system language set before the scene loads are
 * expected to set the control type, music volume and language, the labels show starting gold,
 * name, level and car count, and a later gold change is expected to reach the label.
 */
using UnityEngine;
using Xunit;

public class GameStartTests : GameTest
{
	[Fact]
	public void NewPlayerStartsInTheMenuWithGoldAndTheFirstCar()
	{
		Application.systemLanguage = SystemLanguage.Ukrainian;
		PlayerPrefs.SetInt("control", (int)Constants.ControllType.KEYS);
		PlayerPrefs.SetFloat("music_volume", 0.25f);
		Load(Constants.Scenes.MENU);

		Assert.Equal("500", Text("Menu/Gold"));
		Assert.Equal("Player", Text("Menu/Player/Name"));
		Assert.Equal("1", Text("Menu/Player/Level"));
		Assert.Equal("1", Text("Menu/Player/Cars"));
		Assert.Equal("version 1.5.00", Text("Menu/Version"));
		Assert.Equal("Russian", Localization.language);
		Assert.Equal(Localization.Get("Tip0"), Text("Menu/Tip"));
		Assert.Equal(1, PlayerPrefs.GetInt("LastTipNum"));
		Assert.Equal("CarAscari", DataModel.Inventory.CurrentCar.id);
		Assert.Equal(Constants.ControllType.KEYS, Constants.Default.controllType);
		Assert.Equal(0.25f, MasterAudio.PlaylistMasterVolume);
		Assert.Equal(1000, Shader.globalMaximumLOD);

		DataModel.PlayerInfo.Gold += 100;
		Assert.Equal("600", Text("Menu/Gold"));
	}
}
