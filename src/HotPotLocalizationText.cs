using UnityEngine;
using UnityEngine.UI;
using System;

public class HotPotLocalizationText : MonoBehaviour
{
    [SerializeField]
    string m_LocalizationKey = string.Empty;

    private Text m_Text;
    private int m_FontSize;
	
	void Start ()
    {
        m_Text = GetComponent<Text>();
        // Runs before the font size is read. An empty key keeps the text set in the editor.
        SetLocalizatronKey(m_LocalizationKey);
        m_FontSize = m_Text.fontSize;

        if (ElneDor<FontManager>.Instance.HasCustomFont())
        {
            // The replacement font is chosen by the label's original size.
            m_Text.font = ElneDor<FontManager>.Instance.ChooseFont(m_FontSize);
        }
	}

    public void SetLocalizatronKey(string key, string replaceStrKey = null, string newStr = null)
    {
        // Called before Start, the key is dropped, not stored.
        if (m_Text == null)
        {
            Debug.LogWarning("Miss Component for Text!!");
            return;
        }
        // Empty keys are ignored; a null key throws here.
        if (key.Length <= 0)
        {
            return;
        }

        m_LocalizationKey = key;
        m_Text.text = ElneDor<HELocalization>.Instance.Translate(m_LocalizationKey, replaceStrKey, newStr);
    }

    /// <summary>
    /// Translates afresh from the stored key, so each call fills only one placeholder and earlier
    /// replacements are lost. A null newStr removes the placeholder.
    /// </summary>
    public void ReplaceKeyInString(string replaceStrKey, string newStr = null)
    {

        string text = ElneDor<HELocalization>.Instance.Translate(m_LocalizationKey, null, null);
        if (replaceStrKey != null && replaceStrKey.Length > 0)
        {
            if (newStr == null)
            {
                newStr = string.Empty;
            }
            text = text.Replace("{" + replaceStrKey + "}", newStr);
        }
        m_Text.text = text;
    }
}
