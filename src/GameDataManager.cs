using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's data, kept in PlayerPrefs, and the round's score.
/// </summary>
public class GameDataManager : ElneDor<GameDataManager>
{
    private const string kBestScoreKey = "BestScore";
    private const string kGoldKey = "Gold";
    private const string kOpenGiftTimesKey = "OpenGiftTimes";
    private const string kFirstLaunchDateKey = "FirstLaunchDate";
    // Set by the achievements screen and the appraise popup, which are not in this code.
    private const string kAchievementVisitedKey = "AchievementVisitedInGameOver";
    private const string kAppraisedKey = "Appraised";

    private int m_Score = 0;
    private bool m_HaveBestScore = false;
    private FoodData m_FoodData = new FoodData();
    private GiftData m_GiftData = new GiftData();
    private DieDialogData m_DieDialogData = new DieDialogData();

    void Awake()
    {
        if (!PlayerPrefs.HasKey(kFirstLaunchDateKey))
        {
            PlayerPrefs.SetString(kFirstLaunchDateKey, Today());
        }
    }

    /// <summary>
    /// The round's score. A score above the best becomes the best.
    /// </summary>
    public int Score
    {
        get { return m_Score; }
        set
        {
            m_Score = value;
            if (m_Score > BestScore)
            {
                PlayerPrefs.SetInt(kBestScoreKey, m_Score);
                m_HaveBestScore = true;
            }
        }
    }

    public int BestScore
    {
        get { return PlayerPrefs.GetInt(kBestScoreKey); }
    }

    /// <summary>
    /// This round beat the best score.
    /// </summary>
    public bool haveBestScore
    {
        get { return m_HaveBestScore; }
        set { m_HaveBestScore = value; }
    }

    public int gold
    {
        get { return PlayerPrefs.GetInt(kGoldKey); }
    }

    public void AddGold(int count)
    {
        PlayerPrefs.SetInt(kGoldKey, gold + count);
    }

    public FoodData foodData
    {
        get { return m_FoodData; }
    }

    public GiftData giftData
    {
        get { return m_GiftData; }
    }

    public DieDialogData dieDialogData
    {
        get { return m_DieDialogData; }
    }

    public int GetOpenGiftTimes()
    {
        return PlayerPrefs.GetInt(kOpenGiftTimesKey);
    }

    /// <summary>
    /// Counts an opened gift and starts the wait for the next one.
    /// </summary>
    public void AddOpenGiftTimes()
    {
        PlayerPrefs.SetInt(kOpenGiftTimesKey, GetOpenGiftTimes() + 1);
        PlayerPrefs.SetString(GiftData.kLastOpenTimeKey, DateTime.Now.Ticks.ToString());
    }

    /// <summary>
    /// The game was first launched today.
    /// </summary>
    public bool IsFirstDay()
    {
        return PlayerPrefs.GetString(kFirstLaunchDateKey) == Today();
    }

    public bool IsAchievementVisitedInGameOver()
    {
        return PlayerPrefs.GetInt(kAchievementVisitedKey) == 1;
    }

    /// <summary>
    /// No revive video on the first day, as no interstitial either.
    /// </summary>
    public bool CanRevive()
    {
        return !IsFirstDay();
    }

    public bool CanAppraise()
    {
        return !IsFirstDay() && PlayerPrefs.GetInt(kAppraisedKey) == 0;
    }

    private static string Today()
    {
        return DateTime.Today.ToString("yyyy-MM-dd");
    }
}

/// <summary>
/// The food prefabs under Resources "Food". Level-1 foods are unlocked from the start; the gacha,
/// shop and reward screens unlock the rest.
/// </summary>
public class FoodData
{
    private const string kUnlockedKey = "FoodUnlocked_";

    /// <summary>
    /// The keys chosen on the food selection screen; none loads the default foods.
    /// </summary>
    public List<string> selectFoods = new List<string>();

    public FoodInfo GetFoodInfo(string key)
    {
        foreach (FoodInfo info in GetAllFoods())
        {
            if (info.key == key)
            {
                return info;
            }
        }
        return null;
    }

    public FoodInfo[] GetLockFoods()
    {
        return GetAllFoods().FindAll(info => info.level > 1 && PlayerPrefs.GetInt(kUnlockedKey + info.key) == 0).ToArray();
    }

    private List<FoodInfo> GetAllFoods()
    {
        List<FoodInfo> foods = new List<FoodInfo>();
        foreach (GameObject prefab in Resources.LoadAll<GameObject>("Food"))
        {
            foods.Add(prefab.GetComponent<FoodInfo>());
        }
        return foods;
    }
}

/// <summary>
/// The gift comes back a fixed wait after it was last opened; the first one is there at once.
/// </summary>
public class GiftData
{
    public const string kLastOpenTimeKey = "LastOpenGiftTime";
    private const int kOpenWaitSeconds = 30 * 60;

    public int GetNextOpenLeftTime()
    {
        if (!PlayerPrefs.HasKey(kLastOpenTimeKey))
        {
            return 0;
        }
        DateTime lastOpen = new DateTime(long.Parse(PlayerPrefs.GetString(kLastOpenTimeKey)));
        return kOpenWaitSeconds - (int)(DateTime.Now - lastOpen).TotalSeconds;
    }

    public bool CanGetGift()
    {
        return GetNextOpenLeftTime() <= 0;
    }
}

/// <summary>
/// The game-over tip, a localization key by score band.
/// </summary>
public class DieDialogData
{
    public string GetDieTip(int score)
    {
        if (score >= 21)
        {
            return "kDieTip4";
        }
        if (score >= 11)
        {
            return "kDieTip3";
        }
        if (score >= 5)
        {
            return "kDieTip2";
        }
        return "kDieTip1";
    }
}
