/*
 * Checks shop and key rules: buying items into the inventory, gold prices and the windows they
 * open, car stats and cloning, asset lookup by id prefix, window stacking, RSA public key parsing
 * and receipt checks. Items come from AssetsLoader through Item. Purchases change the shared
 * DataModel state, so the order of calls within each test matters.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using ObreDor;
using PublicKeyConvert;
using UnityEngine;
using Xunit;

public class ShopRuleTests : GameTest
{
	/// <summary>
	/// Loads the asset with this id and returns its BuyableItem.
	/// </summary>
	static BuyableItem Item(string id) { return AssetsLoader.Load(id).BuyableItem; }

	[Fact]
	public void PurchaseChargesOnceForAnAllowedAffordableItemOfTheCurrentCar()
	{
		Inventory inventory = DataModel.Inventory;
		BuyableItem red = Item("ColorRed"), disk = Item("DiskRacing");
		// Results are checked in order: level gate, success, duplicate and lack of gold. Last
		// comes a price that cannot be paid in gold, which refuses without taking any of the 1000
		// gold.
		Assert.Equal(PurchaseResult.LowLevel, inventory.Purchase(Item("UpgradeMoney")));
		Assert.Equal(PurchaseResult.Success, inventory.Purchase(red));
		Assert.Equal(PurchaseResult.AlreadyInInventory, inventory.Purchase(red));
		Assert.Equal(PurchaseResult.NotEnoughGold, inventory.Purchase(disk));
		disk.price.canBuyForGold = false;
		DataModel.PlayerInfo.Gold = 1000;
		Assert.Equal(PurchaseResult.WrongType, inventory.Purchase(disk));
		Assert.Equal(1000, DataModel.PlayerInfo.Gold);
		CarBuyableItem ascari = inventory.CurrentCar;
		// The bought list also names ColorBlue, which the car owned before this test's purchases.
		Assert.Equal(new[] { "ColorBlue", "ColorRed" }, ascari.boughtItemsId);
		inventory.ResetInventory("CarVento");
		inventory.AddCar(ascari);
		// After resetting to another car and adding the first one back, ColorBlue does not count
		// as in the inventory.
		Assert.False(inventory.IsInInventory(Item("ColorBlue")));
	}

	[Fact]
	public void PriceTakesGoldOnlyWhenItCanAndSaysWhyNot()
	{
		Load(Constants.Scenes.MENU);
		var price = new Price { canBuyForGold = true, gold = 400 };
		Assert.True(price.CanBuy());
		// 400 gold is taken, leaving 100, and a successful buy opens no window.
		Assert.Equal(PurchaseResult.Success, price.BuyWithWindow());
		Assert.Equal(100, DataModel.PlayerInfo.Gold);
		Assert.Null(Windows.GetLastWindow());
		Assert.False(price.CanBuy());
		// With too little gold a NotEnoughMoney window opens. When gold is not allowed an OkWindow
		// opens instead, and gold stays at 100 in both cases.
		Assert.Equal(PurchaseResult.NotEnoughGold, price.BuyWithWindow());
		Assert.Equal(WindowType.NotEnoughMoney, Windows.GetLastWindow().GetWindowType());
		price.canBuyForGold = false;
		Assert.Equal(PurchaseResult.WrongType, price.BuyWithWindow());
		Assert.Equal(WindowType.OkWindow, Windows.GetLastWindow().GetWindowType());
		Assert.Equal(100, DataModel.PlayerInfo.Gold);
		// A gold price with no amount set is not buyable.
		Assert.False(new Price { canBuyForGold = true }.CanBuy());
	}

	[Fact]
	public void CarStatsFollowTheFittedPartsAfterAReset()
	{
		var car = new CarBuyableItem { id = "CarAscari", boughtItemsId = new List<string>(), buyableItemIds = new List<string>() };
		Assert.Equal(10, car.Slots.Count);
		Assert.Equal(100f, car.Health);
		// Setting slots leaves the stats unchanged until ResetStats recomputes them from the
		// fitted parts: health goes from 100 to 120, with fuel 125 and bonus 1.1.
		car.Slots[(int)BuyableItemType.Vynil] = "VynilFlames";
		car.Slots[(int)BuyableItemType.Disk] = "DiskRacing";
		Assert.Equal(100f, car.Health);
		car.ResetStats();
		Assert.Equal(120f, car.Health, 3);
		Assert.Equal(125f, car.Fuel, 3);
		Assert.Equal(1.1f, car.CarBonus, 3);
		// The clone gets its own bought list, so adding to the clone leaves the original empty.
		var clone = (CarBuyableItem)car.Clone();
		clone.Slots[(int)BuyableItemType.Disk] = "DiskSport";
		clone.boughtItemsId.Add("DiskSport");
		Assert.Empty(car.boughtItemsId);
		Assert.True(car.CarContains(Item("DiskRacing")));
		Assert.False(car.CarContains(Item("DiskSport")));
		// For items, CarContains checks the fitted parts. It accepts the clone of this car despite
		// its different disk and rejects another car.
		Assert.True(car.CarContains(clone));
		Assert.False(car.CarContains(AssetsLoader.LoadCar("CarVento").BuyableItem));
	}

	[Fact]
	public void AssetsLoaderFindsItemsByTheirIdPrefix()
	{
		// Paths are built from the Garage folder, the item type and the id. The directory comes
		// from the id's prefix, and an unknown prefix or missing asset gives null.
		Assert.Equal("Garage/Car/CarVento", AssetsLoader.GetFileName("CarVento", "Car"));
		Assert.Equal("Vynil", AssetsLoader.GetItemDirectory("VynilFlames"));
		Assert.Null(AssetsLoader.GetItemDirectory("Wheel"));
		Assert.Equal("DiskSport", AssetsLoader.Load("DiskSport").Id);
		Assert.Null(AssetsLoader.Load("ColorGreen"));
		Assert.Null(AssetsLoader.Load("Wheel"));
	}

	[Fact]
	public void WindowsStackOneDepthStepApartAndOnlyTheTopGetsInput()
	{
		Load(Constants.Scenes.MENU);
		Window first = Windows.Show(WindowType.OkWindow);
		first.uiCamera = first.gameObject.AddComponent<UICamera>();
		float depth = first.camera.depth;
		Window second = Windows.Show(WindowType.ExitWindow);
		// Each new window's camera sits half a depth unit above the one below, and the lower
		// window's UICamera is turned off.
		Assert.Equal(depth + 0.5f, second.camera.depth);
		Assert.False(first.uiCamera.enabled);
		Assert.Same(second, Windows.GetLastWindow());
		second.Hide();
		Assert.Same(first, Windows.GetLastWindow());
		// Input returns to the uncovered window only after about a second, and the next window is
		// placed relative to the current top.
		Do("wait 1.1");
		Assert.True(first.uiCamera.enabled);
		Assert.Equal(depth + 0.5f, Windows.Show(WindowType.OkWindow).camera.depth);
	}

	[Fact]
	public void KeyLoaderTakesOnlyAnRsaSubjectPublicKeyInfo()
	{
		using (RSA rsa = RSA.Create(2048))
		{
			byte[] key = rsa.ExportSubjectPublicKeyInfo();
			// Null, empty and non-Base64 input, a bare RSAPublicKey without the
			// SubjectPublicKeyInfo wrapper, and DER with one changed byte must all return null.
			Assert.Null(PEMKeyLoader.CryptoServiceProviderFromPublicKeyInfo((byte[])null));
			Assert.Null(PEMKeyLoader.CryptoServiceProviderFromPublicKeyInfo(""));
			Assert.Null(PEMKeyLoader.CryptoServiceProviderFromPublicKeyInfo("not base64!"));
			Assert.Null(PEMKeyLoader.CryptoServiceProviderFromPublicKeyInfo(rsa.ExportRSAPublicKey()));
			byte[] wrongOid = (byte[])key.Clone();
			wrongOid[10] = 0x01;
			Assert.Null(PEMKeyLoader.CryptoServiceProviderFromPublicKeyInfo(wrongOid));
			byte[] wrongHeader = (byte[])key.Clone();
			// The first byte of a DER SubjectPublicKeyInfo is the outer SEQUENCE tag, so a
			// different tag must be refused.
			wrongHeader[0] = 0x31;
			Assert.Null(PEMKeyLoader.CryptoServiceProviderFromPublicKeyInfo(wrongHeader));
			var loaded = PEMKeyLoader.CryptoServiceProviderFromPublicKeyInfo(Convert.ToBase64String(key));
			// A valid key round-trips, and the loaded provider has the same modulus.
			Assert.Equal(rsa.ExportParameters(false).Modulus, loaded.ExportParameters(false).Modulus);
		}
	}

	[Fact]
	public void ReceiptCheckRefusesAReceiptWithoutAStoreKey()
	{
		var config = new Configuration { bundleID = CurrentBundle.id };
		new GameObject("Config").AddComponent<Configurator>().configurations = new List<Configuration> { config };
		// The signature is only the receipt in Base64, not an RSA signature. It is refused with no
		// key, with itself set as the key, and when the signature is not Base64.
		string receipt = "{\"orderId\":\"1\"}", signature = Convert.ToBase64String(Encoding.ASCII.GetBytes(receipt));
		Assert.False(InAppChecker.IsValid(receipt, signature));
		config.unibillKey = signature;
		Assert.False(InAppChecker.IsValid(receipt, signature));
		Assert.False(InAppChecker.IsValid(receipt, "not base64!"));
	}
}
