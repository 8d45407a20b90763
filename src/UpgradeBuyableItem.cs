/*
 * An upgrade part. Buying it multiplies the player's race combo for its booster type by bonus and
 * records the upgrade in the inventory. It also reports to analytics and refreshes the buy button
 * when one exists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class UpgradeBuyableItem : PartBuyableItem
{
    public BoosterType booster;
    public string localizationKey;
    public float bonus = 2f;

    protected UpgradeBuyableItem() : base()
    {
        itemType = BuyableItemType.Upgrade;
    }

    public override void MarkAsBought()
    {
        var pi = DataModel.PlayerInfo;
        // The player info is marked as changed right after the multiply so the new combo is kept.
        pi.raceCombos.Multiply(booster, bonus);
        pi.MarkAsChanged();

        DataModel.Inventory.AddUpgrade(id);

        GameAnalyticsEvents.Buy(this);

        if (BuyButton.Instance != null)
        {
            BuyButton.Instance.Init(this);
        }
    }

    public override List<ItemProperty> GetProperties()
    {
        return new List<ItemProperty>
                   {
                       new ItemProperty(localizationKey, this.bonus.PlusPercent()),
                       new ItemProperty("AdsKey", "OffKey")
                   };
    }
}
