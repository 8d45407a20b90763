/*
 * When Escape is released, closes the topmost window at once, or sends OnClick to the assigned
 * back button object if no window is open.
 */
using ObreDor;
using UnityEngine;

public class CarShopBackButton : MonoBehaviour
{
	[SerializeField]
	private GameObject backButton;

	private void Update()
	{
		if (!Input.GetKeyUp(KeyCode.Escape))
		{
			return;
		}
		Window lastWindow = Windows.GetLastWindow();
		if (lastWindow != null)
		{
			lastWindow.Hide(0f);
		}
		else
		{
			this.backButton.SendMessage("OnClick");
		}
	}
}
