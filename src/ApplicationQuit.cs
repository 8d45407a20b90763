/*
 * Quits the application when this object receives an OnClick message.
 */
using UnityEngine;

public class ApplicationQuit : MonoBehaviour
{
	private void OnClick()
	{
		Application.Quit();
	}
}
