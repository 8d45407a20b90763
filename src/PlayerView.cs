/*
 * Fills the name, level, gold and owned-car count labels once in Start, so later changes do not
 * show here.
 */
using UnityEngine;

public class PlayerView : MonoBehaviour
{
	public UILabel nameLabel;

	public UILabel levelLabel;

	public UILabel goldLabel;

	public UILabel carsLabel;

	private void Start()
	{
		PlayerInfo playerInfo = DataModel.PlayerInfo;
		this.nameLabel.text = playerInfo.PlayerName;
		this.levelLabel.text = playerInfo.level.ToString();
		this.goldLabel.text = playerInfo.Gold.ToString();
		this.carsLabel.text = DataModel.Inventory.boughtCars.Count.ToString();
	}
}
