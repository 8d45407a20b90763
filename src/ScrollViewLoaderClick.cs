/*
 * On click, loads tiles of the configured item type into the scroll view and shows the panel.
 */
using UnityEngine;

public class ScrollViewLoaderClick : MonoBehaviour 
{
	public ScrollViewLoader scrollViewLoader;
	public BuyableItemType itemType;
    public TestShow showBuyable;

	void OnClick()
	{
		scrollViewLoader.LoadItems(itemType);
        showBuyable.Show();
	}
}
