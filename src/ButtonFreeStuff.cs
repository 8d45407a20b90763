/*
 * Opens a fixed web page in the system browser when clicked.
 */
using UnityEngine;

public class ButtonFreeStuff : MonoBehaviour
{
	private void OnClick()
	{
		Application.OpenURL("http://links.example/freestuff");
	}
}
