using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Finds the garage item views in Resources/Garage.
/// </summary>
public class GarageManager
{
	private static GarageManager instance;

	public static GarageManager Instance
	{
		get { return instance ?? (instance = new GarageManager()); }
	}

	public CarBuyableItemView GetCar(string id)
	{
		return AssetsLoader.LoadCar(id);
	}

	public BuyableItemView GetItem(string id)
	{
		return AssetsLoader.Load(id);
	}

	/// <summary>
	/// The views of that type whose item the car can use.
	/// </summary>
	public List<BuyableItemView> GetItems(CarBuyableItem car, BuyableItemType type)
	{
		return Resources.LoadAll<BuyableItemView>("Garage/" + type).Where(view => view.BuyableItem.CanBeUsed(car.id)).ToList();
	}
}
