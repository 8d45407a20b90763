using UnityEngine;

public class RestartLevelName : MonoBehaviour
{
	private void Start()
	{
		LoadLevelOnTBTap component = base.GetComponent<LoadLevelOnTBTap>();
		if (component != null)
		{
			// Restart reloads the scene that is running now instead of a fixed name.
			component.levelName = Application.loadedLevelName;
		}
		LoadLevelOnClick component2 = base.GetComponent<LoadLevelOnClick>();
		if (component2 != null)
		{
			component2.levelName = Application.loadedLevelName;
		}
	}
}
