/*
 * One tile of the garage scroll list. Init binds an item view, shows its icon and label, and sets
 * the bought icon. OnClick refreshes the buy panel and top text, previews the item on the garage
 * car, then releases unused assets. ScrollViewLoader also sends OnClick when a tile becomes
 * centered. Unload drops the item, after which clicks and UpdateOwn do nothing.
 */
using UnityEngine;

public class ScrollItemView : MonoBehaviourExt
{
	[System.NonSerialized]
	[HideInInspector]
	public BuyableItemView item;
	public UITexture texture;
    public UISprite sprite;
    public UILabel text;

    public GameObject boughtIcon;

	public void Init(BuyableItemView itemView)
	{
		item = itemView;
        // The texture is optional, and without it only the label is set.
        if (texture != null)
            texture.mainTexture = itemView.icon;
		text.text = itemView.label;
		UpdateOwn();
	}

	public void UpdateOwn()
	{
		if (item == null)
			return;
		bool isInInventory = DataModel.Inventory.IsInInventory(item.BuyableItem);
		boughtIcon.SetActive(isInInventory);
	}

	void OnClick()
	{
		if (item == null)
			return;
		BuyButton.Instance.Init(item.BuyableItem);
		GarageTopText.UpdateView(item);
		item.Preview(GarageCarController.Instance.CarResources, false);
		// Runs after the preview, so assets the previous preview held can be released.
		AssetsLoader.Unload();
	}

    public void Unload()
    {
        item = null;
    }
}
