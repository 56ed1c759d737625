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
        public long Delay;
        public long Timeout;
        public string Title;
        public string Message;
    }

    public static readonly List<Scheduled> Notifications = new List<Scheduled>();

    public static int SendRepeatingNotification(int id, long delayMs, long timeoutMs, string title, string message, Color32 bgColor,
        bool sound = true, bool vibrate = true, bool lights = true, string bigIcon = "", string soundName = null, string channel = "default",
        params Action[] actions)
    {
        Notifications.RemoveAll(n => n.Id == id);
        Notifications.Add(new Scheduled { Id = id, Delay = delayMs, Timeout = timeoutMs, Title = title, Message = message });
        return id;
    }

    public static void ClearNotifications()
    {
        Notifications.Clear();
    }
}
