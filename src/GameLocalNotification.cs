/*
 * Cancels all pending local notifications on start and on resume, and schedules a repeating
 * reminder for hour 20 of today whenever the app is paused.
 */
using System;
using UnityEngine;

public class GameLocalNotification : MonoBehaviour
{
	private void Awake()
	{
		CleanNotification();
	}

	private void OnApplicationPause(bool paused)
	{
		if (paused)
		{
			NotificationMessage(HESingleton<Localizatron>.Instance.Translate("kNotificationText"), 20, true);
		}
		else
		{
			CleanNotification();
		}
	}

	private void CleanNotification()
	{
		HEPlatform.CancelAllLocalNotifications();
	}

	/// <summary>
	/// Builds today's date at the given hour with minutes and seconds zero; an hour outside 0–23
	/// makes the DateTime constructor throw.
	/// </summary>
	public static void NotificationMessage(string message, int hour, bool isRepeatDay)
	{
		int year = System.DateTime.Now.Year;
		int month = System.DateTime.Now.Month;
		int day = System.DateTime.Now.Day;
		System.DateTime dateTime = new System.DateTime(year, month, day, hour, 0, 0);
		NotificationMessage(message, dateTime, isRepeatDay);
	}

	public static void NotificationMessage(string message, System.DateTime newDate, bool isRepeatDay)
	{
		// Times already past are dropped, so pausing after 20:00 schedules nothing.
		if (newDate > System.DateTime.Now)
		{
			HEPlatform.ScheduleLocalNotification(message, newDate, isRepeatDay);
		}
	}
}
