/*
 * Every root object is created inactive by Root, gets its components and serialized fields through
 * Add and Set, and is activated in Build's final loop. Because activation comes last, each
 * component's Awake sees its children and field values already in place. Screen registers each
 * screen in s_Screens, and BuildUI hands that list to UIDirector as one array at its end, so every
 * screen must be made before then. s_Canvas is set at the top of BuildUI, and every Screen call
 * depends on it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Type = UIDirector.UIType;

/// <summary>
/// Builds in code what the game's scene and prefabs hold, then starts a round as the menu would.
/// </summary>
public static class HotPotScene
{
    /// <summary>
    /// Layer index that Build registers as "Food" and BuildFoods gives to every food's Collider
    /// child, so both uses share this one value.
    /// </summary>
    const int kFoodLayer = 8;
    /// <summary>
    /// Objects made by Root in creation order, held so Build can activate them all once wiring is
    /// done; Build clears the list on each call.
    /// </summary>
    static List<GameObject> s_Roots = new List<GameObject>();
    /// <summary>
    /// One entry per Screen call, in call order; it becomes UIDirector's uiData, whose order
    /// Program.Look follows when it prints.
    /// </summary>
    static List<UIDirector.UIData> s_Screens = new List<UIDirector.UIData>();
    /// <summary>
    /// Parent of every screen; Screen reads it, so it must be assigned before the first Screen
    /// call.
    /// </summary>
    static GameObject s_Canvas;

    /// <summary>A new process: the scene is loaded, a round starts and InGameUI shows.</summary>
    public static void Start(int seed)
    {
        // The seed reaches Host before any object exists.
        Host.Reset(seed);
        Build();
        // A frame runs between activation and GameRestart, so GameRestart and ShowUI act on
        // components that have already been activated.
        Host.Frame();
        // GameRestart zeroes the score, resets the GameContext flags, sets timeScale to 1 and asks
        // FoodsLoader to load.
        ElneDor<GameManager>.Instance.GameRestart();
        HEUIManager<UIDirector>.Instance.ShowUI(Type.InGameUI);
    }

    /// <summary>
    /// Order matters here: the layer exists before food colliders use it, FoodsLoader is added
    /// after BuildFoods, and BuildUI runs last so UIDirector takes the full screen list.
    /// </summary>
    static void Build()
    {
        s_Roots.Clear();
        s_Screens.Clear();
        Host.AddLayer("Food", kFoodLayer);
        Root("GameManager").AddComponent<GameManager>();
        Root("GameDataManager").AddComponent<GameDataManager>();
        GameObject camera = Root("Main Camera");
        // The MainCamera tag lets Camera.main find this camera.
        camera.tag = "MainCamera";
        // At z = -10 the camera stands in front of the z = 0 plane that holds the spawn points and
        // the focus point.
        camera.transform.position = new Vector3(0f, 0f, -10f);
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraController>();
        Root("FocusPoint").transform.position = new Vector3(0f, 1f, 0f);
        GameObject sceneManager = Root("SceneManager");
        Make("ImgSlowEffect", sceneManager).AddComponent<Image>();
        sceneManager.AddComponent<SceneManager>();
        Root("Pot").AddComponent<SceneController>();
        BuildChopSticks();
        BuildFoods();
        Root("FoodsLoader").AddComponent<FoodsLoader>();
        // Each clip has one sample on one channel at 44100 Hz, which gives PlayOneShot a clip that
        // is not null.
        Add<AudioManager>(Root("AudioManager"), "m_BtnClickClip", AudioClip.Create("click", 1, 1, 44100, false),
            "m_GiftClip", AudioClip.Create("gift", 1, 1, 44100, false));
        // With both fonts set, FontManager.HasCustomFont depends only on whether the device
        // language is Chinese.
        Add<FontManager>(Root("FontManager"), "m_SmallFont", new Font("Chinese"), "m_LargeFont", new Font("Chinese Bold"));
        BuildUI();
        // Each SetActive wakes the whole hierarchy of that root, so roots wake in the order Root
        // created them; children made by Hidden stay inactive.
        foreach (GameObject root in s_Roots)
        {
            root.SetActive(true);
        }
    }

    static void BuildChopSticks()
    {
        // ChangeArmController receives both arm prefabs, but only ArmBottom is also instanced
        // under Arm.
        GameObject armBottom = ArmPrefab("ArmBottom"), armTop = ArmPrefab("ArmTop");
        GameObject chopSticks = Root("ChopSticks");
        GameObject arm = Make("Arm", Make("Sticks", chopSticks));
        Make("TopPoint", arm).transform.localPosition = new Vector3(1.5f, 0f, 0f);
        Make("DetactPoint", arm).transform.localPosition = new Vector3(3.5f, 0f, 0f);
        Make("PreJudgeGetFood", arm).AddComponent<PreJudgeGetFood>();
        GameObject sticks = Make("OpenCloseSticks", arm);
        Make("LeftStick", sticks);
        Make("RightStick", sticks);
        sticks.AddComponent<OpenCloseSticksController>();
        (Object.Instantiate(armBottom, Vector3.zero, Quaternion.identity) as GameObject).transform.SetParent(arm.transform);
        // The controllers are added after Sticks, Arm and the ArmBottom instance exist, so the
        // hierarchy is complete before the root wakes.
        chopSticks.AddComponent<ChopSticksController>();
        Add<ChangeArmController>(chopSticks, "m_ArmBottom", armBottom, "m_ArmTop", armTop);
        chopSticks.AddComponent<ChopSticksMoveController>();
    }

    static GameObject ArmPrefab(string name)
    {
        GameObject prefab = Host.Prefab(name);
        prefab.tag = "Arm";
        prefab.AddComponent<Animator>().Play("HandOpen", 0, 0f);
        return prefab;
    }

    /// <summary>Food prefabs under Resources "Food", and spawn points around the pot within the sticks' reach.</summary>
    static void BuildFoods()
    {
        string[] keys = { "001", "002", "003", "004" };
        for (int i = 0; i < keys.Length; i++)
        {
            GameObject food = Host.Prefab(keys[i]);
            food.AddComponent<FoodController>();
            // Only the fourth key gets level 2, so "004" is the one food that
            // FoodData.GetLockFoods can report. The sprite is 128 by 64 pixels at 100 pixels per
            // unit, which gives 1.28 by 0.64 units with its pivot at the centre.
            Add<FoodInfo>(food, "key", keys[i], "level", i < 3 ? 1 : 2, "source", Sprite.Create(new Texture2D(128, 64), new Rect(0f, 0f, 128f, 64f), new Vector2(0.5f, 0.5f), 100f));
            GameObject collider = Make("Collider", food);
            collider.layer = kFoodLayer;
            // The radius is in the food's local scale, which FoodController halves while the food
            // is under the soup.
            collider.AddComponent<CircleCollider2D>().radius = 0.35f;
            Host.AddResource("Food/0/" + keys[i], food);
        }
        GameObject generator = Root("FoodGenerator");
        Transform[] points = new Transform[6];
        for (int i = 0; i < points.Length; i++)
        {
            // Angles step by 60 degrees from 30: 30, 90, 150, 210, 270 and 330, so six points are
            // spread evenly around the pot.
            float angle = (30f + 60f * i) * Mathf.Deg2Rad;
            points[i] = Make("SpawnPoint" + i, generator).transform;
            // For example, i = 1 gives angle 90 and the point (0, 2.5, 0); i = 0 gives about
            // (2.17, 1.25, 0).
            points[i].position = new Vector3(Mathf.Cos(angle), Mathf.Sin(angle), 0f) * 2.5f;
        }
        // FoodGenerator's Awake sizes its food array from m_SpawnPoints, so the points must be set
        // before the root wakes.
        Add<FoodGenerator>(generator, "m_SpawnPoints", points);
    }

    static void BuildUI()
    {
        // The canvas comes first because Screen parents each screen to s_Canvas.
        s_Canvas = Root("Canvas");
        GameObject background = Make("Background", s_Canvas);
        background.AddComponent<Image>();
        background.SetActive(false);
        GameObject topHead = Make("TopHead", s_Canvas);
        GameObject btnPause = Button("btnPause", topHead);
        TopHead head = Add<TopHead>(topHead, "m_BtnSound", Button("btnSound", topHead), "m_BtnPause", btnPause,
            "m_BtnBuyGold", Button("btnBuyGold", topHead).GetComponent<Button>());
        // The pause button is wired to TopHead.DoPause here, after the TopHead component exists.
        btnPause.GetComponent<Button>().onClick.AddListener(head.DoPause);
        GameObject addFour = Make("+4", s_Canvas);
        Label("Text", addFour, "+4");
        // The hidden "+4" object goes to UIDirector as addFourScores.
        addFour.SetActive(false);
        Make("Delicious", s_Canvas).AddComponent<AddFourScores>();

        // InGameUI is made first, so it heads the uiData array.
        Screen<InGameUI>(Type.InGameUI);
        BuildGameOver();
        GiftUI gift = Screen<GiftUI>(Type.GiftUI);
        // Besides the Out event that Screen added, the gift animator gets two events on
        // PnlLuckyMoneyIn, carrying 101 and then 0; AnimationEventSystem passes each int on as the
        // message.
        Host.AddAnimationEvent(gift.GetComponent<Animator>(), "PnlLuckyMoneyIn", "SendAnimationEvent", 101);
        Host.AddAnimationEvent(gift.GetComponent<Animator>(), "PnlLuckyMoneyIn", "SendAnimationEvent", 0);
        Button("BntClose", gift.gameObject);
        Set(gift, "m_GoldLabel", Label("Gold", gift.gameObject), "m_ParticleEffect", Hidden("Particle", gift.gameObject));
        GameObject login = Screen<LoginRewardPopup>(Type.LoginRewardPopup).gameObject;
        Localized<HotPotLocalizationText>(login, "kLoginReward");
        Button("btnClose", login);
        // m_Level2Objs holds one object and m_Level3Objs holds two.
        Set(login.GetComponent<LoginRewardPopup>(), "m_FoodName", Label("FoodName", login), "m_FoodImg", Make("FoodImg", login).AddComponent<Image>(),
            "m_Level2Objs", new[] { Make("Level2Star", login) }, "m_Level3Objs", new[] { Make("Level3Star", login), Make("Level3Crown", login) },
            "m_TimeLabel", Label("Time", login));
        Tutorial<FirstPlayGamePopup>(Type.FirstPlayGamePopup, "Tap to grab the floating food.");
        Tutorial<FirstMissPopup>(Type.FirstMissPopup, "Missed! Wait until the food floats up.");
        Tutorial<FirstYumPopup>(Type.FirstYumPopup, "Yum!");
        Tutorial<FirstPocketPopup>(Type.FirstPocketPopup, "Gold goes to your pocket.");
        GameObject achievement = Screen<NewAchievementPopup>(Type.NewAchievementPopup).gameObject;
        Localized<HotPotLocalizationText>(achievement, "kNewAchievement");
        Button("btnOk", achievement);
        Set(achievement.GetComponent<NewAchievementPopup>(), "m_NameLabel", Label("Name", achievement));
        // Each of these eight types gets a PlaceholderUI, so uiData holds an entry for it as well.
        foreach (Type type in new[] { Type.MainMenuUI, Type.SelectFoodUI, Type.GachaUI, Type.GameAchievementUI, Type.ShopUI, Type.PausePopup, Type.RevivePopup, Type.AppraisePopup })
        {
            Screen<PlaceholderUI>(type);
        }

        GameObject director = Root("UIDirector");
        // ToArray copies s_Screens at this point, so a screen made after this line would be
        // missing from uiData.
        Add<UIDirector>(director, "uiData", s_Screens.ToArray(), "topHead", head, "background", background, "addFourScores", addFour);
    }

    static void BuildGameOver()
    {
        GameOverUI gameOver = Screen<GameOverUI>(Type.GameOverUI);
        GameObject screen = gameOver.gameObject;
        Localized<HotPotLocalizationText>(screen, "kGameOver");
        Localized<HELocalizationText>(screen, "kBest");
        // btnRanking, btnGoGacha and btnGoMenu are looked up again by name through transform.Find
        // below, so their names here must match exactly.
        foreach (string name in new[] { "btnHome", "btnReplay", "btnRanking", "btnHE", "btnGoGacha", "btnGoMenu" })
        {
            Button(name, screen);
        }
        GameObject achievement = Button("btnAchievement", screen), gift = Button("btnGift", screen), watchAd = Button("btnWatchAD", screen);
        Label("Text", gift, "Gift");
        Localized<HELocalizationText>(watchAd, "kWatchAd");
        GameObject coinEffect = Hidden("CoinEffect", screen);
        // CoinEffect has its own animator and AnimationEventSystem, apart from the screen's, with
        // one event at message 0 on "In".
        Host.AddAnimationEvent(coinEffect.AddComponent<Animator>(), "In", "SendAnimationEvent", 0);
        coinEffect.AddComponent<AnimationEventSystem>();
        // Fields are matched by string, so each name keeps the spelling of its field, such as
        // m_HigestScoreLabel and m_OpenGiftCutdownLabel.
        Set(gameOver, "m_ScoreLabel", Label("Score", screen), "m_HigestScoreLabel", Label("BestScore", screen),
            "m_NewHigest", Label("NewHighest", screen, "New best!").gameObject, "m_BtnAchievement", achievement, "m_BtnAchievementEffect", Make("AchievementEffect", achievement),
            "m_BtnShare", Button("btnShare", screen), "m_BtnWechat", Button("btnWechat", screen), "m_BtnRanking", screen.transform.Find("btnRanking").gameObject,
            "m_GachaBtn", screen.transform.Find("btnGoGacha").gameObject, "m_GotoMenuBtn", screen.transform.Find("btnGoMenu").gameObject,
            "m_GiftBtn", gift, "m_OpenGiftCutdownLabel", Label("GiftCutdown", screen), "m_OpenGiftSign", Label("GiftSign", screen, "Gift ready!").gameObject,
            "m_DieTip", Label("DieTip", screen), "m_WatchAdBtn", watchAd.GetComponent<Button>(), "m_CoinEffect", coinEffect,
            "m_ShareEffect", Make("ShareEffect", screen));
    }

    /// <summary>A screen of UIDirector's: its animator closes it with an event at the end of "Out".</summary>
    static T Screen<T>(Type type) where T : HEBaseUI
    {
        // The screen is named after its type and starts inactive, so Program.Look lists it only
        // once it is shown.
        GameObject screen = Hidden(type.ToString(), s_Canvas);
        Host.AddAnimationEvent(screen.AddComponent<Animator>(), "Out", "SendAnimationEvent", 0);
        screen.AddComponent<AnimationEventSystem>();
        T ui = screen.AddComponent<T>();
        s_Screens.Add(new UIDirector.UIData { type = type, ui = ui });
        return ui;
    }

    static void Tutorial<T>(Type type, string text) where T : HEBaseUI
    {
        GameObject popup = Screen<T>(type).gameObject;
        Label("Text", popup, text);
        Button("btnOk", popup);
    }

    /// <summary>Serialized fields, as name and value pairs.</summary>
    static T Set<T>(T component, params object[] fields)
    {
        // Arguments must alternate name then value. An odd count throws IndexOutOfRangeException
        // on the last name, and a name that is not a string throws InvalidCastException.
        for (int i = 0; i < fields.Length; i += 2)
        {
            Host.Set(component, (string)fields[i], fields[i + 1]);
        }
        return component;
    }

    static T Add<T>(GameObject go, params object[] fields) where T : Component
    {
        return Set(go.AddComponent<T>(), fields);
    }

    static GameObject Root(string name)
    {
        // Roots start inactive, so components added during wiring do not Awake until Build
        // activates them.
        GameObject root = new GameObject(name);
        root.SetActive(false);
        s_Roots.Add(root);
        return root;
    }

    static GameObject Make(string name, GameObject parent)
    {
        GameObject go = new GameObject(name);
        // Children of an inactive root are inactive in the hierarchy until that root is activated.
        go.transform.SetParent(parent.transform);
        return go;
    }

    static GameObject Hidden(string name, GameObject parent)
    {
        // A hidden child stays inactive after its root wakes, and its components Awake only when
        // it is first shown.
        GameObject go = Make(name, parent);
        go.SetActive(false);
        return go;
    }

    static GameObject Button(string name, GameObject parent)
    {
        GameObject button = Make(name, parent);
        button.AddComponent<Button>();
        return button;
    }

    static Text Label(string name, GameObject parent, string text = "")
    {
        Text label = Make(name, parent).AddComponent<Text>();
        // Labels with no text default to the empty string.
        label.text = text;
        return label;
    }

    static void Localized<T>(GameObject parent, string key) where T : MonoBehaviour
    {
        // The label is named after its key and carries that key as m_LocalizationKey.
        Text label = Label(key, parent);
        Host.Set(label.gameObject.AddComponent<T>(), "m_LocalizationKey", key);
    }
}
