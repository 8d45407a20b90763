using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A paint colour with one material for the shop view and one for lower detail.
/// </summary>
[Serializable]
public class ColorBuyableItem : PartBuyableItem
{
    #region Fields

    /// <summary>
    /// Material for palette and th car in view
    /// </summary>
    public Material mat;    

    /// <summary>
    /// Material for LOD
    /// </summary>
    public Material lodMat;    

    #endregion

    #region Constructor

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="material"> Material </param>
    public ColorBuyableItem(Material material) : this()
    {
        mat = material;
    }

    /// <summary>
    /// Default Constructor
    /// For XML serialization 
    /// just ignore this
    /// </summary>
    public ColorBuyableItem()
    {
        itemType = BuyableItemType.Color;
    }

    #endregion

    public override void MarkAsBought()
    {
        GameAnalyticsEvents.Buy(this);
        UserActionsManager.Instance.RegisterEvent(UserActionCategory.BuyColor, 1f);
    }

    /// <summary>
    /// Return Material based on scene
    /// </summary>
    /// <returns></returns>
    public Material MaterialForScene()
    {
        // The full material is used only in the car shop scene; elsewhere the LOD material is
        // used.
        if (Constants.Scenes.IsInCarShop())
            return mat;

        return lodMat;
    }

    public override List<ItemProperty> GetProperties()
    {
        return new List<ItemProperty> {new ItemProperty("BonusKey", this.itemBonus.PlusPercent())};
    }
}
