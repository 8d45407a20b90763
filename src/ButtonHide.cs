/*
 * Handles a back click in three tiers, tried in order. It closes the topmost open window if there
 * is one, otherwise it undoes a car preview that is showing, and only when neither applies does it
 * load the menu scene. Each tier returns true when it handled the click, which stops the later
 * tiers.
 */
using ObreDor;
using UnityEngine;

public class ButtonHide : MonoBehaviour
{
	public TestShow testShow;

	public ScrollViewLoader scrollView;

	public CheckCarShopUpdates[] carShopUpdates;

	private void OnClick()
	{
		if (this.HideWindow())
		{
			return;
		}
		if (this.RevertCar())
		{
			return;
		}
		this.GoToScene();
	}

	private bool HideWindow()
	{
		if (Windows.GetCountCreated() <= 0)
		{
			return false;
		}
		Window lastWindow = Windows.GetLastWindow();
		lastWindow.Hide();
		return true;
	}

	private bool RevertCar()
	{
		if (!this.testShow.isShowing)
		{
			return false;
		}
		this.testShow.Hide();
		GarageTopText.RevertView();
		ScrollItemView scrollItemView = this.scrollView.CenterScrollItemView();
		// With no centered item, the preview is still hidden and the click still counts as
		// handled.
		if (scrollItemView == null || scrollItemView.item == null)
		{
			return true;
		}
		BuyableItem buyableItem = scrollItemView.item.BuyableItem;
		// A car item reverts the whole car, while any other item type reverts only that item on
		// the current car.
		if (buyableItem.itemType == BuyableItemType.Car)
		{
			GarageCarController.Instance.RevertBack();
		}
		else
		{
			GarageCarController.Instance.currentCar.Revert(buyableItem);
		}
		this.scrollView.Unload();
		AssetsLoader.Unload();
		return true;
	}

	private void GoToScene()
	{
		Loading.LoadScene(Constants.Scenes.MENU);
	}
}
