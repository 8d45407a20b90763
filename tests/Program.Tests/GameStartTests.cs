using UnityEngine;
using Xunit;

public class GameStartTests : GameTest
{
	[Fact]
	public void NewPlayerStartsInTheMenuWithGoldAndTheFirstCar()
	{
		Load(Constants.Scenes.MENU);

		Assert.Equal("500", Text("Menu/Gold"));
		Assert.Equal("Player", Text("Menu/Player/Name"));
		Assert.Equal("1", Text("Menu/Player/Cars"));
		Assert.Equal("version 1.5.00", Text("Menu/Version"));
		Assert.False(string.IsNullOrEmpty(Text("Menu/Tip")));
		Assert.Equal("CarAscari", DataModel.Inventory.CurrentCar.id);
		Assert.Equal("English", Localization.language);
	}
}
