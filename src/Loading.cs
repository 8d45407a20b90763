using UnityEngine;

public static class Loading
{
	/// <summary>
	/// The scene to load next; set by the start buttons before the booster window opens.
	/// </summary>
	public static string sceneName;

	public static void LoadScene(string name)
	{
		sceneName = name;
		Application.LoadLevel(name);
	}

	public static void LoadLast()
	{
		LoadScene(sceneName);
	}
}
