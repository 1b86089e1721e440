using UnityEngine;
using System;

public class NotificationScript : MonoBehaviour
{
    public string[] Notifications;

    void Start()
    {
        // Cancelling id 1 first keeps relaunches from stacking copies of the same reminder.
        LocalNotification.CancelNotification(1);

        // First fires after one hour (3600 s), then repeats every 24 hours (86400 s).
        // Notifications must not be empty or the index is out of range.
        LocalNotification.SendRepeatingNotification(1, 1 * 60  * 60, 24 * 60 * 60, Application.productName, Notifications[UnityEngine.Random.Range(0,Notifications.Length)], new Color32(0xff, 0x44, 0x44, 255), true, true, true, string.Empty);
    }
    #region Local Notification
    void RegisterForNotif()
    {

    }
    void ScheduleNotification()
    {

    }

    //This will be called when the Application is Unpaused or the screen is unlocked or a call is terminated 
    void OnApplicationPause(bool isPause)
    {
        if (!isPause)
        {

        }
    }
    #endregion
}
