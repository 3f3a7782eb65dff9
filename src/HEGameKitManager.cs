/*
 * Wraps Unity's Social API on the Google Play Games platform. InitGameKitModel activates the
 * platform and authenticates the local user. On success it stores a profile and, when a
 * leaderboard id was given, starts loading that leaderboard's scores and the friend list. Loaded
 * data builds up in fields exposed through read-only properties that return the collections
 * themselves. The report and show methods pass straight through to Social.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;

internal class HEGameKitManager : ElneDor<HEGameKitManager>
{
	/// <summary>
	/// Static, so the guard spans instances: a second InitGameKitModel call is ignored even if the
	/// first authentication failed.
	/// </summary>
	private static bool m_InitCalled = false;
	private string m_DefaultRankId;
	private HEUserProfile m_LocalUserData;
    private Hashtable m_FriendsData = new Hashtable();
	private List<HEScore> m_ScoresData = new List<HEScore>();

	public HEUserProfile LocalUserData{
		get{
			return this.m_LocalUserData;
		}
	}

    public Hashtable FriendsData{
        get{
            return m_FriendsData;
        }
    }

	public List<HEScore> ScoresData{
		get{
			return this.m_ScoresData;
		}
	}

    #region User Interface Functions
    public void InitGameKitModel(string rank = null)
	{
		if (m_InitCalled) {
			return;
		}
		m_InitCalled = true;

		this.m_DefaultRankId = rank;

        PlayGamesPlatform.Activate();
        Social.localUser.Authenticate((bool success) =>
        {
            if (success)
			{
				this.m_LocalUserData = new HEUserProfile(Social.localUser.id, Social.localUser.userName, Social.localUser.image);
				// A null or empty rank ends here; the profile is kept but no scores or friends are
				// requested.
				if (rank == null || rank.Length <= 0) {
					return;
				}

				this.LoadScoresData();
				this.LoadFriendsData();
            }
        });
    }

    public void GetHighScoreForLeaderboard(string identifier)
    {
    }

    public void ReportScore(int score, string identifier)
    {
		Social.ReportScore(score, identifier, (succuss) => {

        });
    }

    public void ShowLeaderboard()
    {
        Social.ShowLeaderboardUI();
    }

    public void ReportAchievement(string identifier, double percentComplete, bool displayNotification)
    {
		Social.ReportProgress(identifier, percentComplete, (success) => {
        });
    }

    public void ShowAchievements()
    {
        Social.ShowAchievementsUI();
    }

    public void ResetAchievements()
    {
        
    }
	#endregion

	#region Private Functions
	private void LoadFriendsData()
	{
		Social.localUser.LoadFriends(loadSuccess => {
			IUserProfile[] friends = Social.localUser.friends;
			foreach (IUserProfile friend in friends) {
				HEUserProfile profile = new HEUserProfile(friend.id, friend.userName, friend.image);
                m_FriendsData.Add(friend.id, profile);
			}
		});
	}

	private void LoadScoresData()
	{
		// Uses the leaderboard id stored at init and appends one HEScore per returned entry,
		// copying the user id, the raw value and the display string.
		Social.LoadScores(this.m_DefaultRankId, (IScore[] scores) =>
		{
			foreach (var score in scores)
			{
				this.m_ScoresData.Add(new HEScore(score.userID, score.value, score.formattedValue));
			}
		});
	}

	#endregion
}
