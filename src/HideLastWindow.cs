/*
 * Hides whichever window is topmost after the configured delay, on a click or on a tap from the
 * optional TBTap. If no window is open, nothing happens.
 */
using System;
using UnityEngine;

public class HideLastWindow : MonoBehaviour
{
	public TBTap tbTap;

	public float delay;

	public void Hide()
	{
		Window lastWindow = ObreDor.Windows.GetLastWindow();
		if (lastWindow != null)
		{
			lastWindow.Hide(this.delay);
		}
	}

	/// <summary>
	/// The tap handler is attached only while this object is enabled.
	/// </summary>
	private void OnEnable()
	{
		if (this.tbTap != null)
		{
			this.tbTap.OnTap += new TBComponent.EventHandler<TBTap>(this.OnTap);
		}
	}

	private void OnDisable()
	{
		if (this.tbTap != null)
		{
			this.tbTap.OnTap -= new TBComponent.EventHandler<TBTap>(this.OnTap);
		}
	}

	private void OnTap(TBTap sender)
	{
		this.Hide();
	}

	private void OnClick()
	{
		this.Hide();
	}
}
