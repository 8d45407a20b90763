/*
 * A wheel-disk part whose fuelBonus the car reads when computing fuel. Buying it only reports the
 * purchase to analytics, and its property list shows the fuel and general bonuses.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class DiskBuyableItem : PartBuyableItem
{
    #region Fields

    /// <summary>
    /// Disk model
    /// </summary>
    public Transform disk;

    /// <summary>
    /// How this disk should multiply fuel amount.
	/// Multiplier 1 = no bonus
    /// </summary>
    public float fuelBonus = 1f;

    #endregion

    public DiskBuyableItem()
    {
        // This type places the disk at the Disk slot index in the car's slot list.
        itemType = BuyableItemType.Disk;
    }

    public override void MarkAsBought()
    {
        GameAnalyticsEvents.Buy(this);
    }

    public override List<ItemProperty> GetProperties()
    {
        return new List<ItemProperty>
                   {
                       new ItemProperty("FuelKey", this.fuelBonus.PlusPercent()),
                       new ItemProperty("BonusKey", this.itemBonus.PlusPercent())
                   };
    }
}
