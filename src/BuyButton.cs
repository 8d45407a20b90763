/*
 * Drives the buy/install panel for the item centered in the garage scroll view. Init sets the
 * buttons, title, price, lock marker and property rows from the item's inventory state. OnClick
 * buys or applies the centered item and, for a successful or already-owned result, plays a
 * type-specific sound and saves. It then calls Init again so the panel shows the new state.
 * Instance is set in Awake and cleared in OnDestroy, and ScrollItemView reaches the panel through
 * it.
 */
using System.Collections.Generic;
using ObreDor;
using UnityEngine;

[System.Serializable]
public class ItemPropertyView
{
	public UILabel name;
	public UILabel val;

	public void	Init(string key, string value)
	{
		name.text = key;
		val.text = value;
	}

    public void SetActive(bool active)
    {
        name.gameObject.SetActive(active);
        val.gameObject.SetActive(active);
    }
}

public class BuyButton : MonoBehaviour
{
    public ScrollViewLoader scrollView;
    public GameObject installButton;
    public GameObject buyButton;
    public GameObject buyButtonLabel;
    public GameObject lockedGameObject;
    public UILabel labelTitle;
    public UILabel priceLabel;
    public AudioClip carBuyClip;
    public AudioClip vinylBuyClip;
    public AudioClip paintBuyClip;
    public AudioClip diskBuyClip;
    public AudioClip upgradeBuyClip;
    AudioClip currentClip;

    public Showable root;

    [SerializeField]
    public List<ItemPropertyView> parameterLabels;

    public static BuyButton Instance { get; private set; }

    private void Awake()
    {
        Instance = this;
    }
    private void OnDestroy()
    {
        Instance = null;
    }

    public void Init(BuyableItem item)
    {
        Inventory inventory = DataModel.Inventory;
        bool	isInInventory = inventory.IsInInventory(item);
        
        installButton.SetActive(isInInventory);
        // An owned upgrade hides the whole panel, while other types stay visible so the install
        // button can show.
        if(item.itemType == BuyableItemType.Upgrade)
        {
            gameObject.SetActive(!isInInventory);
        }
        else
        {
            gameObject.SetActive(true);
        }
        // Refreshes the bought icon on the centered tile, since ownership may just have changed.
        scrollView.CenterScrollItemView().UpdateOwn();
        buyButton.SetActive(!isInInventory);

        labelTitle.text = Localization.Get(Constants.Translations.KeyForItemType(item.itemType));
        priceLabel.text = item.price.gold.ToString();

        // The lock shows only for items not owned and below the level requirement, so owned items
        // never show it.
        lockedGameObject.SetActive(!isInInventory && !item.MinLevelOk);
        buyButtonLabel.SetActive(item.MinLevelOk);
        
		List<ItemProperty>	properties = item.GetProperties();
        // Properties fill rows in order, so parameterLabels needs at least properties.Count
        // entries. The second loop hides the rest, e.g. 2 properties with 4 rows hides rows 2 and
        // 3.
        for (int i = 0; i < properties.Count; ++i)
        {
            parameterLabels[i].Init(Localization.Get(properties[i].caption), Localization.Get(properties[i].value));
            parameterLabels[i].SetActive(true);
        }
        for (int i = properties.Count; i < parameterLabels.Count; ++i)
        {
            parameterLabels[i].SetActive(false);
        }
        
        // The root is shown while the item is not installed on the car.
        root.SetState(!inventory.IsInstalled(item));

	}

	void OnClick()
	{
		Inventory inventory = DataModel.Inventory;
		ScrollItemView item = scrollView.CenterScrollItemView();
		if (item == null)
			return;

		BuyableItem ui_item = item.item.BuyableItem;

        // AlreadyInInventory is handled like Success, so clicking an owned item applies it again
        // without buying.
        PurchaseResult result = inventory.Purchase(ui_item);
        switch (result)
        {
            case PurchaseResult.LowLevel:
                Windows.Show(WindowType.OkWindow);
                break;
               
            case PurchaseResult.NotEnoughCash:
            case PurchaseResult.NotEnoughGold:
                Windows.Show(WindowType.VideoDealWindow);
			    break;

            case PurchaseResult.Success:
            case PurchaseResult.AlreadyInInventory:
                if(ui_item.itemType == BuyableItemType.Car)
                {
					// Cars go through the inventory, while every other type is applied to the car
					// now in the garage.
					inventory.BuyCar(ui_item as CarBuyableItem);
                }
                else
                {
                    GarageCarController.Instance.currentCar.Apply(ui_item);
                }

                // Any other type keeps whatever clip was last chosen.
                switch (ui_item.itemType)
                {
                   

                    case BuyableItemType.Car:
                        currentClip = carBuyClip;
                        break;
                    case BuyableItemType.Color:
                        currentClip = paintBuyClip;
                        break;
                    case BuyableItemType.Vynil:
                        currentClip = vinylBuyClip;
                        break;
                    case BuyableItemType.Disk:
                        currentClip = diskBuyClip;
                        break;
                    case BuyableItemType.Upgrade:
                        currentClip = upgradeBuyClip;
                        break;
                    default:
                        break;
                }
                // The volume defaults to 1 when no preference is stored, and a stored 0 skips
                // playback.
                float volume = PlayerPrefs.GetFloat(Constants.Prefs.SOUND_VOLUME, 1.0f);
                if (volume > 0)
                    NGUITools.PlaySound(currentClip, volume);
				      inventory.SaveCarProperties();
                inventory.MarkAsChanged();
                break;
        }

        // This runs for every purchase result, so the panel always reflects the new ownership.
        Init(ui_item);
	}
}
