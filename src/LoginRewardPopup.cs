/*
 * Shows the food named by newFoodKey as a reward popup, so the caller must set the key before
 * showing it. On show, SetupContent looks up the FoodInfo, translates its name, sizes the image
 * from the sprite and toggles the level 2 or level 3 decorations. The background is shown and
 * placed just behind the popup while it is open, then hidden on close. The close button plays
 * "Out", and the handler subscribed once in InitUI hides the popup.
 */
using UnityEngine;
using UnityEngine.UI;



public class LoginRewardPopup : HEBaseUI {
    Animator m_Animator;
    AnimationEventSystem m_AnimationEventSystem;

    [SerializeField]
    private Text m_FoodName;
    [SerializeField]
    private Image m_FoodImg;
    [SerializeField]
    private GameObject[] m_Level2Objs;
    [SerializeField]
    private GameObject[] m_Level3Objs;
    [SerializeField]
    private Text m_TimeLabel;
    private string m_NewFoodKey;
    private bool m_IsNew = false;
    /// <summary>
    /// Overwritten from foodInfo.level in SetupContent, so a value set through level before showing
    /// does not last.
    /// </summary>
    private int m_Level = 1;
    protected override void DidHideUI()
    {
        gameObject.SetActive(false);
        HEUIManager<UIDirector>.Instance.HideBackground();
    }

    protected override void DidShowUI()
    {
        gameObject.SetActive(true);
        m_Animator.SetTrigger("In");
        HEUIManager<UIDirector>.Instance.ShowBackground(false);
        HEUIManager<UIDirector>.Instance.ChangeBackgroundZOrder(transform.GetSiblingIndex() - 1);

        SetupContent();

    }
    protected override void InitUI()
    {
        m_Animator = GetComponent<Animator>();
        m_AnimationEventSystem = GetComponent<AnimationEventSystem>();
        if (m_AnimationEventSystem != null)
        {
            m_AnimationEventSystem.OnAnimationEvent += OnCloseComplete;
        }
    }

    private void SetupContent()
    {
        Debug.Log("Get:" + m_NewFoodKey);
        FoodInfo foodInfo = ElneDor<GameDataManager>.Instance.foodData.GetFoodInfo(m_NewFoodKey);
        if (ElneDor<FontManager>.Instance.HasCustomFont())
        {
            m_FoodName.font = ElneDor<FontManager>.Instance.ChooseFont(m_FoodName.fontSize);
        }
        // The food's key is passed straight to Translate as the localization key.
        m_FoodName.text = ElneDor<HELocalization>.Instance.Translate(foodInfo.key);

        m_FoodImg.sprite = foodInfo.source;
        RectTransform imgRectTransform = m_FoodImg.GetComponent<RectTransform>();
        // Bounds are in world units, so a sprite 1.28 units wide becomes an image 128 wide.
        imgRectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, (foodInfo.source.bounds.size.x * 100f));
        imgRectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, (foodInfo.source.bounds.size.y * 100f));


        m_Level = foodInfo.level;
        Debug.Log(foodInfo.name + "," + m_IsNew);

        SetNewByLevel();
        SetLevelView();
    }

    private void HideGameObjects(GameObject[] objs) 
    {
        foreach (var obj in objs)
        {
            obj.SetActive(false);
        }
    }

    private void ShowGameObjects(GameObject[] objs)
    {
        foreach (var obj in objs)
        {
            obj.SetActive(true);
        }
    }

    private void SetLevelView() 
    {
        // Level 1 hides both groups, and levels 2 and 3 show only their own. Any other level
        // leaves both groups as they were.
        switch (m_Level)
        {
            case 1:
                HideGameObjects(m_Level2Objs);
                HideGameObjects(m_Level3Objs);
                break;
            case 2:
                ShowGameObjects(m_Level2Objs);
                HideGameObjects(m_Level3Objs);
                break;
            case 3:
                HideGameObjects(m_Level2Objs);
                ShowGameObjects(m_Level3Objs);
                break;
        }
    }
    private void SetNewByLevel() 
    {
    }

    protected override void OnClickButtons(GameObject sender)
    {
        ElneDor<AudioManager>.Instance.PlayBtnClickEffect();
        switch (sender.name) 
        {
            case "btnClose":
                
                m_Animator.SetTrigger("Out");
                break;
        }
    }

    private void OnCloseComplete(AnimationEventArgs args) 
    {
        // Runs for every animation event of this object, without checking its message.
        HEUIManager<UIDirector>.Instance.HidePopup(UIDirector.UIType.LoginRewardPopup);
    }

    public string newFoodKey
    {
        get { return m_NewFoodKey; }
        set { m_NewFoodKey = value; }
    }

    public bool isNew 
    {
        get { return m_IsNew; }
        set { m_IsNew = value; }
    }

    public int level
    {
        get { return m_Level; }
        set { m_Level = value; }
    }

    public void SetTimelabel(string text) { 
        m_TimeLabel.text = text;
    }
}
