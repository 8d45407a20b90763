using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A vinyl decal whose healthBonus multiplies base health.
/// </summary>
[Serializable]
public class VynilBuyableItem : PartBuyableItem
{
    #region Fields
    
    /// <summary>
    /// Name of vynil texture to load from resources
    /// </summary>
    public string textureName;

	/// <summary>
	/// How this vynil should affect car health.
	/// If healthBonus 1 = no health increase.
	/// </summary>
	public float healthBonus = 1f;
    
    #endregion

    public VynilBuyableItem()
    {
        itemType = BuyableItemType.Vynil;
    }

    public override void MarkAsBought()
    {
        GameAnalyticsEvents.Buy(this);
    }

    public override List<ItemProperty> GetProperties()
    {
        return new List<ItemProperty>
                   {
                       new ItemProperty("HealthKey", this.healthBonus.PlusPercent()),
                       new ItemProperty("BonusKey", this.itemBonus.PlusPercent())
                   };
    }
}
