using UnityEngine;
using System;

// Use this class to interop with native code
public static class HEPlatform {
	/// <summary>
	/// Static facade over the HEPlatformManager singleton, which creates the native implementation
	/// on first use.
	/// </summary>
	public static void CleanNotification()
	{
		ElneDor<HEPlatformManager>.Instance.CleanNotification ();
	}

	//Use hour
	public static void NotificationMessage(string message, int hour, bool isRepeatDay)
	{
	}

	/// <summary>
	/// Notifications the message.
	/// </summary>
	/// <param name="message">Message.</param>
	/// <param name="newDate">New date.</param>
	/// <param name="isRepeatDay">If set to <c>true</c> is repeat day.</param>
	public static void NotificationMessage(string message, DateTime newDate, bool isRepeatDay)
	{
		ElneDor<HEPlatformManager>.Instance.NotificationMessage (message, newDate, isRepeatDay);
	}

	/// <summary>
	/// Share the specified text, image and url.
	/// </summary>
	/// <param name="textToShare">Text to share.</param>
	/// <param name="imagePath">Image path.</param>
	/// <param name="urlToShare">URL to share.</param>
	public static void Share(string textToShare, string imagePath, string urlToShare)
	{
		ElneDor<HEPlatformManager>.Instance.Share (textToShare, imagePath, urlToShare);
	}

	/// <summary>
	/// Captures the screen and shares the image after a one-second delay.
	/// </summary>
	public static void ShareWithScreenshot(string textToShare, string urlToShare)
	{
		ElneDor<HEPlatformManager>.Instance.ShareWithScreenshot (textToShare, urlToShare);
	}

	/// <summary>
	/// Opens the AP p_ with identifier.
	/// </summary>
	/// <param name="appId">App identifier.</param>
	/// <param name="isInAppOpen">If set to <c>true</c> is in app open.</param>
	public static void OpenAppWithIdentifier(string appId, bool isInAppOpen)
	{
		ElneDor<HEPlatformManager>.Instance.OpenAppWithIdentifier (appId, isInAppOpen);
	}

	/// <summary>
	/// Notifications the settings.
	/// </summary>
	public static void RegistNotificationSettings()
	{
		ElneDor<HEPlatformManager>.Instance.RegistNotificationSettings ();
	}

	/// <summary>
	/// completeCallback receives the integer status that native code sends back. Empty extra button
	/// labels default to "".
	/// </summary>
	public static void ShowDialog(Action<int> completeCallback, string title, string message, string cancel, string other1 = "", string other2 = "")
	{
        ElneDor<HEPlatformManager>.Instance.ShowDialog(completeCallback, title, message, cancel, other1, other2);
	}

	public static void StartRecording()
	{
		ElneDor<HEPlatformManager>.Instance.StartRecording ();
	}

	public static void StopRecording()
	{
		ElneDor<HEPlatformManager>.Instance.StopRecording ();
	}

	public static void DisplayRecordingContent()
	{
		ElneDor<HEPlatformManager>.Instance.DisplayRecordingContent ();
	}

	/// <summary>
	/// Returns ChineseTraditional when the native language tag contains zh-Hant. Otherwise it
	/// returns Unity's system language.
	/// </summary>
	public static SystemLanguage CurrentDeviceLanguage()
	{
		return ElneDor<HEPlatformManager>.Instance.CurrentDeviceLanguage ();
	}

	public static bool IsRecordingAvailable()
	{
		return ElneDor<HEPlatformManager>.Instance.IsRecordingAvailable ();
	}
}
