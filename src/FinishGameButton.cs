/*
 * Subscribes to an optional TBFingerDown in Start and unsubscribes in OnDestroy. Each finger-down
 * calls the revive manager's HideAndShowFinishWindow.
 */
using System;
using UnityEngine;

public class FinishGameButton : MonoBehaviour
{
	public TBFingerDown tbTap;

	private void Start()
	{
		if (this.tbTap != null)
		{
			this.tbTap.OnFingerDown += new TBComponent.EventHandler<TBFingerDown>(this.OnTap);
		}
	}

	private void OnTap(TBFingerDown sender)
	{
		ReviveManager.Instance.HideAndShowFinishWindow();
	}

	private void OnDestroy()
	{
		if (this.tbTap != null)
		{
			this.tbTap.OnFingerDown -= new TBComponent.EventHandler<TBFingerDown>(this.OnTap);
		}
	}
}
