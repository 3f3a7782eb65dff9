/*
 * Shows the gift popup. DidShowUI picks the gold amount, and a close click jumps the
 * "PnlLuckyMoneyIn" state to 44% of its length. Animation events then drive the rest: an event
 * with message 101 grants the gold and plays the effects, and any other event hides the popup. On
 * hide, the background returns to order 1 and GameOverUI re-checks its gacha button and gift
 * timer, since gold and gift time just changed.
 */
using UnityEngine;
using UnityEngine.UI;


public class GiftUI :  HEBaseUI {
    Animator m_Animator;
    AnimationEventSystem m_AnimationEventSystem;
    [SerializeField]
    private GameObject m_ParticleEffect;
    [SerializeField]
    private Text m_GoldLabel;
    private int m_GoldNumber;
    private bool m_HaveOpend = false;
    /// <summary>
    /// Set by the close click and cleared when the popup hides, so repeated clicks during the
    /// animation are ignored.
    /// </summary>
    private bool m_Clicked = false;
    private bool m_IsFirstTime = false;

    protected override void DidHideUI()
    {
        gameObject.SetActive(false);
        HEUIManager<UIDirector>.Instance.ChangeBackgroundZOrder(1);
        (HEUIManager<UIDirector>.Instance.GetUI(UIDirector.UIType.GameOverUI) as GameOverUI).CheckGachaBtn();
        (HEUIManager<UIDirector>.Instance.GetUI(UIDirector.UIType.GameOverUI) as GameOverUI).CheckOpenGiftTime();
        HEPlatform.RegistNotificationSettings();
    }

    protected override void DidShowUI()
    {
        gameObject.SetActive(true);
        m_Animator.SetTrigger("In");
        // Sibling index minus one puts the background just behind this popup.
        HEUIManager<UIDirector>.Instance.ChangeBackgroundZOrder(transform.GetSiblingIndex()-1);
        m_IsFirstTime = false;
        int openGiftCount = ElneDor<GameDataManager>.Instance.GetOpenGiftTimes();
        if (openGiftCount == 0)
        {
            // The first gift is always 100; later ones are 80 to 120 inclusive, since integer
            // Range excludes 121.
            m_GoldNumber = 100;
            m_IsFirstTime = true;
        }
        else 
        {
            m_GoldNumber = UnityEngine.Random.Range(80, 121);
        }
        m_GoldLabel.text = "+" + m_GoldNumber.ToString();
    }

    private void GetReward()
    {
        ElneDor<GameDataManager>.Instance.AddGold(m_GoldNumber);
        // Raising the count here makes every later show roll a random amount.
        ElneDor<GameDataManager>.Instance.AddOpenGiftTimes();
    }

    protected override void InitUI()
    {
        m_Animator = GetComponent<Animator>();
        m_AnimationEventSystem = GetComponent<AnimationEventSystem>();
        if (m_AnimationEventSystem != null)
        {
            m_AnimationEventSystem.OnAnimationEvent += OnAniamtionComplete;
        }
    }

    protected override void OnClickButtons(GameObject sender)
    {
        if (m_Clicked)
        {
            return;
        }
        ElneDor<AudioManager>.Instance.PlayBtnClickEffect();
        switch (sender.name) 
        {
            case "BntClose":
                m_Clicked = true;
                m_Animator.Play("PnlLuckyMoneyIn", 0, 0.44f);
                break;
        }
    }

    private void OnAniamtionComplete(AnimationEventArgs args) 
    {
        if (args.message == 101)
        {
            GetReward();
            m_ParticleEffect.SetActive(true);
            m_HaveOpend = true;
            ElneDor<AudioManager>.Instance.PlayGiftEffect();
        }
        else 
        {
            m_Clicked = false;
            HEUIManager<UIDirector>.Instance.HidePopup(UIDirector.UIType.GiftUI);
            m_ParticleEffect.SetActive(false);
        }
    }

    public override void OnClickEscapeButton()
    {
        m_Animator.Play("PnlLuckyMoneyIn", 0, 0.44f);
    }

}
