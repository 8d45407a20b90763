/*
 * Push registration source: after Init, two events report registration success or failure, each
 * passing the sender and a string.
 */
using System;


    public interface IPushNotification
    {
        event Action<IPushNotification, string> RegisteredForPushNotificationEvent;
        
        event Action<IPushNotification, string> RegisterForPushNotificationFailedEvent;
    
        void Init();
    }
