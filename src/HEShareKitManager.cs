internal class HEShareKitManager : ElneDor<HEShareKitManager>
{
	private HEShareKitPlatform m_Impl;
	private bool m_Initialized;

	// Android
	private HEShareKitPlatform GetImpl()
	{
	    if (!m_Initialized) {
	        m_Initialized = true;
	        m_Impl = new HEShareKitAndroid();
	    }
	    return m_Impl;
	}

	public void WXShareImage(string imagePath, int sceneType)
	{
		GetImpl ().WXShareImage (imagePath, sceneType);
	}

	public void WXShareAppContent(string title, string description, string imagePath, string url, int sceneType)
	{
		GetImpl ().WXShareAppContent (title, description, imagePath, url, sceneType);
	}
}
