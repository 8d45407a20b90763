/*
 * Schedules local notifications either at a fixed time or after a delay in seconds, and can clear
 * all scheduled ones.
 */
using System;


    public interface ILocalPush
    {        
        void SchedulePush(string caption, string text, DateTime time, bool vibrate = false, string soundName = null);
        void SchedulePush(string caption, string text, int delaySeconds, bool vibrate = false, string soundName = null);
        void ClearAllPushes();
    }
