/*
 * Schedules Android local notifications through ELANNotification and ELANManager, and keeps the
 * IDs of sent notifications in PlayerPrefs as one '|'-joined string. The constructor feeds the
 * stored IDs back into ELANManager. Each SchedulePush fills the single shared notification with
 * SetUp, sets either a fire date or a delay in seconds, and calls Send, which records the ID.
 * ClearAllPushes cancels everything and empties the stored list.
 */
using System;
using UnityEngine;

public class AndroidLocalPush : ILocalPush
{
    private const string NOTIFICATIONS_ANDROID = "NOTIFICATIONS_ANDROID";
    /// <summary>
    /// Send puts a separator before each ID, so the stored text looks like "|3|7" and splitting it
    /// gives an empty first entry.
    /// </summary>
    private string NotificationsIds
    {
        get { return PlayerPrefs.GetString(NOTIFICATIONS_ANDROID, string.Empty); }
        set { PlayerPrefs.SetString(NOTIFICATIONS_ANDROID, value); }
    }

    private ELANNotification localNotification;

	public AndroidLocalPush ()
	{
	    localNotification = new ELANNotification();

        // An empty value splits into one empty string, which the loop skips. int.Parse throws on
        // any entry that is not a number.
        string[] notifications = NotificationsIds.Split('|');

        foreach (string id in notifications)
        {
            if (string.IsNullOrEmpty(id))
                continue;
            ELANManager.addNotificationId(int.Parse(id));
        }
	}

    public void SchedulePush(string caption, string text, DateTime time, bool vibrate = false, string soundName = null)
    {
        SetUp(caption, text, vibrate, soundName);

        localNotification.setFireDate(time);

        Send();
    }

    public void SchedulePush(string caption, string text, int delaySeconds, bool vibrate = false, string soundName = null)
    {
        SetUp(caption, text, vibrate, soundName);

        localNotification.delayTypeTime = EnumTimeType.Seconds;
        localNotification.delay = delaySeconds;

        Send();
    }

    private void Send()
    {
        localNotification.send();

        // The ID is appended after send() runs, so the stored ID is whatever the notification
        // holds at that point.
        NotificationsIds = NotificationsIds + "|" + localNotification.ID;        
    }

    private void SetUp(string caption, string text, bool vibrate, string soundName)
    {
        // Resetting the ID stops each push from starting with the previous push's ID.
        localNotification.ID = 0;
        localNotification.title = caption;
        localNotification.message = text;

        // Sound is turned on only when a sound name is given. A null or empty name turns it off.
        localNotification.useSound = !string.IsNullOrEmpty(soundName);
        localNotification.soundName = soundName;
        localNotification.useVibration = vibrate;

        
    }

    public void ClearAllPushes()
    {
        ELANManager.CancelAllNotifications();
        NotificationsIds = string.Empty;
    }
}
