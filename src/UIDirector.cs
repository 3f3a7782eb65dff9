using UnityEngine;

/// <summary>
/// Switches full screens one at a time and counts stacked popups. Also reference-counts the shared
/// dimming background.
/// </summary>
public class UIDirector : HEUIManager<UIDirector>
{

	public enum UIType {
		None,
		MainMenuUI,
		InGameUI,
        GameOverUI,
		SelectFoodUI,
        ShopUI,
        GiftUI,
        GachaUI,
        GameAchievementUI,
        
        /// <summary>
        /// Popup values start at 100, apart from the screen values above.
        /// </summary>
        PausePopup = 100,
		RevivePopup,
		AppraisePopup,
        NewFoodPopup,
        FirstPlayGamePopup,
        FirstMissPopup,
        FirstYumPopup,
        FirstGoldenPopup,
        FirstAddLifePopup,
        FirstPocketPopup,
        LoginRewardPopup,
        PromotoPopup,
        NewAchievementPopup,
        BuySpecailPopup
	};

	[System.Serializable]
	public struct UIData {
		public UIType type;
		public HEBaseUI ui;
	};
	
	public UIData[] uiData;
	private UIType m_CurUIType;
    private UIType m_LastUIType;

    public TopHead topHead;
	
	public GameObject background;
	public GameObject addFourScores;

    private int m_BackgroundRefCount = 0;
	private int m_PopupCount = 0;

	void Awake () {
		m_CurUIType = UIType.None;
        m_LastUIType = UIType.None;
	}
	
	void Start () {
	
	}
	
	/// <summary>
	/// Shows the new screen before hiding the old one. Asking for the current type does nothing.
	/// GetUI returns null for a type missing from uiData, so that call throws.
	/// </summary>
	public void ShowUI( UIType type ) {
		if(m_CurUIType != type) {
			Debug.Log("From:"+m_CurUIType+",to:"+type);
			GetUI(type).ShowUI();
			if(m_CurUIType != UIType.None) {
				GetUI(m_CurUIType).HideUI();
			}
			m_LastUIType = m_CurUIType;
			m_CurUIType = type;
		}
	}
	
	/// <summary>
	/// Clears the current type even if the hidden screen was not the current one.
	/// </summary>
	public void HideUI( UIType type) {
		GetUI(type).HideUI();
		m_CurUIType = UIType.None;
	}
	
	public void ShowPopup(UIType type) {
		m_PopupCount++;
		GetUI(type).ShowUI();
	}
	
	public void HidePopup(UIType type) {
		m_PopupCount--;
		if (m_PopupCount < 0) {
			m_PopupCount = 0;
		}
		GetUI(type).HideUI();
	}
	
	/// <summary>
	/// Raises the count here and again inside ShowPopup, so one in-game popup adds 2. Only
	/// HideInGamePopup, which subtracts 2, balances it.
	/// </summary>
	public void ShowInGamePopup(UIType type) {
		m_PopupCount++;
		ShowPopup (type);
	}
	
	public void HideInGamePopup(UIType type) {
		m_PopupCount--;
		if (m_PopupCount < 0) {
			m_PopupCount = 0;
		}
		HidePopup (type);
	}

    /// <summary>
    /// ShowUI stores the outgoing screen as last, so two Backs in a row swap between the same two
    /// screens.
    /// </summary>
    public void Back()
    {
        if(m_LastUIType != UIType.None)
        {
            ShowUI(m_LastUIType);
        }
    }
	
	/// <summary>
	/// First matching entry wins. Returns null when the type is absent.
	/// </summary>
	public HEBaseUI GetUI(UIType type) {
		foreach (UIData ui in uiData) {
			if(ui.type == type) {
				return ui.ui;
			}
		}
		return null;
	}

    public void ShowBackground(bool setDeaultZOrder = true)
	{
        if (setDeaultZOrder)
        {
            ChangeBackgroundZOrder();
        }

        Debug.Log ("ShowBG:" + m_BackgroundRefCount);
        // Only the first request fades in, from 0 to 0.8 alpha over 0.5 s. Later ones only
        // reorder.
        if (m_BackgroundRefCount++ == 0)
        {
            background.SetActive(true);
            // A zero-duration fade snaps alpha to 0 so the fade-in always starts transparent.
            background.GetComponent<UnityEngine.UI.Image>().CrossFadeAlpha(0, 0, true);
            background.GetComponent<UnityEngine.UI.Image>().CrossFadeAlpha(0.8f, 0.5f, true);
        }
	}

    public void HideBackground()
    {
        Debug.Log ("HideBG:" + m_BackgroundRefCount);
        // Only the last release fades out. Deactivation waits 0.5 s and rechecks the count, so a
        // show during the fade keeps the background on.
        if (--m_BackgroundRefCount == 0)
        {
            background.GetComponent<UnityEngine.UI.Image>().CrossFadeAlpha(0.8f, 0, true);
            background.GetComponent<UnityEngine.UI.Image>().CrossFadeAlpha(0, 0.5f, true);
            this.Invoke("OnHideComplete", 0.5f);
        }
        if (m_BackgroundRefCount < 0)
        {
            m_BackgroundRefCount = 0;
        }
    }

    public void ChangeBackgroundZOrder(int zOrder = 1)
    {  
        background.transform.SetSiblingIndex(zOrder);
    }


    void OnHideComplete()
    {
        if (m_BackgroundRefCount == 0)
        {
            background.SetActive(false);
        }
    }

	/// <summary>
	/// Priority: revive, which needs both CanRevive checks and a ready video, then the rating
	/// request, then a new achievement, then the results screen.
	/// </summary>
	public void GameOver () {
		Debug.Log ("in GameOver");
		if (ElneDor<GameManager>.Instance.CanRevive() && ElneDor <GameDataManager>.Instance.CanRevive() && AdManager.Instance.IsVideoReady()) {
			Debug.Log ("show Revive");
			ShowPopup(UIType.RevivePopup);
		} else if(ElneDor <GameDataManager>.Instance.CanAppraise()) {
			Debug.Log ("show App");
			ShowPopup(UIType.AppraisePopup);
		} else {
			var arc = ElneDor<GameAchievement>.Instance.GetFirstCompleteArchievement();
			if(arc.Count>0)
			{
				Debug.Log ("Show New Achievement");
				ShowNewAchievement();
			}
			else
			{
				Debug.Log ("Gameover");
				ShowUI(UIType.GameOverUI);
			}
		}
	}

	/// <summary>
	/// The round's score grows by 4 and the "+4" object shows for a moment.
	/// </summary>
	public void ShowAddFourScores() {
		ElneDor<GameDataManager>.Instance.Score += 4;
		addFourScores.SetActive(true);
		CancelInvoke("HideAddFourScores");
		Invoke("HideAddFourScores", 1f);
	}

	void HideAddFourScores() {
		addFourScores.SetActive(false);
	}

	/// <summary>
	/// Shows only the first completed achievement. With an empty list nothing is shown.
	/// </summary>
	public void ShowNewAchievement()
	{
		var arc = ElneDor<GameAchievement>.Instance.GetFirstCompleteArchievement();
		if(arc.Count>0)
		{
			var ui = (GetUI(UIType.NewAchievementPopup) as NewAchievementPopup);
			ui.achievement = arc[0];
			ShowPopup(UIType.NewAchievementPopup);
		}
	}
	

	public UIType curUIType {
		get{return m_CurUIType;}
		set{m_CurUIType = value;}
	}

	public int popupCount {
		get{return m_PopupCount;}
		set{m_PopupCount = value;}
	}

    public UIType lastUIType
    {
        get { return m_LastUIType; }
    }
}
