/*
 * Hides the assigned window after its configured delay, triggered either by an OnClick message or
 * by a tap from the optional TBTap.
 */
using System;
using UnityEngine;

public class ButtonHideWindow : MonoBehaviour
{
	public Window window;

	public TBTap tbTap;

	public float delay;

	public void Hide()
	{
		this.window.Hide(this.delay);
	}

	/// <summary>
	/// Taps are handled only while this object is enabled.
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
