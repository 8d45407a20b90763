/// <summary>
/// Snapshots a buyable item's id, type, price and bonus, along with per-item flags. Owned items
/// start both opened and watched, and MarkAsWatched sets watched only once the item is opened.
/// </summary>
public class GarageItem
{
    public readonly string id;
    public readonly BuyableItemType itemType;
    public readonly Price price;

    public bool opened;
    public bool watched;
    public float bonus;

    public GarageItem(BuyableItem item, bool owned)
    {
        this.id = item.id;
        this.price = item.price;
        this.itemType = item.itemType;
        this.watched = owned;
        this.opened = owned;
        this.bonus = item.itemBonus;
    }

    public void MarkAsWatched()
    {
        if (opened && !watched)
            watched = true;
    }
}
