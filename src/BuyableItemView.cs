using UnityEngine;

/// <summary>
/// A garage palette cell that can preview its item on a car.
/// </summary>
public abstract class BuyableItemView : MonoBehaviourExt
{
    #region Fields

    /// <summary>
    /// Cell for palette icon
    /// </summary>
    public Texture2D icon;

    /// <summary>
    /// Cell for palette label
    /// </summary>
    public string label;

    #endregion

    #region Properties

    public string Id
    {
        get { return BuyableItem.id; }
    }

    public abstract BuyableItem BuyableItem { get; }

    #endregion

    /// <summary>
    /// Writes straight to the item's id, so it changes the shared item.
    /// </summary>
    public void setItemId(string id)
    {
        BuyableItem.id = id;
    }

    /// <summary>
    /// Apply changes to the car
    /// </summary>
    /// <param name="car">CarResources. Car.</param>
    /// <param name="force">Force the change</param>
    public abstract void Preview(CarResources car, bool force = false);

}
