/*
 * Android implementation of HEGspKitPlatform. It forwards each call to one Java proxy object,
 * invoking proxy methods by name through AndroidJavaObject.Call. The proxy is built lazily from
 * the current Unity activity and initialised once with the fixed key, platform and app
 * credentials. Payment calls also pass the manager's GameObject name.
 */
using UnityEngine;

internal class HEGspKitAndroid : HEGspKitPlatform
{
	private const string kUnityActivityClassName = "com.unity3d.player.UnityPlayer";
	/// <summary>
	/// Must equal the name ElneDor gives the manager object, which is "(singleton) " plus the type
	/// name.
	/// </summary>
	private const string kCallbackGameObjectName = "(singleton) HEGspKitManager";
	private const string kDcKey = "muggle_alien_prod";
	private const string kPlatform = "googleplay";
    //android
	private const string kGspAppId = "YOUR_GSP_APP_ID";
	private const string kGspAppSecret = "YOUR_GSP_APP_SECRET";

	private AndroidJavaObject m_AndroidGspProxy;
	private bool m_InitCalled;

    override public void RegisterGspModel()
	{
		// Its only effect is to force the lazy proxy creation and the one-time initGspKit call.
		GetAndroidGspProxy ();
    }

	override public void DC5(int step)
	{
		GetAndroidGspProxy ().Call ("dc5", step);
    }

	override public void DCStepOfTutorial(int step)
	{
		GetAndroidGspProxy ().Call ("dcStepOfTutorial", step);
    }

	override public void DC101(string category, string subCategory, string attachStatus)
	{
		GetAndroidGspProxy ().Call ("dc101", category, subCategory, attachStatus);
    }

	override public void ShowPayment(string validSkuListStrings)
	{
		GetAndroidGspProxy ().Call ("showPayment", validSkuListStrings, kCallbackGameObjectName);
    }

	override public void RequestPayment(string validSkuID)
	{
		GetAndroidGspProxy ().Call ("requestPayment", validSkuID, kCallbackGameObjectName);
    }

    override public void RestoreIAP()
    {
    }


	/// <summary>
	/// Passes Unity's pause state to the proxy as a background notice when paused and a foreground
	/// notice when resumed.
	/// </summary>
	override public void OnApplicationPause(bool paused)
	{
		if (paused) {
			GetAndroidGspProxy ().Call ("gspWillEnterBackground");
		} else {
			GetAndroidGspProxy ().Call ("gspWillEnterForeground");
		}
	}

	override public string GetUdid()
	{
		return GetAndroidGspProxy ().Call<string> ("getUdid");
    }

	/// <summary>
	/// The Java class and method names passed to Call must match the native proxy exactly; a
	/// mismatch shows up only at runtime.
	/// </summary>
	AndroidJavaObject GetAndroidGspProxy()
	{
		if (!m_InitCalled) {
			m_InitCalled = true;
			AndroidJavaClass unityPlayer = new AndroidJavaClass(kUnityActivityClassName);
			AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

			m_AndroidGspProxy = new AndroidJavaObject ("com.beltedor.gsp.android.proxy.AndroidGspProxy", currentActivity);
			m_AndroidGspProxy.Call ("initGspKit", kDcKey, kPlatform, kGspAppId, kGspAppSecret);
		}
		return m_AndroidGspProxy;
	}
}
