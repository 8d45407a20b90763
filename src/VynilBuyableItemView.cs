/*
 * Previews a vynil by loading its texture from Resources under Garage/Vynil/Textures and handing
 * it to MaterialManager; force is ignored.
 */
using UnityEngine;

public class VynilBuyableItemView : BuyableItemView
{
    #region Fields

    /// <summary>
    /// Buyable item
    /// </summary>
    [SerializeField]
    private VynilBuyableItem buyableItem;

    #endregion

    #region Properties

    public override BuyableItem BuyableItem
    {
        get { return buyableItem; }
    }

    #endregion

    public override void Preview(CarResources car, bool force = false)
    {
        string resPath = "Garage/Vynil/Textures/" + buyableItem.textureName;
        // The as cast yields null when the asset is missing or not a texture, and that null is
        // passed on.
        var texture = Resources.Load(resPath) as Texture2D;
        MaterialManager.ChangeVynil(car, texture);
    }
}
