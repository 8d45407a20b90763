/*
 * Holds the player's owned cars, owned upgrade ids and the current car, and persists them through
 * SaveableMonobehaviour under the inventory key. Cars are matched by id in boughtCars. Per-car
 * purchases live in each car's boughtItemsId, and installed items live in its Slots. Purchase
 * checks ownership, charges through TryToPurchase, then records the item. Assigning CurrentCar
 * raises CarChangedEvent.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

public class Inventory : SaveableMonobehaviour {
	public event Action<CarBuyableItem> CarChangedEvent;

  /// <summary>
  /// Replaces boughtCars with a single clone of the prefab's car item and makes it current.
  /// Upgrades are left untouched and MarkAsChanged is not called.
  /// </summary>
  public void ResetInventory(string carId = "CarAscari") {
    Debug.Log(carId);
    var carViewPrefab = AssetsLoader.LoadCar(carId);
    
    CurrentCar = carViewPrefab.CarBuyableItem.Clone() as CarBuyableItem;
    boughtCars = new List<CarBuyableItem> {
      CurrentCar
    };
  }

	[SerializeField]
	private CarBuyableItem currentCar;
	public CarBuyableItem CurrentCar 
	{ 
		get { return currentCar; }
		// Every assignment fires CarChangedEvent, even when the same car is assigned again.
		private set
		{
			currentCar = value;
			
			if (CarChangedEvent != null)
				CarChangedEvent(currentCar);
		}
	}
	

	public List<CarBuyableItem> boughtCars;
	public List<string> upgrades;

	public CarBuyableItem GetCar(string carID)
	{
		return boughtCars.FirstOrDefault(carItem => carItem.id == carID);
	}

	public bool IsGloballyInInventory(string id)
	{
		
		return IsCarInInventory(id) || IsItemInInventory(id);
	}




	/// <summary>
	/// True when any owned car has the id in its Slots, meaning installed somewhere rather than
	/// merely bought.
	/// </summary>
	public bool IsItemInInventory(string id)
	{
		return boughtCars.Any(car => car.Slots.Contains(id));
	}

	/// <summary>
	/// Skips ids that are already owned; unlike BuyCar and Purchase, it marks the inventory
	/// changed.
	/// </summary>
	public void AddCar(CarBuyableItem car)
	{
		if (IsCarInInventory(car.id))
		  return;
	  boughtCars.Add(car);
	  MarkAsChanged();

	}
	
	
	public void AddUpgrade(string id)
	{
		if (IsUpgradeInInventory(id))
		  return;
	  upgrades.Add(id);
	  MarkAsChanged();

	}
	
	
  
	public bool IsCarInInventory(string carID)
	{
		return boughtCars.Any(carItem => carItem.id == carID);
	}

	public bool IsUpgradeInInventory(string id)
	{
		return upgrades.Contains(id);
	}

	public bool IsInInventory(BuyableItem item)
	{
		if (item.itemType == BuyableItemType.Car)
		  return IsCarInInventory(item.id);
	  if (item.itemType == BuyableItemType.Upgrade)
		  return IsUpgradeInInventory(item.id);
	  // An item that is neither a car nor an upgrade counts as owned only if it was bought for the
	  // current car, so the same part bought on another car reads as not owned.
	  return CurrentCar.boughtItemsId.Contains(item.id);
	}
	
	/// <summary>
	/// Non-car items are checked against the current car's Slots only.
	/// </summary>
	public bool IsInstalled(BuyableItem item)
	{
	  if (item.itemType == BuyableItemType.Car)
	    return CurrentCar.id == item.id;
	  return CurrentCar.Slots.Contains(item.id);
	}


	public void BuyCar(CarBuyableItem car)
	{
	  if (!IsInInventory(car))
		  boughtCars.Add(car);
	}


	/// <summary>
	/// Takes the car shown in the garage, resets its stats and makes it current. It then swaps it
	/// into boughtCars in place of the entry with the same id; if no entry matches, boughtCars is
	/// left unchanged.
	/// </summary>
	public void SaveCarProperties()
	{
    var currentCarView = GarageCarController.Instance.currentCar;
    var currentCar = currentCarView.CarBuyableItem;
    currentCar.ResetStats();
    CurrentCar = currentCar;
    for (int i = 0; i < boughtCars.Count; i++)
    {
      if (currentCar.id == boughtCars[i].id)
      {
        boughtCars[i] = currentCar;
        break;
      }
    }
  }
	
	/// <summary>
	/// Обертка вокруг покупки предмета.
	/// </summary>
	/// <returns>Результат покупки.</returns>
	/// <param name="item">Item.</param>
	public PurchaseResult Purchase(BuyableItem item)
	{
	  // Ownership is checked before charging, so an item already in the inventory is not paid for
	  // again here.
	  if (IsInInventory(item))
		  return PurchaseResult.AlreadyInInventory ;
	    var result = TryToPurchase(item);
		  if (result != PurchaseResult.Success)
			  return result;
	  // Cars join boughtCars, while every other item, upgrades included, is recorded on the
	  // current car's boughtItemsId.
	  if (item.itemType == BuyableItemType.Car)
		  boughtCars.Add(item as CarBuyableItem);
	  else
		  CurrentCar.boughtItemsId.Add(item.id);
	  item.MarkAsBought();
      return result;
	}
	
	/// <summary>
	/// Сама покупка. Снимет деньги если их достаточно.
	/// </summary>
	/// <returns>Результат покупки.</returns>
	/// <param name="item">Купомый предмет.</param>
	private PurchaseResult TryToPurchase(BuyableItem item)
	{
		// The level check comes first. Otherwise the result of price.Buy() is returned as is, and
		// any non-Success result makes Purchase return without recording the item.
		if (!item.MinLevelOk)
			return PurchaseResult.LowLevel;




		var price = item.price;

    return price.Buy();

	}

  public override string keyToSave
  {
    get { return Constants.Prefs.INVENTORY; }
  }
}
