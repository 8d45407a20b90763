/*
 * Loads the scene named in levelName through Loading when clicked.
 */
using UnityEngine;

public class LoadLevelOnClick : MonoBehaviour
{
	public string levelName;

	void OnClick()
	{
		Loading.LoadScene(levelName);
	}
}
