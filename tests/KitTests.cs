/*
 * Checks the capture, game kit, analytics, payment, platform and WeChat share wrappers by what
 * they leave behind: texture callbacks, files on disk, console output caught with Game.Logged, and
 * callback arguments. Most tests call Host.Reset(0) and build only what they need. The last test
 * starts the full scene and switches the locale to Chinese around GameOver.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class KitTests
{
    /// <summary>
    /// Registers a callback that keeps the texture, runs for the given seconds, and returns
    /// whatever arrived. Null means the callback never fired or passed null.
    /// </summary>
    static Texture2D Captured(Action<CaptureManager.CaptureCallBack> capture, float seconds)
    {
        Texture2D result = null;
        capture(texture => result = texture);
        Host.Run(seconds);
        return result;
    }

    [Fact]
    public void CaptureWritesTheScreenAndReadsItBack()
    {
        Host.Reset(0);
        // Gives the empty scene a camera tagged MainCamera before capturing.
        new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        CaptureManager capture = ElneDor<CaptureManager>.Instance;
        // The file is deleted first, so the File.Exists check below proves that this capture wrote
        // it.
        File.Delete(capture.GetPhotoPath("capture"));
        Texture2D shot = Captured(done => capture.CaptureScreenshot("capture", done), 0.02f);
        Assert.Equal(Screen.width, shot.width);
        Assert.True(File.Exists(capture.GetPhotoPath("capture")));
        Assert.Equal(Screen.height, Captured(done => capture.SaveScreenshot("saved", done), 1.1f).height);
        File.Delete(capture.GetPhotoPath("missing"));
        // The completion coroutine is started directly for a file that was just deleted, and the
        // callback is expected to get null.
        Assert.Null(Captured(done => capture.StartCoroutine(capture.OnCaptureScreenshotComplete(0f, "missing", done)), 0.02f));
    }

    [Fact]
    public void GameKitSignsInTheLocalUserAndReportsScores()
    {
        // A new process has not initialised the kit yet.
        System.Reflection.FieldInfo initCalled = typeof(HEGameKitManager).GetField("m_InitCalled", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
        initCalled.SetValue(null, false);
        Host.Reset(0);
        HEGameKit.InitGameKitModel();
        Assert.Equal("Local User", HEGameKit.GetLocalUserData().UserName);
        // m_InitCalled is static, so it is cleared again here and Game.Start initialises the kit
        // itself instead of finding it already done.
        initCalled.SetValue(null, false);
        Game.Start();
        Assert.Equal("Local User", HEGameKit.GetLocalUserData().UserName);
        HEGameKit.ReportScore(42, AppConfig.leaderboardID);
    }

    [Fact]
    public void GspKitLogsAnalyticsAnswersUnpaidAndKeepsItsUdid()
    {
        Host.Reset(0);
        // DC101 echoes its three arguments, so the empty third one leaves a trailing comma and
        // space.
        Assert.Contains("dc101(ads, hit_video_ads, )", Game.Logged(() => HEGspKit.DC101("ads", "hit_video_ads", string.Empty)));
        bool paid = true;
        string sku = null;
        // Payment is answered at once as unpaid, with the requested product id passed back.
        HEGspKit.RequestPayment(AppConfig.ShopIap1, (success, order) => { paid = success; sku = order; });
        Assert.False(paid);
        Assert.Equal(AppConfig.ShopIap1, sku);
        Assert.NotEmpty(HEGspKit.GetUdid());
    }

    [Fact]
    public void PlatformSharesWithAndWithoutAScreenshotAndShowsDialogs()
    {
        Host.Reset(0);
        Assert.Contains(".share(text, /tmp/a.png, url)", Game.Logged(() => HEPlatform.Share("text", "/tmp/a.png", "url")));
        string shot = Path.Combine(Application.persistentDataPath, "Screenshot.png");
        File.Delete(shot);
        string log = Game.Logged(() =>
        {
            HEPlatform.ShareWithScreenshot("text", "url");
            Host.Run(1.1f);
        });
        // The screenshot goes to persistentDataPath/Screenshot.png, and that path is what gets
        // shared.
        Assert.Contains(".share(text, " + Application.persistentDataPath + "/Screenshot.png, url)", log);
        Assert.True(File.Exists(shot));
        int pressed = -1;
        // ShowDialog calls back at once with button 0.
        HEPlatform.ShowDialog(button => pressed = button, "title", "message", "cancel");
        Assert.Equal(0, pressed);
    }

    [Fact]
    public void WechatSharesInTheSessionScene()
    {
        Host.Reset(0);
        // The 1 passed in is logged as 0.
        Assert.Contains("sendAppToWX(title, text, /tmp/a.png, url, 0)", Game.Logged(() => HEShareKit.WXShareAppContent("title", "text", "/tmp/a.png", "url", 1)));
    }

    [Fact]
    public void ChineseResultsShareTheScreenOnWechat()
    {
        Game.Start();
        // The Chinese locale is set only around GameOver, and English is restored straight after
        // so later steps and tests see English.
        Environment.SetEnvironmentVariable("LANG", "zh_CN.UTF-8");
        Game.Data.Score = 21;
        // Marks the score-10 achievement as already announced, so a score of 21 goes straight to
        // the results instead of the achievement popup.
        PlayerPrefs.SetInt("AchievementAnnounced_achievement_score_10", 1);
        Game.UI.GameOver();
        Environment.SetEnvironmentVariable("LANG", "en_US.UTF-8");
        // GameObject.Find finds only active objects, so null means the share button is hidden or
        // absent while the WeChat button is used.
        Assert.Null(Game.Find("btnShare"));
        Assert.True(Game.Find("ShareEffect").activeSelf);
        string path = ElneDor<ShareManager>.Instance.GetGlobalShareFullpath();
        File.Delete(path);
        string log = Game.Logged(() =>
        {
            Host.Click("btnWechat");
            Host.Frame();
        });
        Assert.Contains("sendAppToWX(Chopstick master! Nothing escapes you.,  I picked up 21 bites from the hot pot!, " + path + ", " + AppConfig.ShareUrl + ", 0)", log);
        Assert.True(File.Exists(path));
        Assert.Null(Game.Find("ShareEffect"));
    }
}
