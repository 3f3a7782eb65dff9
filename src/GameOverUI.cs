/*
 * Drives the game-over screen. Each time it is shown, DidShowUI resets the navigation state and
 * SetContent fills the score labels, picks the gacha or menu button, sets up the gift countdown
 * and may show an interstitial. Update polls AdManager every frame to switch the watch-ad button
 * on and off. A repeating OpenGiftCutdown invoke counts the gift wait down once a second. Buttons
 * that leave the screen store a target in m_GotoUIType, block further clicks and play "Out";
 * OnCloseComplete opens that target on the next animation event.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;


public class GameOverUI : HEBaseUI {
    Animator m_Animator;
    AnimationEventSystem m_AnimationEventSystem;
    /// <summary>
    /// Screen to open once the "Out" animation raises its event; None means no navigation is
    /// pending.
    /// </summary>
    UIDirector.UIType m_GotoUIType = UIDirector.UIType.None; 
    /// <summary>
    /// Set to true only by home, achievement, replay and escape, so going to the food selection
    /// screen keeps the background shown.
    /// </summary>
    bool m_NeedHideBackground = false;
    [SerializeField]
    private Text m_ScoreLabel;
    [SerializeField]
    private Text m_HigestScoreLabel;
    [SerializeField]
    private GameObject m_NewHigest;
    [SerializeField]
    private GameObject m_BtnAchievement;
    [SerializeField]
    private GameObject m_BtnAchievementEffect;
    [SerializeField]
    private GameObject m_BtnShare;
    [SerializeField]
    private GameObject m_BtnWechat;
    [SerializeField]
    private GameObject m_BtnRanking;
    [SerializeField]
    private GameObject m_GachaBtn;
    [SerializeField]
    private GameObject m_GotoMenuBtn;
    [SerializeField]
    private GameObject m_GiftBtn;
    [SerializeField]
    private Text m_OpenGiftCutdownLabel;
    [SerializeField]
    private GameObject m_OpenGiftSign;
    [SerializeField]
    private Text m_DieTip;
    [SerializeField]
    private Button m_WatchAdBtn;
    [SerializeField]
    private GameObject m_CoinEffect;
    [SerializeField]
    private GameObject m_ShareEffect;
    /// <summary>
    /// Seconds until the gift can be opened. It is read from giftData once, then decremented
    /// locally by OpenGiftCutdown instead of being re-read each tick.
    /// </summary>
    private int m_OpenGiftLeftTime;
    /// <summary>
    /// Cleared by any navigating button or escape, so a second click during the "Out" animation is
    /// ignored. DidShowUI sets it back.
    /// </summary>
    private bool m_Clickable = true;

	// Update is called once per frame
	void Update () {
        // Calls Enable or Disable only when the button's state disagrees with ad readiness. This
        // way EnableWatchAd's HEGspKit.DC101 call runs once per change to ready, not every frame.
        if (m_WatchAdBtn.interactable == false)
        {
            if (AdManager.Instance.IsVideoReady())
            {
                EnableWatchAd();
            }
        }
        else {
            if (AdManager.Instance.IsVideoReady() == false)
            {
                DisableWatchAd();
            }
        }
	}

    protected override void DidHideUI()
    {
        // Stops the countdown while hidden; the next show restarts it through SetContent and
        // CheckOpenGiftTime.
        CancelInvoke("OpenGiftCutdown");
        gameObject.SetActive(false);
        HEUIManager<UIDirector>.Instance.HideBackground();
        m_CoinEffect.SetActive(false);
    }

    protected override void DidShowUI()
    {
        gameObject.SetActive(true);
        m_Animator.SetTrigger("In");
        // A previous visit leaves these set after navigating away, so both are reset on every
        // show.
        m_Clickable = true;
        HEUIManager<UIDirector>.Instance.ShowBackground(true);
        HEUIManager<UIDirector>.Instance.topHead.ShowSoundButton();
        m_GotoUIType = UIDirector.UIType.None;
        SetContent();
        ChooseDieTipFont();

        HEGspKit.DC101("set", "display_facebook", string.Empty);
        HEGspKit.DC101("set", "display_sina", string.Empty);
    }

    private void SetContent()
    {
        // This one score feeds the label, the die tip, the interstitial chance, the share effect
        // and the leaderboard report.
        int score = ElneDor<GameDataManager>.Instance.Score;
        m_ScoreLabel.text = score.ToString();
        m_HigestScoreLabel.text = ElneDor<GameDataManager>.Instance.BestScore.ToString();
        m_NewHigest.SetActive(ElneDor<GameDataManager>.Instance.haveBestScore);
        CheckGachaBtn();
        CheckOpenGiftTime();
        // GetDieTip turns the score into a key that HELocalization translates. The share buttons
        // later reuse this translated text.
        m_DieTip.text = ElneDor<HELocalization>.Instance.Translate(ElneDor<GameDataManager>.Instance.dieDialogData.GetDieTip(score));
        if(ElneDor<GameDataManager>.Instance.haveBestScore)
        {
            m_Animator.SetTrigger("Highest");
        }
        // Checked on every show, so an interstitial can open over the results.
        if (IsCanShowInterstitial(score))
        {
            AdManager.Instance.ShowInterstitial();
        }
        // The effect needs both the language check and a score of 21 or more; a score of exactly
        // 20 leaves it off.
        if (Utils.IsChineseSimplified() && score > 20)
        {
            m_ShareEffect.SetActive(true);
        }
        else
        {
            m_ShareEffect.SetActive(false);
        }
        // The effect stays on until GameDataManager reports that the achievement screen was
        // visited from game over.
        m_BtnAchievementEffect.SetActive(!ElneDor<GameDataManager>.Instance.IsAchievementVisitedInGameOver());
        HEGameKit.ReportScore(score, AppConfig.leaderboardID);
    }

    /// <summary>
    /// With gold for a draw and at least one locked food, the gacha button replaces the
    /// go-to-menu button; the two are never shown together. Also called by GiftUI and the ad
    /// reward, since both change gold.
    /// </summary>
    public void CheckGachaBtn()
    {
        if ((ElneDor<GameDataManager>.Instance.gold >= AppConfig.GachaCost) && (ElneDor<GameDataManager>.Instance.foodData.GetLockFoods().Length > 0))
        {
            m_GachaBtn.SetActive(true);
            m_GotoMenuBtn.SetActive(false);
        }
        else
        {
            m_GachaBtn.SetActive(false);
            m_GotoMenuBtn.SetActive(true);
        }
    }

    private void EnableOpenGift()
    {
        m_OpenGiftCutdownLabel.gameObject.SetActive(false);
        m_OpenGiftSign.SetActive(true);
        m_GiftBtn.GetComponent<Button>().interactable = true;
        Text[] texts = m_GiftBtn.GetComponentsInChildren<Text>();
        foreach (Text text in texts)
        {
            // Full white undoes the 0.78 grey tint that DisableOpenGift applies to the same texts.
            text.color = new Color(1, 1, 1, 1);
        }
    }

    private void DisableOpenGift()
    {
        m_OpenGiftCutdownLabel.gameObject.SetActive(true);
        m_OpenGiftSign.SetActive(false);
        m_GiftBtn.GetComponent<Button>().interactable = false;
        Text[] texts = m_GiftBtn.GetComponentsInChildren<Text>();
        foreach (Text text in texts)
        {
            text.color = new Color(0.78f, 0.78f, 0.78f, 1);
        }
        m_OpenGiftCutdownLabel.text = HEUtils.GetSecondFormatString(m_OpenGiftLeftTime);
        // CheckOpenGiftTime runs on every show and again when GiftUI hides. The old invoke is
        // cancelled first; otherwise two timers would each decrement m_OpenGiftLeftTime and the
        // label would drop two seconds per second.
        CancelInvoke("OpenGiftCutdown");
        // The first tick comes after one second, then one every second. The label already shows
        // the full time from the line above.
        InvokeRepeating("OpenGiftCutdown", 1, 1);
    }

    public void CheckOpenGiftTime()
    {
        // Zero or less enables the gift button at once; any positive value greys it out and starts
        // the countdown.
        m_OpenGiftLeftTime = ElneDor<GameDataManager>.Instance.giftData.GetNextOpenLeftTime();
        if (m_OpenGiftLeftTime > 0)
        {
            DisableOpenGift();
        }
        else
        {
            EnableOpenGift();
        }
    }
    private void EnableWatchAd() 
    {
        m_WatchAdBtn.interactable = true;
        Text[] texts = m_WatchAdBtn.GetComponentsInChildren<Text>();
        foreach (Text text in texts)
        {
            text.color = new Color(1, 1, 1, 1);
        }
        HEGspKit.DC101("ads", "display_video_ads", string.Empty);
    }

    private void DisableWatchAd() 
    {
        m_WatchAdBtn.interactable = false;
        Text[] texts = m_WatchAdBtn.GetComponentsInChildren<Text>();
        foreach (Text text in texts)
        {
            text.color = new Color(0.8f, 0.8f, 0.8f, 1);
        }
    }

    private void ShowCoinEffect() 
    {
        m_CoinEffect.SetActive(true);
        m_CoinEffect.GetComponent<Animator>().SetTrigger("In");
        // A handler is added on each show. OnCoinEffectComplete removes it on the effect's first
        // animation event and hides the effect; DidHideUI hides it too if the screen closes first.
        m_CoinEffect.GetComponent<AnimationEventSystem>().OnAnimationEvent += OnCoinEffectComplete;
    }

    private void OnCoinEffectComplete(AnimationEventArgs e) 
    {
        m_CoinEffect.GetComponent<AnimationEventSystem>().OnAnimationEvent -= OnCoinEffectComplete;
        m_CoinEffect.SetActive(false);
    }


    protected override void InitUI()
    {
        m_Animator = GetComponent<Animator>();
        // Every subscription below checks this for null. Without it the "Out" animation still
        // plays, but no next screen is opened.
        m_AnimationEventSystem = GetComponent<AnimationEventSystem>();
        InitBtns();
    }

    private void InitBtns()
    {
        // Exactly one of the two share buttons is active, chosen once at init.
        if (Utils.IsChineseSimplified())
        {
            m_BtnShare.SetActive(false);
            m_BtnWechat.SetActive(true);
        }
        else
        {
            m_BtnShare.SetActive(true);
            m_BtnWechat.SetActive(false);
        }
    }

    private void OpenGiftCutdown()
    {
        // Example: starting at 3, the first two ticks show 2 and 1. The third reaches 0, stops the
        // invoke and enables the gift instead of writing 0 to the now hidden label.
        --m_OpenGiftLeftTime;
        if (m_OpenGiftLeftTime <= 0)
        {
            CancelInvoke("OpenGiftCutdown");
            EnableOpenGift();
        }
        else
        {
            m_OpenGiftCutdownLabel.text = HEUtils.GetSecondFormatString(m_OpenGiftLeftTime);
        }
    }

    private bool IsCanShowInterstitial(int score)
    {
        bool ret = false;
        // No interstitial on the first day, when none is ready, or for scores below 5.
        if (ElneDor<GameDataManager>.Instance.IsFirstDay() == false && AdManager.Instance.IsInterstitialReady())
        {
            if (score >= 21)
            {
                // Integer Range(1, 100) returns 1 to 99, so the chances are 29 of 99 for 21 and
                // up, 19 of 99 for 11 to 20 and 9 of 99 for 5 to 10. For example, a score of 15
                // shows an ad on rolls 1 to 19.
                ret = UnityEngine.Random.Range(1, 100) < 30;
            }
            else if (score >= 11) 
            {
                ret = UnityEngine.Random.Range(1, 100) < 20;
            }
            else if (score >= 5)
            {
                ret = UnityEngine.Random.Range(1, 100) < 10;
            }
        }
        return ret;
    }

    protected override void OnClickButtons(GameObject sender)
    {
        if (m_Clickable == false)
        {
            return;
        }
        ElneDor<AudioManager>.Instance.PlayBtnClickEffect();
        // Reset on every accepted click, so buttons that stay on this screen leave no target
        // behind.
        m_NeedHideBackground = false;
        m_GotoUIType = UIDirector.UIType.None;
        // Buttons are matched by GameObject name, so a renamed button falls through every case and
        // does nothing.
        switch(sender.name)
        {
            case "btnHome":
                m_Clickable = false;
                m_GotoUIType = UIDirector.UIType.MainMenuUI;
                m_NeedHideBackground = true;
                if (m_AnimationEventSystem != null)
                {
                    // Subscribed per navigation and removed in OnCloseComplete, so the handler
                    // runs once per close.
                    m_AnimationEventSystem.OnAnimationEvent += OnCloseComplete;
                }
                m_Animator.SetTrigger("Out");
                break;

            case "btnAchievement":
                m_Clickable = false;
                m_GotoUIType = UIDirector.UIType.GameAchievementUI;
                m_NeedHideBackground = true;
                if (m_AnimationEventSystem != null)
                {
                    m_AnimationEventSystem.OnAnimationEvent += OnCloseComplete;
                }
                m_Animator.SetTrigger("Out");
                break;

            case "btnShare":
                // Appends the translated share suffix, with the score as its {0} argument, to the
                // die tip already on screen.
                string tip = m_DieTip.text + string.Format(ElneDor<HELocalization>.Instance.Translate("kGameOverShareExt"), ElneDor<GameDataManager>.Instance.Score);
                ElneDor<ShareManager>.Instance.ShareGameOver(tip,
                    "https://play.google.com/store/apps/details?id=com.example.game");
                break;

            case "btnWechat":
                DoWechatShare();
                break;

            case "btnRanking":
                HEGameKit.ShowLeaderboard();
                break;

            case "btnHE":
                Application.OpenURL(AppConfig.CompanyHome);
                break;

            case "btnGoGacha":
                // Gold is checked again because the button state is refreshed only on show, gift
                // close and ad reward. The cost is deducted before the gacha popup opens.
                if (ElneDor<GameDataManager>.Instance.gold >= AppConfig.GachaCost)
                {
                    ElneDor<GameDataManager>.Instance.AddGold(-AppConfig.GachaCost);
                    HEUIManager<UIDirector>.Instance.ShowPopup(UIDirector.UIType.GachaUI);
                }
                break;

            case "btnGift":
                // An enabled gift button does not by itself open GiftUI; CanGetGift decides.
                if (ElneDor<GameDataManager>.Instance.giftData.CanGetGift())
                {
                    HEUIManager<UIDirector>.Instance.ShowPopup(UIDirector.UIType.GiftUI);                    
                }
                break;

                case "btnWatchAD":
                ShowOptions showAdVideoOptions = new ShowOptions();
                // Gold is granted only in OnLookAdCallback, and only when the result is Finished.
                showAdVideoOptions.resultCallback = OnLookAdCallback;
                AdManager.Instance.ShowAdVideo(showAdVideoOptions);
                HEGspKit.DC101("ads", "hit_video_ads", string.Empty);
                break;

            case "btnReplay":
                m_Clickable = false;
                m_GotoUIType = UIDirector.UIType.InGameUI;
                m_NeedHideBackground = true;
                if (m_AnimationEventSystem != null)
                {
                    m_AnimationEventSystem.OnAnimationEvent += OnCloseComplete;
                }
                m_Animator.SetTrigger("Out");
                // The restart begins at once while "Out" is still playing; the in-game screen
                // appears only after the animation event.
                ElneDor<GameManager>.Instance.GameRestart();
                break;

            case "btnGoMenu":
                m_Clickable = false;
                m_GotoUIType = UIDirector.UIType.SelectFoodUI;
                if (m_AnimationEventSystem != null)
                {
                    m_AnimationEventSystem.OnAnimationEvent += OnCloseComplete;
                }
                m_Animator.SetTrigger("Out");
                break;
        }
    }

    private void OnLookAdCallback(ShowResult result) 
    {
        if (result == ShowResult.Finished)
        {
            Debug.Log("Look End");
            ShowCoinEffect();
            ElneDor<GameDataManager>.Instance.AddGold(AppConfig.WatchAdReward);
            // The reward may reach the cost of a draw, so the gacha button is re-evaluated at once.
            CheckGachaBtn();
        }
    }

    private void DoWechatShare() 
    {
        ElneDor<ShareManager>.Instance.ShareGameOverWechat(m_DieTip.text, ElneDor<GameDataManager>.Instance.Score);
        HEGspKit.DC101("share", "share_score", string.Empty);
        // Also turns the share effect off, so it does not return until the next SetContent.
        m_Animator.SetTrigger("Idle");
        if (m_ShareEffect.activeInHierarchy)
        {
            m_ShareEffect.SetActive(false);
        }
    }

    private void OnCloseComplete(AnimationEventArgs args)
    {
        if (m_AnimationEventSystem != null)
        {
            // Unsubscribes first, so later animation events on this screen do not open the target
            // again.
            m_AnimationEventSystem.OnAnimationEvent -= OnCloseComplete;
        }
        if (m_GotoUIType != UIDirector.UIType.None)
        {
            if (m_NeedHideBackground)
            {
                HEUIManager<UIDirector>.Instance.HideBackground();
            }
            HEUIManager<UIDirector>.Instance.ShowUI(m_GotoUIType);
        }
    }

    private void ChooseDieTipFont()
    {
        // Without a custom font the label keeps its assigned font. Otherwise FontManager picks one
        // for the label's size on every show.
        if (ElneDor<FontManager>.Instance.HasCustomFont())
        {
            m_DieTip.font = ElneDor<FontManager>.Instance.ChooseFont(m_DieTip.fontSize);
        }
    }
    public override void OnClickEscapeButton()
    {
        // Escape acts like the home button, but only when no popup is open above this screen and
        // no button has closed it yet.
        if (m_Clickable && HEUIManager<UIDirector>.Instance.popupCount == 0)
        {
            m_Clickable = false;
            m_GotoUIType = UIDirector.UIType.MainMenuUI;
            m_NeedHideBackground = true;
            if (m_AnimationEventSystem != null)
            {
                m_AnimationEventSystem.OnAnimationEvent += OnCloseComplete;
            }
            m_Animator.SetTrigger("Out");

        }
    }
}
