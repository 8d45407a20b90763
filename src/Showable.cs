using UnityEngine;

/// <summary>
/// Shows and hides its GameObject; showed follows the object's own active state.
/// </summary>
public class Showable : MonoBehaviour
{
	public bool showed
	{
		get { return this.gameObject.activeSelf; }
	}

	public void Show()
	{
		this.SetState(true);
	}

	public void Hide()
	{
		this.SetState(false);
	}

	public void SetState(bool show)
	{
		this.gameObject.SetActive(show);
	}
}
