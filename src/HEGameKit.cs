/*
 * Static entry points for leaderboards and achievements. Each method forwards to the
 * HEGameKitManager instance that ElneDor creates on first use. The getters return the manager's
 * live collections, which fill in asynchronously after InitGameKitModel authenticates, so right
 * after start-up they may be empty and the local profile null.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class HEGameKit {
    public static void InitGameKitModel(string rank = null)
    {
        // rank is the leaderboard id whose scores are loaded; null or empty skips loading both
        // scores and friends.
        ElneDor<HEGameKitManager>.Instance.InitGameKitModel(rank);
    }

    public static HEUserProfile GetLocalUserData()
    {
        return ElneDor<HEGameKitManager>.Instance.LocalUserData;
    }

    public static Hashtable GetFriendsData()
    {
        return ElneDor<HEGameKitManager>.Instance.FriendsData;
    }

    public static List<HEScore> GetScoresData()
    {
        return ElneDor<HEGameKitManager>.Instance.ScoresData;
    }

    public static void GetHighScoreForLeaderboard(string identifier)
    {
        ElneDor<HEGameKitManager>.Instance.GetHighScoreForLeaderboard(identifier);
    }

    public static void ReportScore(int score, string identifier)
    {
        ElneDor<HEGameKitManager>.Instance.ReportScore(score, identifier);
    }

    public static void ShowLeaderboard()
    {
        ElneDor<HEGameKitManager>.Instance.ShowLeaderboard();
    }

    public static void ReportAchievement(string identifier, double percentComplete, bool displayNotification)
    {
        ElneDor<HEGameKitManager>.Instance.ReportAchievement(identifier, percentComplete, displayNotification);
    }

    public static void ShowAchievements()
    {
        ElneDor<HEGameKitManager>.Instance.ShowAchievements();
    }

    public static void ResetAchievements()
    {
        ElneDor<HEGameKitManager>.Instance.ResetAchievements();
    }
}
