/*
 * Keeps a fixed series of local reminder notifications scheduled relative to the latest login or
 * new session, and holds the sound setting. On each login or new session, the six reminders are
 * removed by id and added again at 1, 2, 3, 5, 7 and 14 days from now, so opening the game pushes
 * them all back. Handlers are attached in OnEnable and detached in OnDisable. Incoming
 * notifications are dropped while sessionAge is below 5.
 */
using System;
using System.Collections.Generic;
using DravaRel;
using UnityEngine;
using Client.Data;

public class LanmeLinNotificationManager : StaticScript
{
	/// <summary>
	/// Each reminder has a fixed id, so HandleLogin can remove it by the same id before adding it
	/// again.
	/// </summary>
	const string DAILY_1_REMINDER_NOTIFICATION_ID        = "Daily1";
	const string DAILY_2_REMINDER_NOTIFICATION_ID        = "Daily2";
	const string DAILY_3_REMINDER_NOTIFICATION_ID        = "Daily3";
	const string DAILY_4_REMINDER_NOTIFICATION_ID        = "Daily4";
	const string WEEKLY_1_REMINDER_NOTIFICATION_ID       = "Weekly1";
	const string WEEKLY_2_REMINDER_NOTIFICATION_ID       = "Weekly2";

	/// <summary>
	/// The setting is stored as 1 or 0 and defaults to on. Setting it also mutes or unmutes all
	/// audio at once through AudioListener.volume.
	/// </summary>
	public static bool soundOn {
		get {
			return PlayerPrefs.GetInt ("GameSettings_SoundOn", 1) == 1;
		} set {
			AudioListener.volume = value ? 1 : 0;
			PlayerPrefs.SetInt("GameSettings_SoundOn", value ? 1 : 0);
		}	
	}
	
	/// <summary>
	/// Start schedules the reminders once directly, then applies the saved sound setting to the
	/// listener volume.
	/// </summary>
	void Start() 
	{
		gameObject.name = "SpaceManager";

		HandleNewSession ();
		AudioListener.volume = soundOn ? 1 : 0;
	}

	/// <summary>
	/// Each subscription here is mirrored one for one in OnDisable, so disabling the object
	/// detaches all four handlers.
	/// </summary>
	void OnEnable() {
		SessionHandler.onNewSession += HandleNewSession;
		Client.ClientManager.client.OnLogin += HandleLogin;
		LocalNotifications.OnNotification += HandleLocalNotification;
		Notifications.OnNotification += HandleRemoteNotification;		
	}
	void HandleRemoteNotification(string id, string messageBody, JSONWrapper payload) {
		// Notifications that arrive while sessionAge is below 5 are dropped here.
		if(SessionHandler.sessionAge < 5) {
			return;
		}
		
		if (WindowManager.defaultManager.isLoading || WindowManager.defaultManager.getWindowOfType<Windows.LoadingWindow>() != null) {
		} else {
			
		}
	}
	void HandleLocalNotification(string id, string messageBody, JSONWrapper payload) {
		// Applies the same sessionAge cutoff of 5 as the remote handler.
		if(SessionHandler.sessionAge < 5) {
			return;
		}
		
		if (WindowManager.defaultManager.isLoading || WindowManager.defaultManager.getWindowOfType<Windows.LoadingWindow>() != null) {
		} else {

		}
	}


	void OnDisable() {
		SessionHandler.onNewSession -= HandleNewSession;
		Client.ClientManager.client.OnLogin -= HandleLogin;
		LocalNotifications.OnNotification -= HandleLocalNotification;
		Notifications.OnNotification -= HandleRemoteNotification;
	}
	void HandleNewSession() {
		// A new session is handled exactly like a login.
		HandleLogin();
	}
	void HandleLogin() {
		// Each reminder is removed first and then added again, so the schedule counts from the
		// latest call. For example, logins on day 0 and day 4 leave the first reminder due on day
		// 5, not day 1.
		LocalNotifications.Remove (DAILY_1_REMINDER_NOTIFICATION_ID);
		LocalNotifications.Remove (DAILY_2_REMINDER_NOTIFICATION_ID);
		LocalNotifications.Remove (DAILY_3_REMINDER_NOTIFICATION_ID);
		LocalNotifications.Remove (DAILY_4_REMINDER_NOTIFICATION_ID);
		LocalNotifications.Remove (WEEKLY_1_REMINDER_NOTIFICATION_ID);
		LocalNotifications.Remove (WEEKLY_2_REMINDER_NOTIFICATION_ID);
		LocalNotifications.AddNotification (
			DAILY_1_REMINDER_NOTIFICATION_ID, 
			"Don't forget to check back for your daily reward!", 
			DateTime.Now.AddDays(1)
			);
		LocalNotifications.AddNotification (
			DAILY_2_REMINDER_NOTIFICATION_ID, 
			"You have resources waiting at your planet",
			DateTime.Now.AddDays(2)
			);
		LocalNotifications.AddNotification (
			DAILY_3_REMINDER_NOTIFICATION_ID, 
			"You have a reward waiting!",
			DateTime.Now.AddDays(3)
			);
		LocalNotifications.AddNotification (
			DAILY_4_REMINDER_NOTIFICATION_ID, 
			"You have resources waiting at your planet, build your fleet",
			DateTime.Now.AddDays(5)
			);
		LocalNotifications.AddNotification (
			WEEKLY_1_REMINDER_NOTIFICATION_ID, 
			"Your planet is full of resources, build your fleet!",
			DateTime.Now.AddDays(7)
			);
		LocalNotifications.AddNotification (
			WEEKLY_2_REMINDER_NOTIFICATION_ID, 
			"Check on your planet before your fleet is destroyed",
			DateTime.Now.AddDays(14)
			);
	}
}
