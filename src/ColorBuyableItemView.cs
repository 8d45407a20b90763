using UnityEngine;

/// <summary>
/// Shows a paint colour on the car preview.
/// </summary>
public class ColorBuyableItemView : BuyableItemView
{
    #region Fields

    /// <summary>
    /// This buyable item
    /// </summary>
    [SerializeField]
    private ColorBuyableItem buyableItem;

    #endregion

    public void SetBuyableItem(ColorBuyableItem item)
    {
        buyableItem = item;
    }

    #region Properties

    /// <summary>
    /// Getter to buyable item
    /// </summary>
    public ColorBuyableItem ColorBuyableItem
    {
        get { return buyableItem; }
    }

    public override BuyableItem BuyableItem
    {
        get { return buyableItem; }
    }

    #endregion

    /// <summary>
    /// Apply changes to the car
    /// </summary>
    /// <param name="car"> CarController. Car.</param>
    /// <param name="force">Force the change</param>
    public override void Preview(CarResources car, bool force = false)
    {
        // The material depends on the current scene, so the same view works in the shop and
        // elsewhere.
        Material newColor = buyableItem.MaterialForScene();

        MaterialManager.ChangeColorAnimating(car, newColor, force);
    }
}
