using System;
using UnityEngine;

/// <summary>
/// A booster button of the booster window; turned on once its video is watched.
/// </summary>
public class SelectBooster : MonoBehaviour
{
	public BoosterType type;

	public GameObject onMark;

	private bool state;

	public event Action<SelectBooster> OnClicked;

	public bool State
	{
		get { return state; }
		set
		{
			state = value;
			if (onMark != null)
			{
				onMark.SetActive(value);
			}
		}
	}

	void OnClick()
	{
		if (OnClicked != null)
		{
			OnClicked(this);
		}
	}
}
