/*
 * On start, clears pending local notifications and schedules one localized reminder three days
 * ahead, with its time of day set through ChangeTime.
 */
using UnityEngine;
using System;

public class LocalPushManager : MonoBehaviour {

	void Start () {
		// Only Android and iPhone have local pushes.
		if (LocalPushes.Instance == null) return;
		LocalPushes.Instance.ClearAllPushes ();
		ScheduleNotification ();
	}

	private void ScheduleNotification() {
		var caption = Localization.Get("LocalPushCaption");
		var text = Localization.Get("LocalPushText");
		var time = DateTime.Now.ChangeTime (20, 32, 30).AddDays(3);
		LocalPushes.Instance.SchedulePush (caption, text, time, true, "push");
	}
}
