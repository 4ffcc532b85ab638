/*
 * Schedules and cancels local reminder notifications through a native Android notification class
 * reached with AndroidJavaClass. InitMessagePush creates one persistent object carrying this
 * component. When the app is paused, the component schedules nine messages spread over three days;
 * when it resumes or wakes, it cancels all pending ones. Native calls are skipped in the macOS
 * editor, and a failing call is logged as a warning rather than thrown.
 */
using UnityEngine;
using System;

//利用android api中的alarm消息定时弹出内容
public class MessagePushController : MonoBehaviour
{
    private static MessagePushController instance;

    public MessagePushController ()
    {
    }

    /// <summary>
    /// Inits the message push, be sure run this method in main thread.
    /// </summary>
    public static MessagePushController InitMessagePush ()
    {
        // DontDestroyOnLoad keeps the single instance alive across scene loads, so later calls
        // return the same component.
        if (instance == null) {
            var go = new GameObject ("_MessagePushController_");
            instance = go.AddComponent<MessagePushController> ();
            DontDestroyOnLoad (go);
        }
        return instance;
    }

    //time is in once day
    public static void NotificationMessage (string message, int hour, bool isRepeatDay)
    {
        var year = DateTime.Now.Year;
        var month = DateTime.Now.Month;
        var day = DateTime.Now.Day;
        // hour must be 0 to 23 or the DateTime constructor throws; an hour already past today is
        // dropped by the overload below.
        var newDate = new DateTime (year, month, day, hour, 0, 0);
        NotificationMessage (message, newDate, isRepeatDay);
    }

    public static void NotificationMessage (string message, DateTime newDate, bool isRepeatDay)
    {
        // Only future times are scheduled; the delay passed on is whole seconds from now,
        // truncated by the int cast.
        if (newDate > DateTime.Now && Application.platform != RuntimePlatform.OSXEditor) {
            var clazz = new AndroidJavaClass ("com.renlaro.notification.NotificationService");
            try {
                clazz.CallStatic ("addNotificationSinceNow", "Polygon Switch", message, (int)(newDate - DateTime.Now).TotalSeconds, isRepeatDay);
            } catch (Exception ex) {
                Debug.LogWarning ("call android native notification failed:" + ex.ToString ());
            }
            // The Java class handle is disposed whether or not the call failed.
            clazz.Dispose ();
        }
    }


    void Awake ()
    {
        // Clearing on wake removes reminders still pending from an earlier pause.
        CleanNotification ();
    }

    void OnApplicationPause (bool paused)
    {
        Debug.Log ("app pause");

        if (paused) {
            var now = DateTime.Now;
            // Today at 09:00 plus one day gives tomorrow at 09:00. The later dates are based on
            // that, so they fall 3 and 5 days after today.
            var notificationTime = new DateTime (now.Year, now.Month, now.Day, 9, 0, 0);
            notificationTime = notificationTime.AddDays (1);
            var notificationTime1 = notificationTime.AddDays (2);
            var notificationTime2 = notificationTime.AddDays (4);
            //当天
            NotificationMessage (
                "Don't hesitate! you can do better!",
                notificationTime,
                false);

            // Each of the three days gets messages at 09:00, 13:00 (+4 h) and 20:00 (+7 h).
            notificationTime = notificationTime.AddHours (4);
            NotificationMessage (
                "try and try better!",
                notificationTime,
                false);


            notificationTime = notificationTime.AddHours (7);
            NotificationMessage (
                "challenges here! No idea how hard it can be !",
                notificationTime,
                false);

            //两天后
            NotificationMessage (
                "it's not so hard if you concentrate~ :)",
                notificationTime1,
                false);

            notificationTime1 = notificationTime1.AddHours (4);
            NotificationMessage (
                "Come and Challenge yourself , Get a new best score!！",
                notificationTime1,
                false);

            notificationTime1 = notificationTime1.AddHours (7);
            NotificationMessage (
                "Wow~~ , Let's concentrate!",
                notificationTime1,
                false);

            //4天后
            NotificationMessage (
                "tap~tap~tap,never feel sad~",
                notificationTime2,
                false);

            notificationTime2 = notificationTime2.AddHours (4);
            NotificationMessage (
                "How many levels you've completed?",
                notificationTime2,
                false);

            notificationTime2 = notificationTime2.AddHours (7);
            NotificationMessage (
                "they've got a higher best score!",
                notificationTime2,
                false);

        } else {
            // Returning to the app cancels every pending reminder; the next pause schedules them
            // again.
            CleanNotification ();
        }
    }

    private void CleanNotification ()
    {
        if (Application.platform != RuntimePlatform.OSXEditor) {
            var clazz = new AndroidJavaClass ("com.renlaro.notification.NotificationService");
            try {
                clazz.CallStatic ("cancelAll");
            } catch (Exception ex) {
                Debug.LogWarning ("cancel android native notification failed:" + ex.ToString ());
            }
            clazz.Dispose ();
        }
    }
}
