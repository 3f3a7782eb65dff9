/*
 * Drives the UI director and its screens in a started scene. It checks which screens are active,
 * the popup count, the time scale, labels and buttons. UIDirectorTests cover screen switching,
 * popup counting, the background's show count and fade, the game-over sequence, achievements,
 * Escape, the bonus score, tutorials and the login reward. GameOverTests open the results screen
 * through Results and check its labels, buttons, gacha cost, gift timer, video reward and gift
 * amounts. Closing clicks take effect only after a frame, so several tests assert that a screen is
 * still shown before Host.Frame.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Type = UIDirector.UIType;

public class UIDirectorTests
{
    [Fact]
    public void ScreensSwitchOneAtATimeAndBackSwapsTheLastTwo()
    {
        Game.Start();
        Game.UI.ShowUI(Type.MainMenuUI);
        Assert.True(Game.Shown(Type.MainMenuUI));
        Assert.False(Game.Shown(Type.InGameUI));
        // Back swaps the current screen with the one before it, so two Backs return to the main
        // menu.
        Game.UI.Back();
        Assert.True(Game.Shown(Type.InGameUI));
        Assert.False(Game.Shown(Type.MainMenuUI));
        Game.UI.Back();
        Assert.Equal(Type.MainMenuUI, Game.UI.curUIType);
        Game.UI.HideUI(Type.MainMenuUI);
        Assert.Equal(Type.None, Game.UI.curUIType);
    }

    [Fact]
    public void PopupsAreCountedAndInGamePopupsCountTwice()
    {
        Game.Start();
        // A popup counts one and an in-game popup counts two, giving 3. Hiding GachaUI a second
        // time leaves the count at 0 rather than below.
        Game.UI.ShowPopup(Type.GachaUI);
        Game.UI.ShowInGamePopup(Type.PausePopup);
        Assert.Equal(3, Game.UI.popupCount);
        Game.UI.HideInGamePopup(Type.PausePopup);
        Game.UI.HidePopup(Type.GachaUI);
        Game.UI.HidePopup(Type.GachaUI);
        Assert.Equal(0, Game.UI.popupCount);
        Assert.False(Game.Shown(Type.GachaUI));
    }

    [Fact]
    public void BackgroundStaysUntilTheLastHideHasFadedOut()
    {
        Game.Start();
        GameObject background = Game.UI.background;
        // Shows and hides are counted. Two shows and one hide keep the background up, and a second
        // hide followed at once by a show keeps it up too.
        Game.UI.ShowBackground();
        Game.UI.ShowBackground();
        Game.UI.HideBackground();
        Host.Run(1f);
        Assert.True(background.activeSelf);
        Game.UI.HideBackground();
        Game.UI.ShowBackground();
        Host.Run(1f);
        Assert.True(background.activeSelf);
        // The last hide fades the background out: still active at 0.4 s and inactive by 0.6 s.
        Game.UI.HideBackground();
        Host.Run(0.4f);
        Assert.True(background.activeSelf);
        Host.Run(0.2f);
        Assert.False(background.activeSelf);
    }

    [Fact]
    public void GameOverOffersReviveThenAppraiseThenTheResults()
    {
        Game.Start();
        // With this first-launch date, a score of 3 gets the revive offer and a score of 0 the
        // appraise popup. Once Appraised is set, the results screen shows.
        PlayerPrefs.SetString("FirstLaunchDate", "2000-01-01");
        Game.Data.Score = 3;
        Game.UI.GameOver();
        Assert.True(Game.Shown(Type.RevivePopup));
        Game.Data.Score = 0;
        Game.UI.GameOver();
        Assert.True(Game.Shown(Type.AppraisePopup));
        PlayerPrefs.SetInt("Appraised", 1);
        Game.UI.GameOver();
        Assert.True(Game.Shown(Type.GameOverUI));
    }

    [Fact]
    public void AReachedAchievementIsAnnouncedOnceBeforeTheResults()
    {
        Game.Start();
        // A score of 12 reaches the score-10 achievement, which is logged at 100% and announced by
        // name.
        Game.Data.Score = 12;
        string log = Game.Logged(() => Game.UI.GameOver());
        Assert.True(Game.Shown(Type.NewAchievementPopup));
        Assert.Equal("Hungry", Game.Find("Name").GetComponent<Text>().text);
        Assert.Contains("Achievement achievement_score_10: 100%", log);
        Assert.True(Host.Click("btnOk"));
        // A second click on OK before the frame must not release the background twice. The count
        // is 1 afterwards, and nothing is left to announce.
        Host.Click("btnOk");
        Host.Frame();
        Assert.Equal(1, Game.Field<int>(Game.UI, "m_BackgroundRefCount"));
        Assert.False(Game.Shown(Type.NewAchievementPopup));
        Assert.True(Game.Shown(Type.GameOverUI));
        Assert.Empty(ElneDor<GameAchievement>.Instance.GetFirstCompleteArchievement());
    }

    [Fact]
    public void EscapePausesThePlayUnlessAPopupIsOpen()
    {
        Game.Start();
        Game.UI.ShowPopup(Type.FirstMissPopup);
        // The first Escape only closes the open popup. The second pauses: time stops, and the
        // pause popup is counted twice as an in-game popup.
        Host.Press(KeyCode.Escape);
        Host.Run(0.1f);
        Assert.False(Game.Shown(Type.FirstMissPopup));
        Assert.False(Game.Shown(Type.PausePopup));
        Host.Press(KeyCode.Escape);
        Host.Frame();
        Assert.True(Game.Shown(Type.PausePopup));
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(2, Game.UI.popupCount);
        Assert.True(Game.Find("btnPause").activeSelf);
        Assert.False(Game.Find("btnBuyGold").GetComponent<Button>().interactable);
    }

    [Fact]
    public void DeliciousAddsFourAndShowsIt()
    {
        Game.Start();
        GameObject delicious = Game.Find("Delicious");
        delicious.GetComponent<AddFourScores>().ShowAddFourScores();
        // Adds 4 to the score and shows the label, which hides again within 1.1 s.
        Assert.Equal(4, Game.Data.Score);
        Assert.True(Game.UI.addFourScores.activeSelf);
        Host.Run(1.1f);
        Assert.False(Game.UI.addFourScores.activeSelf);
        delicious.GetComponent<AddFourScores>().ShowAddFourScores();
        Assert.True(Game.UI.addFourScores.activeSelf);
        // After three calls, the last one with the object renamed, the score is 8, not 12.
        delicious.name = "Tasty";
        delicious.GetComponent<AddFourScores>().ShowAddFourScores();
        Assert.Equal(8, Game.Data.Score);
    }

    [Theory]
    [InlineData(Type.FirstPlayGamePopup)]
    [InlineData(Type.FirstMissPopup)]
    [InlineData(Type.FirstYumPopup)]
    [InlineData(Type.FirstPocketPopup)]
    public void TutorialPausesAndDimsUntilOkAndItsOutEvent(Type type)
    {
        Game.Start();
        Game.UI.ShowPopup(type);
        // Each tutorial popup stops time and shows the background.
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Game.UI.background.activeSelf);
        Assert.True(Host.Click("btnOk"));
        // The OK click closes the popup only on the next frame. After that, time runs again and
        // the background has faded by 0.6 s.
        Assert.True(Game.Shown(type));
        Host.Frame();
        Assert.False(Game.Shown(type));
        Assert.Equal(1f, Time.timeScale);
        Host.Run(0.6f);
        Assert.False(Game.UI.background.activeSelf);
    }

    [Fact]
    public void LoginRewardShowsItsFoodAndClosesOnItsOutEvent()
    {
        Game.Start();
        // newFoodKey is set before ShowPopup, so the popup shows food 004.
        Game.Screen<LoginRewardPopup>(Type.LoginRewardPopup).newFoodKey = "004";
        Game.UI.ShowPopup(Type.LoginRewardPopup);
        Assert.Equal("Shrimp", Game.Find("FoodName").GetComponent<Text>().text);
        Image picture = Game.Find("FoodImg").GetComponent<Image>();
        Assert.Same(Game.Data.foodData.GetFoodInfo("004").source, picture.sprite);
        // The picture is 128 wide. Level 2 shows the star and no crown.
        Assert.Equal(128f, picture.GetComponent<RectTransform>().sizeDelta.x, 3);
        Assert.True(Game.Find("Level2Star").activeSelf);
        Assert.Null(Game.Find("Level3Crown"));
        Assert.True(Host.Click("btnClose"));
        Host.Frame();
        Assert.False(Game.Shown(Type.LoginRewardPopup));
        // Closing the popup brings the count back to 0.
        Assert.Equal(0, Game.UI.popupCount);
    }
}

public class GameOverTests
{
    /// <summary>
    /// Starts a scene, sets the score, ends the round and lets one frame pass so the results screen
    /// is filled in.
    /// </summary>
    static void Results(int score)
    {
        Game.Start();
        Game.Data.Score = score;
        Game.UI.GameOver();
        Host.Frame();
    }

    static string Label(string name) { return Game.Find(name).GetComponent<Text>().text; }

    [Fact]
    public void ResultsShowScoreBestBadgeTipAndGachaOrMenu()
    {
        Results(7);
        Assert.Equal("7", Label("Score"));
        Assert.Equal("7", Label("BestScore"));
        // 7 is also the best score, so the new-best mark shows.
        Assert.True(Game.Find("NewHighest").activeSelf);
        Assert.Equal("Nice chopstick work, keep it up!", Label("DieTip"));
        Assert.True(Game.Find("btnShare").activeSelf);
        // With the English locale from Game.Start, the share button shows and the WeChat button
        // does not.
        Assert.Null(Game.Find("btnWechat"));
        Assert.True(Game.Find("AchievementEffect").activeSelf);
        Assert.True(Game.Find("GiftSign").activeSelf);
        Assert.True(Game.Find("btnGoMenu").activeSelf);
        // With 100 gold, the gacha button replaces the menu button. Once 004, the only locked
        // food, is unlocked, the menu button returns.
        Game.Data.AddGold(100);
        Game.Screen<GameOverUI>(Type.GameOverUI).CheckGachaBtn();
        Assert.True(Game.Find("btnGoGacha").activeSelf);
        Assert.Null(Game.Find("btnGoMenu"));
        PlayerPrefs.SetInt("FoodUnlocked_004", 1);
        Game.Screen<GameOverUI>(Type.GameOverUI).CheckGachaBtn();
        Assert.True(Game.Find("btnGoMenu").activeSelf);
    }

    [Theory]
    [InlineData("btnHome", Type.MainMenuUI)]
    [InlineData("btnGoMenu", Type.SelectFoodUI)]
    public void LeavingButtonsOpenTheirScreenAfterTheOutEvent(string button, Type screen)
    {
        Results(1);
        Assert.True(Host.Click(button));
        // A second click before the frame changes nothing. The results stay until the frame, and
        // then only the chosen screen shows.
        Host.Click("btnRanking");
        Assert.True(Game.Shown(Type.GameOverUI));
        Host.Frame();
        Assert.True(Game.Shown(screen));
        Assert.False(Game.Shown(Type.GameOverUI));
    }

    [Fact]
    public void EscapeOnTheResultsGoesHomeUnlessAPopupIsOpen()
    {
        Results(1);
        Game.UI.ShowPopup(Type.GachaUI);
        // Escape is ignored while a popup is open; without one, it goes to the main menu.
        Host.Press(KeyCode.Escape);
        Host.Run(0.1f);
        Assert.True(Game.Shown(Type.GameOverUI));
        Game.UI.HidePopup(Type.GachaUI);
        Host.Press(KeyCode.Escape);
        Host.Run(0.1f);
        Assert.True(Game.Shown(Type.MainMenuUI));
    }

    [Fact]
    public void ReplayStartsANewRoundInPlay()
    {
        Results(5);
        Assert.True(Host.Click("btnReplay"));
        // Escape pressed right after Replay does not end the new round. It stays in play with a
        // score of 0 and reaches the in-game screen after a frame.
        Host.Press(KeyCode.Escape);
        Assert.True(GameContext.InGame);
        Assert.Equal(0, Game.Data.Score);
        Host.Frame();
        Assert.Equal(Type.InGameUI, Game.UI.curUIType);
        Game.Grab();
        Assert.Equal(1, Game.Data.Score);
    }

    [Fact]
    public void GachaCostsAHundredGold()
    {
        Results(1);
        Game.Data.AddGold(150);
        Game.Screen<GameOverUI>(Type.GameOverUI).CheckGachaBtn();
        Assert.True(Host.Click("btnGoGacha"));
        // The gacha costs 100, leaving 50 of 150.
        Assert.Equal(50, Game.Data.gold);
        Assert.True(Game.Shown(Type.GachaUI));
    }

    [Fact]
    public void RankingShareAndStudioButtonsReachThePlatform()
    {
        Results(3);
        System.IO.File.Delete(ElneDor<ShareManager>.Instance.GetGlobalShareFullpath());
        string log = Game.Logged(() =>
        {
            Host.Click("btnRanking");
            Host.Click("btnShare");
            Host.Click("btnHE");
            Host.Frame();
        });
        Assert.True(System.IO.File.Exists(ElneDor<ShareManager>.Instance.GetGlobalShareFullpath()));
        // The ranking, share and studio buttons each leave their mark in the log, and share writes
        // the share image first.
        Assert.Contains("Sound: click", log);
        Assert.Contains("Leaderboard UI", log);
        Assert.Contains(".share(The soup was too hot. Have another go! I picked up 3 bites from the hot pot!, " + ElneDor<ShareManager>.Instance.GetGlobalShareFullpath(), log);
        Assert.Contains("OpenURL https://play.google.com/store/apps/developer", log);
    }

    [Fact]
    public void GiftCountsDownEachSecondAndComesBackAtZero()
    {
        Game.Start();
        Game.Data.AddOpenGiftTimes();
        Game.UI.GameOver();
        // A gift opened once starts a 30:00 wait with the button disabled, and a second later the
        // timer reads 29:59.
        Assert.Equal("30:00", Label("GiftCutdown"));
        Assert.False(Game.Find("btnGift").GetComponent<Button>().interactable);
        Host.Run(1.05f);
        Assert.Equal("29:59", Label("GiftCutdown"));
        // A last opening 1798 s ago leaves 1800 - 1798 = 2 s, so after 2.1 s the gift is ready
        // again.
        PlayerPrefs.SetString(GiftData.kLastOpenTimeKey, System.DateTime.Now.AddSeconds(-1798).Ticks.ToString());
        Game.Screen<GameOverUI>(Type.GameOverUI).CheckOpenGiftTime();
        Host.Run(2.1f);
        Assert.True(Game.Find("btnGift").GetComponent<Button>().interactable);
        Assert.True(Game.Find("GiftSign").activeSelf);
    }

    [Fact]
    public void AWatchedVideoGivesEightyEightGold()
    {
        Results(1);
        Game.Data.AddGold(12);
        Assert.True(Host.Click("btnWatchAD"));
        // 12 + 88 = 100, exactly the gacha price, so that button shows. The coin effect is gone
        // after a frame.
        Assert.Equal(100, Game.Data.gold);
        Assert.True(Game.Find("CoinEffect").activeSelf);
        Assert.True(Game.Find("btnGoGacha").activeSelf);
        Host.Frame();
        Assert.Null(Game.Find("CoinEffect"));
    }

    [Fact]
    public void GiftGivesAHundredFirstThenEightyToAHundredAndTwenty()
    {
        Results(1);
        Assert.True(Host.Click("btnGift"));
        // The first gift gives 100 and disables the gift button. The second gives 80 to 120, so
        // the total is 180 to 220 after two openings.
        Assert.Equal("+100", Label("Gold"));
        Assert.True(Host.Click("BntClose"));
        Host.Frame();
        Assert.Equal(100, Game.Data.gold);
        Assert.False(Game.Shown(Type.GiftUI));
        Assert.False(Game.Find("btnGift").GetComponent<Button>().interactable);
        Game.UI.ShowPopup(Type.GiftUI);
        Host.Click("BntClose");
        Host.Frame();
        Assert.InRange(Game.Data.gold, 180, 220);
        Assert.Equal(2, Game.Data.GetOpenGiftTimes());
    }
}
