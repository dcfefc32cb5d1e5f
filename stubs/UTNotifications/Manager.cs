// Stand-in for the device's local notifications, used by the project's NotificationManager and by
// DailyFreePopUpController.cs: the list of scheduled notifications (scheduling an id again
// replaces it, cancelling removes it), each change printed.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace UTNotifications
{
    public class ScheduledNotification
    {
        public int Id { get; internal set; }
        public DateTime TriggerDateTime { get; internal set; }
        public int IntervalSeconds { get; internal set; }
        public string Title { get; internal set; }
        public string Text { get; internal set; }
    }

    public class Manager
    {
        public static readonly Manager Instance = new Manager();

        private readonly List<ScheduledNotification> scheduled = new List<ScheduledNotification>();

        private Manager() { }

        public bool Initialized { get; private set; }

        public bool WillHandleReceivedNotifications { get; private set; }

        /// <summary>The notifications waiting on the device, in the order they were scheduled.</summary>
        public IReadOnlyList<ScheduledNotification> Scheduled
        {
            get { return scheduled.AsReadOnly(); }
        }

        public void Initialize(bool willHandleReceivedNotifications)
        {
            if (!Initialized)
            {
                Debug.Log("Notifications: ready");
            }
            Initialized = true;
            WillHandleReceivedNotifications = willHandleReceivedNotifications;
        }

        public void ScheduleNotificationRepeating(DateTime triggerDateTime, int intervalSeconds, string title, string text, int id)
        {
            scheduled.RemoveAll(n => n.Id == id);
            // Nothing ever fires in this stub: the entry only waits in the list. The device would
            // show the notification at the trigger time and then again at each interval.
            scheduled.Add(new ScheduledNotification {
                Id = id, TriggerDateTime = triggerDateTime, IntervalSeconds = intervalSeconds, Title = title, Text = text
            });
            Debug.Log(string.Format(CultureInfo.InvariantCulture, "Notifications: #{0} \"{1}\" scheduled at {2:yyyy-MM-dd HH:mm:ss}, every {3} s",
                id, title, triggerDateTime, intervalSeconds));
        }

        public void CancelNotification(int id)
        {
            if (scheduled.RemoveAll(n => n.Id == id) > 0)
            {
                Debug.Log("Notifications: #" + id + " cancelled");
            }
        }
    }
}
