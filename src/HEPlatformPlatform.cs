/*
 * Abstract contract for the back ends used by HEPlatformManager. It covers notifications, sharing,
 * opening another app, dialogs, screen recording and the device language.
 */
using System;

internal abstract class HEPlatformPlatform
{
	public abstract void CleanNotification();
	public abstract void NotificationMessage(string message, DateTime newDate, bool isRepeatDay);
	public abstract void Share(string textToShare, string imagePath, string urlToShare);
	public abstract void OpenAppWithIdentifier(string appId, bool isInAppOpen);
	public abstract void RegistNotificationSettings();
	/// <summary>
	/// There is no callback parameter; the chosen button comes back asynchronously through the
	/// manager's HEPlatformProxyCallback.
	/// </summary>
	public abstract void ShowDialog(string title, string message, string cancel, string other1, string other2);

    public abstract void StartRecording();
    public abstract void StopRecording();
    public abstract void DisplayRecordingContent();
    public abstract bool IsRecordingAvailable();

	/// <summary>
	/// Returns a raw language string that the manager maps to SystemLanguage.
	/// </summary>
	public abstract string CurrentDeviceLanguage ();
}
