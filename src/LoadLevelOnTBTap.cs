/*
 * Loads levelName through Loading on each tap, listening to tbTap only while enabled.
 */
using UnityEngine;

public class LoadLevelOnTBTap : MonoBehaviour
{
	public TBTap tbTap;

	public string levelName;

	void OnEnable()
	{
		if (tbTap != null)
		{
			tbTap.OnTap += OnTap;
		}
	}

	void OnDisable()
	{
		if (tbTap != null)
		{
			tbTap.OnTap -= OnTap;
		}
	}

	void OnTap(TBTap sender)
	{
		Loading.LoadScene(levelName);
	}
}
