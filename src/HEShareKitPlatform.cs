internal abstract class HEShareKitPlatform
{
	public abstract void WXShareImage(string imagePath, int sceneType);
	public abstract void WXShareAppContent(string title, string description, string imagePath, string url, int sceneType);
}
