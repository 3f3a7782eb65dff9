/*
 * Android back end for the share kit. It sends an image or app content through a Java proxy, which
 * is created on first use from the current Unity activity and registered once with the app id.
 */
using UnityEngine;

internal class HEShareKitAndroid : HEShareKitPlatform
{
	private const string kWXApp_ID = "YOUR_WECHAT_APP_ID";
	private const string kUnityActivityClassName = "com.unity3d.player.UnityPlayer";
	private AndroidJavaObject m_AndroidWeChatProxy;
	private bool m_InitCalled;

    override public void WXShareImage(string imagePath, int sceneType)
	{
		GetAndroidWeChatProxy ().Call ("sendImageToWX", imagePath, sceneType);
    }

	override public void WXShareAppContent(string title, string description, string imagePath, string url, int sceneType)
	{
        // The caller's sceneType is overwritten with 0, so app content always goes to scene 0
        // whatever was requested, while image shares keep their sceneType.
        sceneType = 0;
        // from ios: WXSceneSession = 0
		GetAndroidWeChatProxy ().Call ("sendAppToWX", title, description, imagePath, url, sceneType);
	}

	AndroidJavaObject GetAndroidWeChatProxy()
	{
		if (!m_InitCalled) {
			m_InitCalled = true;
			AndroidJavaClass unityPlayer = new AndroidJavaClass(kUnityActivityClassName);
			AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

			m_AndroidWeChatProxy = new AndroidJavaObject ("com.beltedor.sharekit.core.AndroidWeChatProxy", currentActivity);
			m_AndroidWeChatProxy.Call ("RegisterWXApi", kWXApp_ID);
		}
		return m_AndroidWeChatProxy;
	}
}
