using UnityEngine;

/// <summary>
/// Chinese labels take the fonts set here, chosen by the label's size.
/// </summary>
public class FontManager : ElneDor<FontManager>
{
    private const int kLargeFontSize = 40;

    [SerializeField]
    private Font m_SmallFont;
    [SerializeField]
    private Font m_LargeFont;

    public bool HasCustomFont()
    {
        SystemLanguage language = HEPlatform.CurrentDeviceLanguage();
        bool needsOwnFont = language == SystemLanguage.ChineseSimplified || language == SystemLanguage.ChineseTraditional;
        return needsOwnFont && m_SmallFont != null && m_LargeFont != null;
    }

    public Font ChooseFont(int fontSize)
    {
        return fontSize >= kLargeFontSize ? m_LargeFont : m_SmallFont;
    }
}
