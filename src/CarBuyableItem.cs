/*
 * A shop car holds the ids of fitted parts in slots indexed by each part's BuyableItemType value.
 * From those parts it derives health, fuel and a total bonus. The three stats are cached in fields
 * that hold -1 until first read. ResetStats clears them, and so does the Slots getter whenever it
 * pads the list. Clone gives a copy with its own lists, and Preview applies every fitted part's
 * view to a car model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[Serializable]
public class CarBuyableItem : BuyableItem, ICloneable
{
    #region Fields

    public List<string> buyableItemIds;
    public int priority;

    public List<string> boughtItemsId;

    public int baseCarHealth = 100;

	private float healthBonus = -1.0f;
	private float fuelBonus = -1.0f;
    private float carBonus = -1.0f;

    public int baseCarFuel = 100;

    [SerializeField]
    private List<string> slots = new List<string>();

    #endregion

    #region Constructor

    public CarBuyableItem()
    {
        itemType = BuyableItemType.Car;
    }

    #endregion

    public bool CarContains(BuyableItem item)
    {
        if (item.itemType == BuyableItemType.Car)
        {
            return item.id == id;
        }
        else
        {
            return GetIdInSlot(item.itemType) == item.id;
        }
    }

    public string GetIdInSlot(BuyableItemType type)
    {
        // Going through Slots pads the list to ten entries first, so any type value below ten can
        // be indexed.
        return Slots[(int)type];
    }

    public BuyableItem GetItemInSlot(BuyableItemType type)
    {
        string id = GetIdInSlot(type);
        if (string.IsNullOrEmpty(id)) return null;

        // An id the garage does not know leaves the slot as empty.
        var view = GarageManager.Instance.GetItem(id);
        return view == null ? null : view.BuyableItem;
    }

	public float Health
	{
		get
		{
			// A negative field means not yet computed; ResetStats puts -1 back to force a recount.
			if (healthBonus < 0.0f)
			{
				CountHealthBonus();
			}

            return healthBonus * baseCarHealth;
		}
	}

	private void CountHealthBonus()
	{
		healthBonus = 1.0f;
		
		BuyableItem vynilItem = GetItemInSlot(BuyableItemType.Vynil);
		if (vynilItem != null)
		{
			VynilBuyableItem vynil = vynilItem as VynilBuyableItem;
			// Only the part above 1 is added, so a vynil bonus of 1.2 gives 1.2, and with
			// baseCarHealth 100 Health returns 120.
			healthBonus += vynil.healthBonus - 1.0f;
		}
	}

	public void ResetStats()
	{
		fuelBonus = -1.0f;
		carBonus = -1.0f;
		healthBonus = -1.0f;
	}

	public float Fuel
	{
		get
		{
			if (fuelBonus < 0.0f)
			{
				CountFuel();
			}
			
            return fuelBonus * baseCarFuel;
		}
	}
	
	private void CountFuel()
	{
		fuelBonus = 1.0f;
		
		BuyableItem diskItem = GetItemInSlot(BuyableItemType.Disk);
		if (diskItem != null)
		{
			DiskBuyableItem disk = diskItem as DiskBuyableItem;
			// Same rule as health: a disk fuelBonus of 1.5 with baseCarFuel 100 gives Fuel 150.
			fuelBonus += disk.fuelBonus - 1.0f;
		}
	}

    public float CarBonus
    {
        get
        {
            if (carBonus < 0.0f)
            {
                CountBonus();
            }

            return carBonus;
        }
    }
    
    private void CountBonus()
    {
        // Starts from the car's own itemBonus and adds each fitted item's excess over 1: a car at
        // 1.1 with two parts at 1.2 gives 1.1 + 0.2 + 0.2 = 1.5.
        carBonus = itemBonus;

        // Reads the raw slots field, so a list not yet padded is walked as it is.
        foreach (string id in slots)
        {
            if (string.IsNullOrEmpty(id)) continue;

            GarageItem garageItem = GarageItemsObserver.Instance.GetItem(id);
            // Ids unknown to GarageItemsObserver add nothing.
            if (garageItem == null) continue;

            carBonus += garageItem.bonus - 1f;
        }
    }

    public List<string> Slots
    {
        get
        {
            // Ten is the slot count. A shorter serialized list is replaced by a padded copy, and
            // the cached stats are reset.
            if (slots.Count >= 10)
                return slots;

            List<string> list = slots.ToList();
            while (list.Count < 10)
                list.Add(string.Empty);

            slots = list;

            ResetStats();

            return slots;
        }
    }

    public override bool CanBeUsed(string carId)
    {
        return true;
    }

    public override void MarkAsBought()
    {
        GameAnalyticsEvents.Buy(this);
        UserActionsManager.Instance.RegisterEvent(UserActionCategory.BuyCar, 1f);
    }

    public override List<ItemProperty> GetProperties()
    {
        return new List<ItemProperty>
                   {
                       new ItemProperty("FuelKey", this.baseCarFuel.ToString()),
                       new ItemProperty("HealthKey", this.baseCarHealth.ToString()),
                       new ItemProperty("BonusKey", this.itemBonus.PlusPercent())
                   };
    }


    public object Clone()
    {
        // The id and slot lists are new lists, so editing the copy's slots leaves this car
        // unchanged.
        return new CarBuyableItem
                                  {
                                      id = id, 
                                      itemBonus = itemBonus,
                                      baseCarFuel = baseCarFuel,
                                      baseCarHealth = baseCarHealth,
                                      boughtItemsId =  new List<string>(boughtItemsId),
                                      buyableItemIds = new List<string>(buyableItemIds),
                                      itemType =  itemType,
                                      price = price,
                                      slots = new List<string>(Slots)
                                  };
    }

    public void Preview(CarResources car)
    {
        // Empty slots are skipped, and each part view is applied with force set.
        foreach (string item in Slots)
        {
            if (string.IsNullOrEmpty(item))
                continue;

            BuyableItemView viewItem = GarageManager.Instance.GetItem(item);
            if (viewItem != null)
                viewItem.Preview(car, true);
        }
    }
}
