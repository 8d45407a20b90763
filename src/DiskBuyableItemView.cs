/*
 * Previewing a disk swaps the disk model on the given car; force is ignored.
 */
using UnityEngine;

public class DiskBuyableItemView : BuyableItemView
{
    #region Fields

    [SerializeField]
    private DiskBuyableItem buyableItem;

    #endregion

    public override BuyableItem BuyableItem
    {
        get { return buyableItem; }
    }
    
    public override void Preview(CarResources car, bool force = false)
    {
        MaterialManager.ChangeDisk(car, buyableItem.disk);
    }
}
