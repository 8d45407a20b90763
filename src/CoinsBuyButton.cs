using UnityEngine;

public class CoinsBuyButton : MonoBehaviour
{
	public string key;

	public UILabel costLabel;

	public string PlatformKey
	{
		get
		{
			return "com.obredor." + this.key;
		}
	}

	private void Start()
	{
		// The product id is the fixed prefix plus the key, e.g. key "gold1" gives
		// "com.obredor.gold1".
		PurchasableItem purchasableItemById = Unibiller.GetPurchasableItemById(this.PlatformKey);
		if (purchasableItemById == null)
		{
			// The button is hidden when the store does not know the product, so no price is ever
			// missing.
			base.gameObject.SetActive(false);
			return;
		}
		this.costLabel.text = purchasableItemById.localizedPriceString;
	}

	public void OnClick()
	{
		MoneyManager.Instance.Purchase(this.PlatformKey);
	}
}
