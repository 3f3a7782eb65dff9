/*
 * Singleton MonoBehaviour behind HEPlatform that forwards notifications, sharing, app opening,
 * dialogs, screen recording and language queries to a lazily created Android platform object. It
 * adds steps of its own: an hour-only notification becomes today's date at that hour, a screenshot
 * share captures the screen and shares the file after a delay, and the raw language string is
 * mapped to SystemLanguage. Dialog results arrive through HEPlatformProxyCallback as a
 * "command,status" string and reach the stored callback.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

internal class HEPlatformManager : ElneDor<HEPlatformManager>
{
    private HEPlatformPlatform m_Impl;

    private bool m_Initialized;
	private Action<int> m_DialogCompleteCallback;

	// Android
	private HEPlatformPlatform GetImpl()
	{
	    if (!m_Initialized) {
	        m_Impl = new HEPlatformAndroid();
	        m_Initialized = true;
	        return m_Impl;
	    }
	    return m_Impl;
	}

	#region User Interaction
	public void CleanNotification () {
        GetImpl().CleanNotification();
		
	}

	public void NotificationMessage(string message, int hour, bool isRepeatDay)
	{
        int year = DateTime.Now.Year;
        int month = DateTime.Now.Month;
        int day = DateTime.Now.Day;
		// Uses today's date with minutes and seconds set to zero, even if that hour has already
		// passed. An hour outside 0 to 23 makes the DateTime constructor throw.
		DateTime newDate = new DateTime (year, month, day, hour, 0, 0);

        NotificationMessage(message, newDate, isRepeatDay);
	}

	public void NotificationMessage(string message, DateTime newDate, bool isRepeatDay)
	{
        GetImpl().NotificationMessage(message, newDate, isRepeatDay);
    }

	public void Share(string textToShare, string imagePath, string urlToShare)
	{
		GetImpl ().Share (textToShare, imagePath, urlToShare);
    }

	public void ShareWithScreenshot(string textToShare, string urlToShare)
	{
		Application.CaptureScreenshot ("Screenshot.png");
		this.StartCoroutine (ScreenshotCompleteToShare (textToShare, urlToShare));
    }

	public void OpenAppWithIdentifier(string appId, bool isInAppOpen)
	{
		GetImpl ().OpenAppWithIdentifier (appId, isInAppOpen);
	}
	
	public void RegistNotificationSettings()
	{
		GetImpl ().RegistNotificationSettings ();
	}

	IEnumerator ScreenshotCompleteToShare(string textToShare, string urlToShare)
	{
		// The one-second wait gives the capture started in ShareWithScreenshot time to be written
		// before its path under persistentDataPath is shared.
		yield return new WaitForSeconds(1);
		string shareToImage = Application.persistentDataPath + "/Screenshot.png";

		Share (textToShare, shareToImage, urlToShare);
    }

	/*输入为dialog文案 参数
	 */
	public void ShowDialog(Action<int> completeCallback, string title, string message, string cancel, string other1, string other2)
	{
	    m_DialogCompleteCallback = completeCallback;
		GetImpl().ShowDialog(title, message, cancel, other1, other2);
	}

    /*调用录屏开始功能
     * */
	public void StartRecording()
	{
	    GetImpl().StartRecording();
	}

	/*结束录屏
	*/
	public void StopRecording()
	{
	    GetImpl().StopRecording();
	}

	/* 展示录屏内容
	 */
	public void DisplayRecordingContent()
	{
	    GetImpl().DisplayRecordingContent();
	}

	/*判断录屏是否可用
	 *return : boolean - 是否可用
	*/
	public bool IsRecordingAvailable()
	{
		return GetImpl().IsRecordingAvailable();
	}

	/// <summary>
	/// Current the device language.
	/// </summary>
	/// <returns>The device language.</returns>
	public SystemLanguage CurrentDeviceLanguage()
	{
		string localLanguage = GetImpl ().CurrentDeviceLanguage ();
		Debug.Log ("GetImpl ().CurrentDeviceLanguage() " + localLanguage);

		// Only a tag containing "zh-Hant" maps to ChineseTraditional. The Android implementation
		// returns an empty string, so there the result always falls back to
		// Application.systemLanguage.
		if (localLanguage.Contains ("zh-Hant")) {
			return SystemLanguage.ChineseTraditional;
		}

		return Application.systemLanguage;
	}
	#endregion

	public void HEPlatformProxyCallback(string msg)
	{
        string[] msgData = msg.Split(',');
        string command = msgData[0];
        string status = msgData[1];

		if (command == "dialog" && m_DialogCompleteCallback != null) {
			// For example, "dialog,1" calls the callback with 1. The callback is not cleared, so
			// it stays in place until ShowDialog stores another.
			m_DialogCompleteCallback.Invoke (int.Parse(status));
		}

        Debug.Log(command + "," + status);
	}
}
