using UnityEngine;

public class ShareManager : ElneDor<ShareManager>
{
    private const string kShareFileName = "share";

    /// <summary>
    /// Where the share picture is captured.
    /// </summary>
    public string GetGlobalShareFullpath()
    {
        return ElneDor<CaptureManager>.Instance.GetPhotoPath(kShareFileName);
    }

    /// <summary>
    /// Captures the screen into the share picture, then shares it on the platform with the text and link.
    /// </summary>
    public void ShareGameOver(string tip, string url)
    {
        ElneDor<CaptureManager>.Instance.CaptureScreenshot(kShareFileName, (Texture2D texture) =>
        {
            HEPlatform.Share(tip, GetGlobalShareFullpath(), url);
        });
    }

    /// <summary>
    /// Captures the screen into the share picture, then shares it with the tip and the score.
    /// </summary>
    public void ShareGameOverWechat(string tip, int score)
    {
        string description = string.Format(ElneDor<HELocalization>.Instance.Translate("kGameOverShareExt"), score);
        ElneDor<CaptureManager>.Instance.CaptureScreenshot(kShareFileName, (Texture2D texture) =>
        {
            HEShareKit.WXShareAppContent(tip, description, GetGlobalShareFullpath(), AppConfig.ShareUrl, 0);
        });
    }
}
