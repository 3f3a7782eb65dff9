/*
 * Holds the game's fixed settings: in-app purchase product IDs, the gacha cost and count limits,
 * ad-watch and promotion rewards, a leaderboard ID, and store, share and social links. All members
 * are constants except the two social URLs.
 */
using UnityEngine;

internal class AppConfig
{

    public const string ShopIap1 = "hotpot_iap001";
    public const string ShopIap2 = "hotpot_iap002";
    public const string ShopIap3 = "hotpot_iap003";
    public const string ShopIap4 = "hotpot_iap004";
    public const string ShopIapSpecail = "hotpot_iap005";
    public const int GachaCost = 100;
    public const int WatchAdReward = 88;
    public const int PromoteReward = 188;
    public const int GachaSingleTimes = 20;
    public const int Unlock100GachaSingleTimes = 10;
    public const int GachaUnlockTimes = 5;

    public const string leaderboardID = "YOUR_LEADERBOARD_ID";
    /// <summary>
    /// Unlike the const members, this and the next link are static mutable fields, so code can
    /// replace them at run time.
    /// </summary>
    public static string FacebookUrl = "https://social.example/hotpotgame";
    public static string SinaUrl = "http://microblog.example/u/1000000000";
    public const string AppIdentifier = "com.example.Alien";
    public const string CompanyHome = "https://play.google.com/store/apps/developer?id=Example+Studio";
    public const string AppUrl = "https://play.google.com/store/apps/details?id=com.example.Alien";
    public const string GoodAppraiseUrl = "https://play.google.com/store/apps/details?id=com.example.Alien";
    public const string ShareUrl = "http://share.studio.example/?appid=1000000000";
}
