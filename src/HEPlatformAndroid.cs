using System;
using UnityEngine;

internal class HEPlatformAndroid : HEPlatformPlatform
{
	private const string kUnityActivityClassName = "com.unity3d.player.UnityPlayer";
	/// <summary>
	/// Must match the HEPlatformManager singleton's object name so that dialog results reach
	/// HEPlatformProxyCallback.
	/// </summary>
	private const string kCallbackGameObjectName = "(singleton) HEPlatformManager";

	private AndroidJavaObject m_AndroidPlatformProxy;

	private bool m_InitCalled;

	#region PlatformProxy Interface
    /// <summary>
    /// Clean the notification that has not yet triggered
    /// </summary>
	override public void CleanNotification()
	{
	}

	/// <summary>
	/// Notifications the message.
	/// </summary>
	/// <param name="message">Message.</param>
	/// <param name="newDate">New date.</param>
	/// <param name="isRepeatDay">If set to <c>true</c> is repeat day.</param>
	override public void NotificationMessage(string message, DateTime newDate, bool isRepeatDay)
	{	
	}

	/// <summary>
	/// Share the specified text, image and url.
	/// </summary>
	/// <param name="textToShare">Text to share.</param>
	/// <param name="imagePath">Image path.</param>
	/// <param name="urlToShare">URL to share.</param>
	override public void Share(string textToShare, string imagePath, string urlToShare)
	{
		GetAndroidPlatformProxy ().Call ("share", textToShare, imagePath, urlToShare);
	}

	/// <summary>
	/// Opens the AP p_ with identifier.
	/// </summary>
	/// <param name="appId">App identifier.</param>
	/// <param name="isInAppOpen">If set to <c>true</c> is in app open.</param>
	override public void OpenAppWithIdentifier(string appId, bool isInAppOpen)
	{
		// isInAppOpen is not passed to native code.
		GetAndroidPlatformProxy ().Call ("openAppWithIdentifier", appId);
	}

	override public void RegistNotificationSettings()
	{
	}

	override public void ShowDialog(string title, string message, string cancel, string other1, string other2)
	{
		// The trailing object name lets native code send the chosen button back.
		GetAndroidPlatformProxy ().Call ("showDialog", title, message, cancel, other1, other2, kCallbackGameObjectName);
	}

	override public void StartRecording()
	{
	}

	override public void StopRecording()
	{
	}

	override public void DisplayRecordingContent()
	{
	}

	/// <summary>
	/// This backend always reports recording as unavailable.
	/// </summary>
	override public bool IsRecordingAvailable()
	{
		return false;
	}

	override public string CurrentDeviceLanguage()
	{
		// An empty tag makes the manager fall back to Unity's system language.
		return string.Empty;
	}
	#endregion

	/// <summary>
	/// Creates the Java proxy bound to the current Unity activity on first use. Later calls reuse
	/// it.
	/// </summary>
	AndroidJavaObject GetAndroidPlatformProxy()
	{
		if (!m_InitCalled) {
			m_InitCalled = true;
			AndroidJavaClass unityPlayer = new AndroidJavaClass(kUnityActivityClassName);
			AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

			m_AndroidPlatformProxy = new AndroidJavaObject ("com.beltedor.platform.proxy.AndroidPlatformProxy", currentActivity);
		}
		return m_AndroidPlatformProxy;
	}
}
