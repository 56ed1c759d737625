// Stand-in for LocalNotification (Android local notifications plugin): keeps a record of the
// notifications that the game schedules and clears; shows nothing.
using System.Collections.Generic;
using UnityEngine;

public class LocalNotification
{
    public class Action
    {
    }

    public class Scheduled
    {
        public int Id;
    }

    public static readonly List<Scheduled> Notifications = new List<Scheduled>();

    public static int SendRepeatingNotification(int id, long delayMs, long timeoutMs, string title, string message, Color32 bgColor,
        bool sound = true, bool vibrate = true, bool lights = true, string bigIcon = "", string soundName = null, string channel = "default",
        params Action[] actions)
    {
        Notifications.RemoveAll(n => n.Id == id);
        Notifications.Add(new Scheduled { Id = id });
        return id;
    }

    public static void ClearNotifications()
    {
        Notifications.Clear();
    }
}
