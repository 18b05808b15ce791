// Plain stand-in for the phone's notification service (the Etcetera plug-in): it keeps the list
// of scheduled notifications and logs each call; nothing is shown.
using System.Collections.Generic;
using UnityEngine;

public static class EtceteraAndroid
{
	public static readonly Dictionary<int, string> scheduled = new Dictionary<int, string>();
	static int lastId;

	public static int scheduleNotification(long secondsFromNow, string title, string subtitle, string tickerText, string extraData)
	{
		int id = ++lastId;
		scheduled[id] = secondsFromNow + "s " + title + subtitle;
		Debug.Log("notification " + id + " in " + secondsFromNow + " s: " + title + subtitle);
		return id;
	}

	public static void cancelNotification(int notificationId)
	{
		scheduled.Remove(notificationId);
		Debug.Log("notification " + notificationId + " cancelled");
	}
}
