/*
 * Fills an NGUI grid with ScrollItemView tiles for one item type and tracks the centered tile.
 * LoadItems destroys the old tiles and creates one per non-null view that GarageManager returns
 * for the current car. It then repositions the grid and centers on the item the car already has,
 * or on the first tile. When centering finishes, the handler from Start sends OnClick to a newly
 * centered tile, so scrolling selects an item. MoveNext steps the centered tile with wraparound.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ScrollViewLoader : MonoBehaviour
{
    public ScrollItemView prefab;
    public UICenterOnChild gridRoot;
    public GarageCarController garageCarController;
    [SerializeField]
    UIScrollView scrollView;
    UIGrid grid;
    public GameObject centerObject;

    readonly List<ScrollItemView>		currentItems = new List<ScrollItemView>();
    UnityEngine.GameObject previousChosenObject;

	void Start()
	{
        // The previousChosenObject check keeps a re-centered tile from being clicked twice.
        gridRoot.onFinished += delegate ()
        {
            var current = gridRoot.centeredObject;
            if (previousChosenObject == current)
                return;
            previousChosenObject = current;
            current.SendMessage("OnClick");
        };

        // This subscription is removed in OnDestroy.
        DataModel.PlayerInfo.MoneyChanged += UpdateNewItems;
	}

    void OnDestroy()
    {
        if (DataModel.PlayerInfo != null)
        DataModel.PlayerInfo.MoneyChanged -= UpdateNewItems;
    }

    void UpdateNewItems(PlayerInfo obj)
    {
    }

    void Clear()
    {
		foreach (ScrollItemView item in currentItems)
		{
			Destroy(item.gameObject);
		}
		currentItems.Clear();

        // This is reset so the first centering after a reload always counts as a change.
        previousChosenObject = null;
    }

    /// <summary>
    /// Clears each tile's item reference without destroying the tiles.
    /// </summary>
    public void Unload()
    {
        foreach (var item in currentItems)
        {
            item.Unload();
        }
    }

	public void LoadItems(BuyableItemType type)
	{
        Clear();
		CarBuyableItem carSetting = garageCarController.currentCar.CarBuyableItem;
		List<BuyableItemView>	items = GarageManager.Instance.GetItems(carSetting, type);
        Transform trans = null;
		foreach (BuyableItemView item in items)
		{
			if (item == null)
				continue;
			var scrollItem = MonoBehaviourExt.Instantiate(prefab);
            currentItems.Add(scrollItem);
            scrollItem.SetParent(gridRoot.transform, MonoBehaviourExt.ParentType.Default);
			scrollItem.Init(item);

            // The tile for an item the car already has becomes the centering target. If several
            // match, the last one wins.
            if (carSetting.CarContains(item.BuyableItem))
                trans = scrollItem.transform;
        }

        // The grid is looked up once and then cached.
        if (grid == null)
            grid = gridRoot.GetComponent<UIGrid>();
		grid.Reposition();
        scrollView.ResetPosition();

        if (currentItems.Count > 0)
            gridRoot.CenterOn(trans != null ? trans : currentItems[0].transform, true);

        // The center marker is shown only when there are tiles.
        centerObject.SetActive(currentItems.Count > 0);
	}

    int GetIndexOfObject(GameObject go)
    {
        for (int i = 0; i < currentItems.Count; i++)
        {
            if (currentItems[i].gameObject == go)
                return i;
        }
        return -1;
    }

    public ScrollItemView CenterScrollItemView()
    {
        if (currentItems.Count == 0)
            return null;

        // This returns null for an empty list. Otherwise centeredObject must be one of the tiles,
        // because First throws when nothing matches.
        return currentItems.First((item) =>item.gameObject == gridRoot.centeredObject);
    }

    public void MoveNext(bool forward)
    {
        int index = GetIndexOfObject(gridRoot.centeredObject);
        // A centered object that is not a tile leaves the selection unchanged.
        if (index == -1)
            return;
        if (forward)
        {
            // The index wraps in both directions: with 5 tiles, forward from 4 gives 0, and
            // backward from 0 gives 4.
            index = (index + 1) % currentItems.Count;
        }
        else
        {
            if ((--index) < 0)
            {
                index = currentItems.Count - 1;
            }
        }

        gridRoot.CenterOn(currentItems[index].transform, false);
    }

}
