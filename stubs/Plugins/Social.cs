// Sign-in stand-in, like Unity's local platform: the local user signs in and has no friends;
// reported scores are kept in memory and come back from LoadScores; the UIs only log.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile
    {
        string id { get; }
        string userName { get; }
        Texture2D image { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        IUserProfile[] friends { get; }
        void Authenticate(Action<bool> callback);
        void LoadFriends(Action<bool> callback);
    }

    public interface IScore
    {
        string userID { get; }
        long value { get; }
        string formattedValue { get; }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        class LocalUser : ILocalUser
        {
            public bool authenticated;
            public string id { get { return "0"; } }
            public string userName { get { return "Local User"; } }
            public Texture2D image { get { return null; } }
            public IUserProfile[] friends { get { return new IUserProfile[0]; } }

            public void Authenticate(Action<bool> callback)
            {
                authenticated = true;
                callback(true);
            }

            public void LoadFriends(Action<bool> callback) { callback(true); }
        }

        class Score : IScore
        {
            public string userID { get; set; }
            public long value { get; set; }
            public string formattedValue { get { return value.ToString(); } }
        }

        static LocalUser s_LocalUser = new LocalUser();
        static Dictionary<string, List<IScore>> s_Boards = new Dictionary<string, List<IScore>>();

        public static ILocalUser localUser { get { return s_LocalUser; } }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!s_Boards.ContainsKey(board)) s_Boards[board] = new List<IScore>();
            s_Boards[board].Add(new Score { userID = s_LocalUser.id, value = score });
            callback(s_LocalUser.authenticated);
        }

        public static void LoadScores(string board, Action<IScore[]> callback)
        {
            List<IScore> scores;
            callback(s_Boards.TryGetValue(board, out scores) ? scores.ToArray() : new IScore[0]);
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Debug.Log("Achievement " + achievementID + ": " + progress + "%");
            callback(s_LocalUser.authenticated);
        }

        public static void ShowLeaderboardUI() { Debug.Log("Leaderboard UI"); }

        public static void ShowAchievementsUI() { Debug.Log("Achievements UI"); }
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        /// <summary>Unity's local platform stays the one Social uses.</summary>
        public static void Activate() { UnityEngine.Debug.Log("Play Games activated"); }
    }
}
