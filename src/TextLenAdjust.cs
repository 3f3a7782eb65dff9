/*
 * Measures a string's unwrapped width by summing each character's advance at the given font size
 * and style. The Text overload reads those values from the component. Empty text gives 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextLenAdjust
{
    /// <summary>
    /// 获取文本控件的还长度
    /// </summary>
    /// <param name="textComponent"></param>
    /// <returns></returns>
    public static float GetTextWidth(Text textComponent)
    {
        return GetTextWidth(textComponent.font, textComponent.fontSize, textComponent.text, textComponent.fontStyle);
    }

    /// <summary>
    /// 获取字符串在、某种字体、某变大小时的宽度
    /// </summary>
    /// <param name="font">字体</param>
    /// <param name="fontSize">文本变大小(为渲染大小，设置rectTransform宽度为0时也会自动采用这个宽度，此时获取到的这段文本应为没有换行时的长度)</param>
    /// <param name="text">文本内容</param>
    /// <param name="style">字体样式</param>
    /// <returns></returns>
    public static float GetTextWidth(Font font, int fontSize, string text, FontStyle style = FontStyle.Normal)
    {
        float _TextWidth = 0;

        //此处固定了是渲染那个大小
        font.RequestCharactersInTexture(text, fontSize, style);

        CharacterInfo characterInfo;
        foreach (char c in text)
        {
            // GetCharacterInfo finds only glyphs already in the font texture, which is why
            // RequestCharactersInTexture runs first with the same size and style.
            font.GetCharacterInfo(c, out characterInfo, fontSize, style);
            // Advance is the step to the next glyph's origin, so the sum includes spacing but no
            // wrapping.
            _TextWidth += characterInfo.advance;
        }

        return _TextWidth;
    }
}
