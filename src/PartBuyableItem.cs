using System;
using System.Linq;

/// <summary>
/// A part restricted to listed cars unless universal.
/// </summary>
public abstract class PartBuyableItem : BuyableItem
{
    #region Fields

    /// <summary>
    /// Which car can use this part
    /// </summary>
    public string[] carIds;

    /// <summary>
    /// Can this part be worn with any car.
    /// If false, then carIds must have any value,
    /// otherwise it won't be used.
    /// </summary>
    public bool universal;
    
    #endregion

    public override bool CanBeUsed(string carId)
    {
        // When universal is false, carIds is read, so it must not be null.
        return universal || carIds.Contains(carId);
    }

}
