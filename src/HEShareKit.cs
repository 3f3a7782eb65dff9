/*
 * Static entry points for sharing an image or app content; both forward to the HEShareKitManager
 * singleton and pass sceneType through unchanged.
 */
using UnityEngine;

public static class HEShareKit {
	public static void WXShareImage(string imagePath, int sceneType)
	{
		ElneDor<HEShareKitManager>.Instance.WXShareImage (imagePath, sceneType);
    }

	public static void WXShareAppContent(string title, string description, string imagePath, string url, int sceneType)
	{
		ElneDor<HEShareKitManager>.Instance.WXShareAppContent (title, description, imagePath, url, sceneType);
	}
}
