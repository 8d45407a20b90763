// Stand-in for ELAN (Android local notifications): sent notifications are kept in ELANManager's lists and logged; nothing is shown.
using System;
using System.Collections.Generic;
using UnityEngine;

public class ELANNotification
{
	public int ID;
	public string title;
	public string message;
	public int delay;
	/// <summary>The unit of delay: any enum whose members 0..3 are Seconds, Minutes, Hours, Days (the game's EnumTimeType); null means seconds.</summary>
	public Enum delayTypeTime;
	public bool useSound;
	public string soundName;
	public bool useVibration;

	/// <summary>When send() schedules it (local time).</summary>
	public DateTime fireDate { get; private set; }

	/// <summary>Fires at the given local time: the delay becomes the seconds from now.</summary>
	public void setFireDate(DateTime date)
	{
		delay = (int)Math.Ceiling((date - DateTime.Now).TotalSeconds);
		delayTypeTime = null;
	}

	/// <summary>Schedules a copy; an ID of 0 is first replaced by a new unique one.</summary>
	public void send()
	{
		if (ID == 0) ID = ELANManager.NewId();
		int unit = delayTypeTime == null ? 0 : Convert.ToInt32(delayTypeTime);
		double seconds = delay * (unit == 1 ? 60.0 : unit == 2 ? 3600.0 : unit == 3 ? 86400.0 : 1.0);
		var copy = (ELANNotification)MemberwiseClone();
		copy.fireDate = DateTime.Now.AddSeconds(seconds);
		ELANManager.Schedule(copy);
	}
}

public static class ELANManager
{
	/// <summary>The ids of the notifications registered or sent, for cancelling.</summary>
	public static readonly List<int> notificationIds = new List<int>();
	/// <summary>The notifications sent since the last cancel, in order.</summary>
	public static readonly List<ELANNotification> scheduled = new List<ELANNotification>();
	static int lastId;

	static ELANManager()
	{
		Engine.Resetting += () => { notificationIds.Clear(); scheduled.Clear(); lastId = 0; };
	}

	public static void addNotificationId(int id)
	{
		if (!notificationIds.Contains(id)) notificationIds.Add(id);
	}

	public static void CancelAllNotifications()
	{
		Debug.Log("Notifications cancelled: " + string.Join(", ", notificationIds));
		notificationIds.Clear();
		scheduled.Clear();
	}

	internal static int NewId()
	{
		do lastId++; while (notificationIds.Contains(lastId));
		return lastId;
	}

	internal static void Schedule(ELANNotification n)
	{
		Debug.Log("Notification " + n.ID + " \"" + n.title + "\" scheduled for " + n.fireDate.ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture));
		scheduled.RemoveAll(s => s.ID == n.ID);
		scheduled.Add(n);
		addNotificationId(n.ID);
	}
}
