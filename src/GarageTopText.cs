/*
 * RevertView looks up the view for the inventory's current car and passes it to UpdateView.
 * UpdateView returns on null and otherwise branches on the item type, taking no action in either
 * branch.
 */
using UnityEngine;

public class GarageTopText : MonoBehaviour
{
    [SerializeField]
    UILabel carLabel;
	
    void Awake()
    {
	}
    void OnDestroy()
    {
	}


    public static void UpdateView(BuyableItemView item)
    {
        if (item == null)
            return;
        switch (item.BuyableItem.itemType)
        {
            case BuyableItemType.Car:
                break;
            default:
                break;
        }
    }

    public static void RevertView()
    {
        CarBuyableItem car = DataModel.Inventory.CurrentCar;
        CarBuyableItemView carView = GarageManager.Instance.GetCar(car.id);
        UpdateView(carView);
    }
}
