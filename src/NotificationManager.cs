using System;
using UnityEngine;

/// <summary>
/// Device notifications of the app: the daily reminder that a free picture is ready.
/// </summary>
public class NotificationManager : Singleton<NotificationManager> {
    // One id for the daily free reminder, so scheduling again replaces it and cancelling finds it.
    private const int dailyFreeNotificationId = 1;
    private const int secondsInDay = 24 * 60 * 60;
    [SerializeField]
    private string dailyFreeTitle = "Daily Free";
    [SerializeField]
    private string dailyFreeText = "A new free picture is ready to color!";
    private bool firstImageWasColored;

    public bool FirstImageWasColored {
        get { return firstImageWasColored; }
        set { firstImageWasColored = value; }
    }

    /// <summary>
    /// Starts at the daily free unlock time, which is kept in local time, as the notification
    /// service expects.
    /// </summary>
    public void ScheduleDailyFreeRepeatingNotification() {
        UTNotifications.Manager.Instance.ScheduleNotificationRepeating(Singleton<AppManager>.Inst.DailyFreeUnlockTime,
                secondsInDay,
                dailyFreeTitle,
                dailyFreeText,
                dailyFreeNotificationId);
    }

    public void CancelDailyFreeRepeatingNotification() {
        UTNotifications.Manager.Instance.CancelNotification(dailyFreeNotificationId);
    }

    public DateTime GetLocalStartNotificationTimeNow() {
        return DateTime.Now;
    }
}
