/*
 * Walks the garage with click commands on the menu scene. Each shop section previews the centred
 * item on the garage car, Buy either pays and installs or opens a window saying why not, and Back
 * leaves a preview before it leaves the garage.
 */
using ObreDor;
using UnityEngine;
using Xunit;

public class GarageJobTests : GameTest
{
	/// <summary>
	/// Read on every use, so it follows whichever car the garage currently holds.
	/// </summary>
	static CarResources Car { get { return GarageCarController.Instance.CarResources; } }

	[Fact]
	public void GaragePreviewsTheCentredItemOnTheCar()
	{
		Load(Constants.Scenes.MENU);
		Do("click Garage");
		Assert.Equal(0.5f, Find<UISlider>("Stats/Health").value);
		Do("click Colors");
		Do("click Scroll.MoveNext true");
		Do("wait 1");
		Assert.Equal("300", Text("BuyPanel/Price"));
		Assert.True(Car.bodyMaterial.GetColor("_Color") == new Color(0.8f, 0.1f, 0.1f));
		Do("click Back");
		Do("click Disks");
		Assert.Equal("RacingWheel(Clone)", Car.carVisuals.MeshFL.name);
		Do("click Back");
		Do("click Vynils");
		Assert.Equal("Flames", Car.bodyMaterial.GetTexture("_VinylTex").name);
		Do("click Back");
		Do("click Garage/Cars");
		Do("click Scroll.MoveNext true");
		Assert.Equal("CarVento", GarageCarController.Instance.currentCar.Id);
		// In the car list the Colors button is expected to be absent, and Player.Find is expected
		// to throw ArgumentException for it.
		Assert.Throws<System.ArgumentException>(() => Player.Find("Colors"));
		Do("click Back");
		// Back leaves the previewed CarVento unbought and returns the garage to the owned
		// CarAscari.
		Assert.Equal("CarAscari", GarageCarController.Instance.currentCar.Id);
	}

	[Fact]
	public void BuyButtonBuysAndInstallsOrSaysWhyNot()
	{
		Load(Constants.Scenes.MENU);
		Do("click Garage");
		Do("click Disks");
		Do("click Buy");
		Assert.Equal(WindowType.VideoDealWindow, Windows.GetLastWindow().GetWindowType());
		Do("click Back");
		Assert.Null(Windows.GetLastWindow());
		Do("click Back");
		Do("click Colors");
		Do("click Scroll.MoveNext true");
		Do("click Buy");
		// The same centred colour showed a price of 300 in the preview test, so 500 starting gold
		// minus 300 leaves 200.
		Assert.Equal(200, DataModel.PlayerInfo.Gold);
		Assert.Contains("ColorRed", DataModel.Inventory.CurrentCar.boughtItemsId);
		Assert.Equal("ColorRed", DataModel.Inventory.CurrentCar.GetIdInSlot(BuyableItemType.Color));
		DataModel.PlayerInfo.Gold = 5000;
		Do("click Back");
		Do("click Upgrades");
		Do("click Buy");
		Assert.Equal(2f, DataModel.PlayerInfo.raceCombos.fuelBonus);
		Do("click Scroll.MoveNext true");
		Do("click Buy");
		Assert.Equal(WindowType.OkWindow, Windows.GetLastWindow().GetWindowType());
		Do("click Ok");
		Do("click Back");
		Do("click Garage/Cars");
		Do("click Scroll.MoveNext true");
		Do("click Buy");
		Assert.Equal(0, DataModel.PlayerInfo.Gold);
		Assert.Equal("CarVento", DataModel.Inventory.CurrentCar.id);
	}

	[Fact]
	public void BackClosesThePreviewThenTheGarage()
	{
		// The loaded ColorRed material is changed before the scene loads, and its values differ
		// from the car's own, so the asserts can tell copied values from defaults.
		var red = Resources.Load<ColorBuyableItemView>("Garage/Color/ColorRed").ColorBuyableItem.mat;
		red.SetColor("_Color", new Color(0.1f, 0.2f, 0.8f));
		red.SetFloat("_SpecPower", 2f);
		Load(Constants.Scenes.MENU);
		Do("click Garage");
		Car.bodyMaterial.SetFloat("_SpecPower", 1f);
		Do("click Colors");
		Do("click Scroll.MoveNext true");
		Do("wait 1");
		Assert.Equal(2f, Car.bodyMaterial.GetFloat("_SpecPower"));
		Do("click Back");
		Do("wait 1");
		Assert.True(Car.bodyMaterial.GetColor("_Color") == new Color(0.1f, 0.2f, 0.8f));
		Do("key Escape");
		Assert.Equal(Constants.Scenes.MENU, Application.loadedLevelName);
	}
}
