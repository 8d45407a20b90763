/*
 * Shows an item property's caption and value, plus its money amount when there is one.
 */
using UnityEngine;

public class ScrollItemPropertyView : MonoBehaviour
{
	public UILabel captionLabel;

	public UILabel valueLabel;

	public UILabel moneyLabel;

	public GameObject moneyGO;

	public void Init(ItemProperty model)
	{
		this.captionLabel.text = model.caption;
		this.valueLabel.text = model.value;
		if (this.moneyGO == null)
		{
			return;
		}
		// An empty money string hides the money object; otherwise only the label is set and the
		// object's active state is left unchanged.
		if (string.IsNullOrEmpty(model.money))
		{
			this.moneyGO.SetActive(false);
		}
		else
		{
			this.moneyLabel.text = model.money;
		}
	}
}
