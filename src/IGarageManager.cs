/// <summary>
/// Looks up cars and buyable parts for the garage. Cars are found by id or listed in full. Parts
/// are found by id, by car (given as an id or an object), by item type, or by car and type
/// together.
/// </summary>
public interface IGarageManager
    {
        CarBuyableItem GetCar(string carId);
        CarBuyableItem[] GetCars();
        PartBuyableItem[] GetAllBuyableItems();
        PartBuyableItem GetBuyableItem(string id);
        PartBuyableItem[] GetBuyableItems(string carId);
        PartBuyableItem[] GetBuyableItems(CarBuyableItem car);
        PartBuyableItem[] GetBuyableItems(BuyableItemType type);
        PartBuyableItem[] GetBuyableItems(CarBuyableItem car, BuyableItemType type);
    }
