using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WidgetTests
{
    static Sprite NewSprite(string name, float width = 100f, float height = 100f)
    {
        // The rect size becomes the sprite's pixel size, which the MultiImgae test later reads
        // back as the badge height, with the pivot centred and 100 pixels per unit.
        return Sprite.Create(new Texture2D(1, 1) { name = name }, new Rect(0f, 0f, width, height), new Vector2(0.5f, 0.5f), 100f);
    }

    static GameObject Child(string name, GameObject parent)
    {
        GameObject child = new GameObject(name);
        // Parenting matters because the widgets find parts such as img_count and Score among their
        // children.
        child.transform.SetParent(parent.transform);
        return child;
    }

    [Fact]
    public void CoinShowsTheSpriteOfItsCount()
    {
        Host.Reset(0);
        GameObject coin = new GameObject("Coin");
        SpriteRenderer render = Child("img_count", coin).AddComponent<SpriteRenderer>();
        Sprite two = NewSprite("two");
        CoinController controller = coin.AddComponent<CoinController>();
        // Only counts 1 and 2 have entries, so count 3 below exercises the missing-sprite path.
        Host.Set(controller, "coinCountSprites", new List<CoinCountSprite> { new CoinCountSprite { count = 1, sprite = NewSprite("one") }, new CoinCountSprite { count = 2, sprite = two } });
        controller.SetCount(2);
        Assert.Same(two, render.sprite);
        // A count with no entry writes a log line containing the quoted text and clears the
        // renderer's sprite rather than keeping the old one.
        Assert.Contains("null pic found", Game.Logged(() => controller.SetCount(3)));
        Assert.Null(render.sprite);
    }

    [Fact]
    public void SpritesAlternateEveryFewHundredthsAndRestartWhenEnabled()
    {
        Host.Reset(0);
        GameObject go = new GameObject("Blink");
        Image image = go.AddComponent<Image>();
        Sprite first = NewSprite("first"), second = NewSprite("second");
        Host.Set(go.AddComponent<ChangeSpriteInterval>(), "m_Sprite1", first);
        Host.Set(go.GetComponent<ChangeSpriteInterval>(), "m_Sprite2", second);
        // After 0.05 seconds the first sprite shows, and after another 0.05 the second one does.
        Host.Run(0.05f);
        Assert.Same(first, image.sprite);
        Host.Run(0.05f);
        Assert.Same(second, image.sprite);
        // Disabling and re-enabling restarts the cycle, so 0.05 seconds later the first sprite is
        // back instead of the cycle carrying on.
        go.SetActive(false);
        go.SetActive(true);
        Host.Run(0.05f);
        Assert.Same(first, image.sprite);
        // After StopChange, a full 0.1 seconds passes without the sprite changing.
        go.GetComponent<ChangeSpriteInterval>().StopChange();
        Host.Run(0.1f);
        Assert.Same(first, image.sprite);
    }

    [Fact]
    public void StateChangesPictureSizeAndScorePlace()
    {
        Host.Reset(0);
        GameObject go = new GameObject("Badge");
        Image image = go.AddComponent<Image>();
        Transform score = Child("Score", go).transform, anchor = new GameObject("Anchor").transform;
        anchor.position = new Vector3(3f, 4f, 0f);
        // StateData is a non-public nested type, so it is reached by reflection and filled into a
        // one-element array of its exact type.
        Type stateType = typeof(MultiImgae).GetNestedType("StateData", System.Reflection.BindingFlags.NonPublic);
        Array states = Array.CreateInstance(stateType, 1);
        object state = Activator.CreateInstance(stateType);
        Host.Set(state, "state", "gold");
        Host.Set(state, "source", NewSprite("gold", 128f, 64f));
        Host.Set(state, "scorePositionTransform", anchor);
        states.SetValue(state, 0);
        // The component is added and given its states while the object is inactive, and they are
        // in place before it is switched back on.
        go.SetActive(false);
        Host.Set(go.AddComponent<MultiImgae>(), "m_States", states);
        go.SetActive(true);
        go.GetComponent<MultiImgae>().ChangeStage("gold");
        Assert.Equal("gold", image.sprite.name);
        Assert.Equal(anchor.position, score.position);
        // The 128 by 64 sprite leaves the rect 64 high, so the size follows the chosen state's
        // picture.
        Assert.Equal(64f, go.GetComponent<RectTransform>().sizeDelta.y, 3);
        // An unknown state name changes nothing, so the gold sprite stays.
        go.GetComponent<MultiImgae>().ChangeStage("silver");
        Assert.Equal("gold", image.sprite.name);
    }

    [Fact]
    public void TabShowsExactlyOneOfItsObjects()
    {
        Host.Reset(0);
        GameObject tab = new GameObject("Tab"), on = Child("On", tab), off = Child("Off", tab);
        TabButton button = tab.AddComponent<TabButton>();
        Host.Set(button, "m_OnObj", on);
        Host.Set(button, "m_OffObj", off);
        button.SetOn(true);
        Assert.True(on.activeSelf && !off.activeSelf);
        button.SetOn(false);
        Assert.True(!on.activeSelf && off.activeSelf);
    }

    [Fact]
    public void TextWidthSumsTheAdvancesOfItsCharacters()
    {
        Host.Reset(0);
        Text text = new GameObject("Label").AddComponent<Text>();
        text.font = new Font("Plain");
        text.fontSize = 20;
        text.text = "Hot pot";
        // "Hot pot" has seven characters, including the space, and the expected 70 means each
        // advances 10 at size 20 in this font.
        Assert.Equal(70f, TextLenAdjust.GetTextWidth(text));
        Assert.Equal(0f, TextLenAdjust.GetTextWidth(text.font, 20, string.Empty));
    }

    [Fact]
    public void LabelsShowTheirKeysTextWithReplacementsAndChineseFonts()
    {
        Host.Reset(0);
        Environment.SetEnvironmentVariable("LANG", "en_US.UTF-8");
        Text plain = new GameObject("Best").AddComponent<Text>();
        Host.Set(plain.gameObject.AddComponent<HELocalizationText>(), "m_LocalizationKey", "kBest");
        Text custom = new GameObject("Title").AddComponent<Text>();
        custom.fontSize = 48;
        Host.Set(custom.gameObject.AddComponent<HotPotLocalizationText>(), "m_LocalizationKey", "kGameOver");
        Font small = new Font("Small"), large = new Font("Large");
        Host.Set(ElneDor<FontManager>.Instance, "m_SmallFont", small);
        Host.Set(ElneDor<FontManager>.Instance, "m_LargeFont", large);
        // The Chinese locale is set only around the single frame, during which the labels pick
        // their text and fonts, and English is restored afterwards.
        Environment.SetEnvironmentVariable("LANG", "zh_CN.UTF-8");
        Host.Frame();
        Environment.SetEnvironmentVariable("LANG", "en_US.UTF-8");
        Assert.Equal("Best", plain.text);
        Assert.Equal("Game Over", custom.text);
        // The size-48 label gets the large font, while the plain label's font is not checked.
        Assert.Same(large, custom.font);
        // Here the key is a raw string holding a {SCORE} placeholder, which ReplaceKeyInString
        // fills in.
        plain.GetComponent<HELocalizationText>().SetLocalizatronKey("Best {SCORE}!");
        plain.GetComponent<HELocalizationText>().ReplaceKeyInString("SCORE", "12");
        Assert.Equal("Best 12!", plain.text);
        custom.GetComponent<HotPotLocalizationText>().SetLocalizatronKey("kDieTip1");
        // The kDieTip1 text has no SCORE placeholder, so the replacement leaves it unchanged.
        custom.GetComponent<HotPotLocalizationText>().ReplaceKeyInString("SCORE", "12");
        Assert.Equal("The soup was too hot. Have another go!", custom.text);
    }
}
