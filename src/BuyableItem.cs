using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of all garage shop items, found by id and sorted into slots by itemType.
/// </summary>
[Serializable]
public abstract class BuyableItem : SerializableClass
{
    #region Fields

    /// <summary>
    /// We'll search item by this id
    /// </summary>
    public string id = string.Empty;

    /// <summary>
    /// Item type for serialization purpose
    /// </summary>
    public BuyableItemType itemType;

    /// <summary>
    /// Id's This item price in coins and gems.
    /// </summary>
    public Price price = new Price();

    /// <summary>
    /// Bonus which this item gives.
    /// </summary>
    public float itemBonus = 1.0f;

    /// <summary>
    /// Minimal player level needed for this item.
    /// </summary>
    [SerializeField] private int minLevel = 1;

    #endregion

    #region Properties

    /// <summary>
    /// True when the player's level is at least minLevel.
    /// </summary>
    public bool MinLevelOk
    {
        get { return minLevel <= DataModel.PlayerInfo.level; }
    }

    #endregion

    public virtual List<ItemProperty> GetProperties()
    {
        return new List<ItemProperty>();
    }

    public abstract bool CanBeUsed(string carId);

    /// <summary>
    /// Item purchased.
    /// </summary>
    public abstract void MarkAsBought();
}

/// <summary>
/// One caption and value row shown for an item, with an optional money icon.
/// </summary>
public class ItemProperty
{
    #region Fields

    public readonly string value;
    public readonly string caption;
    public readonly string money;

    #endregion

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="caption">Caption of the property</param>
    /// <param name="value">Value of the property</param>
    /// <param name="money">If property costs money an icon will be here</param>
    public ItemProperty(string caption, string value, string money = null)
    {
        this.caption = caption;
        this.value = value;
        this.money = money;
    }

}
