/*
 * Restores normal game speed, a time scale of 1, when clicked.
 */
using UnityEngine;

public class timeScaleOnClick : MonoBehaviour {

	float timeScale = 1f;

	void OnClick()
	{
		Time.timeScale = timeScale;
	}

}
