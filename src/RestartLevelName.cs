/*
 * On start, points any tap or click level loader on this object at the scene that is loaded now,
 * so using it reloads that scene.
 */
using UnityEngine;

public class RestartLevelName : MonoBehaviour
{
	private void Start()
	{
		LoadLevelOnTBTap tapLoader = base.GetComponent<LoadLevelOnTBTap>();
		if (tapLoader != null)
		{
			tapLoader.levelName = Application.loadedLevelName;
		}
		LoadLevelOnClick clickLoader = base.GetComponent<LoadLevelOnClick>();
		if (clickLoader != null)
		{
			clickLoader.levelName = Application.loadedLevelName;
		}
	}
}
