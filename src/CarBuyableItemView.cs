/*
 * Shop view for a car. Apply writes a part's id into the car's slot for that part's type. Revert
 * previews again whatever part is fitted there, and Preview passes the car data and loaded model
 * to GarageCarController.
 */
using UnityEngine;

public class CarBuyableItemView : BuyableItemView
{
    #region Fields

    [SerializeField]
    private CarBuyableItem car;

    #endregion

    #region Properties

    public override BuyableItem BuyableItem
    {
        get { return car;}
    }

    public CarBuyableItem CarBuyableItem
    {
        set { car = value; }
        get { return car; }
    }

    #endregion

    public override void Preview(CarResources carResource, bool force = false)
    {
        // Prefers the inventory's copy of the car, falling back to this view's own item when the
        // inventory returns null.
        var cBI = DataModel.Inventory.GetCar(Id) ?? CarBuyableItem;
        var car = AssetsLoader.LoadGarageCar(Id);
        GarageCarController.Instance.PreviewCar(this, cBI, car);
    }

    public void Apply(BuyableItem item)
    {
        var slots = car.Slots;
        slots[(int)item.itemType] = item.id;
    }

    public void Revert(BuyableItem item)
    {
        var slots = car.Slots;

        var slotId = (int)item.itemType;

        string fittedItemId = slots[slotId];

        // Nothing to redo when the reverted item is the one already fitted.
        if (fittedItemId == item.id)
        {
            return;
        }

        BuyableItemView view = GarageManager.Instance.GetItem(fittedItemId);
        if (view == null)
            return;

        view.Preview(GarageCarController.Instance.CarResources);
    }
}
