using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// A GarageItem for every garage item; the owned ones start opened and watched.
/// </summary>
public class GarageItemsObserver
{
	private static GarageItemsObserver instance;

	private readonly Dictionary<string, GarageItem> items = new Dictionary<string, GarageItem>();

	public static GarageItemsObserver Instance
	{
		get { return instance ?? (instance = new GarageItemsObserver()); }
	}

	private GarageItemsObserver()
	{
		Inventory inventory = DataModel.Inventory;
		foreach (BuyableItemType type in Enum.GetValues(typeof(BuyableItemType)))
		{
			foreach (BuyableItemView view in Resources.LoadAll<BuyableItemView>("Garage/" + type))
			{
				BuyableItem item = view.BuyableItem;
				bool owned = inventory.IsGloballyInInventory(item.id) || inventory.IsUpgradeInInventory(item.id);
				items[item.id] = new GarageItem(item, owned);
			}
		}
	}

	/// <summary>
	/// Null for an unknown id.
	/// </summary>
	public GarageItem GetItem(string id)
	{
		GarageItem item;
		items.TryGetValue(id, out item);
		return item;
	}

	/// <summary>
	/// True when an item is opened but not yet watched.
	/// </summary>
	public bool CheckUpdates()
	{
		return items.Values.Any(item => item.opened && !item.watched);
	}
}
