/*
 * Shop view for an upgrade; previewing leaves the car unchanged.
 */
using UnityEngine;

public class UpgradeBuyableItemView : BuyableItemView
{
    #region Fields

    [SerializeField]
    private UpgradeBuyableItem buyableItem;

    #endregion

    #region Properties
    
    public override BuyableItem BuyableItem
    {
        get { return buyableItem; }
    }

    #endregion

    public override void Preview(CarResources car, bool force = false)
    { }
}
