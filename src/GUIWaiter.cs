/*
 * A single shared instance, set in Awake, keeps at most one loading window and one OK dialog that
 * it tracks. Showing either one first hides the previous one of its kind, and showing the dialog
 * also hides the loading window.
 */
using ObreDor;
using UnityEngine;

public class GUIWaiter : MonoBehaviour
{
	private Window waitWindow;

	private Window errorWindow;

	public static GUIWaiter Instance { get; private set; }

	private void Awake()
	{
		GUIWaiter.Instance = this;
	}

	public void ShowLoading()
	{
		this.CloseLoading();
		this.waitWindow = Windows.Show(WindowType.WaitWindow);
	}

	public void CloseLoading()
	{
		if (this.waitWindow != null)
		{
			this.waitWindow.Hide();
		}
	}

	public void ShowDialog()
	{
		this.CloseLoading();
		this.CloseDialog();
		this.errorWindow = Windows.Show(WindowType.OkWindow);
	}

	public void CloseDialog()
	{
		if (this.errorWindow != null)
		{
			this.errorWindow.Hide();
		}
	}
}
