/*
 * Immutable holder for a player's id, display name and avatar texture, built from Social API
 * profiles for the local user and for each friend.
 */
using UnityEngine;

public class HEUserProfile {
	private string m_UserId;
	private string m_UserName;
	private Texture2D m_HeadImage;

    public HEUserProfile(string userId, string userName, Texture2D headImage)
	{
		this.m_UserId = userId;
		this.m_UserName = userName;
		this.m_HeadImage = headImage;
	}

	public string UserId{
		get{
			return m_UserId;
		}
	}

	public string UserName{
		get{
			return m_UserName;
		}
	}

    public Texture2D HeadImage
    {
		get{
			return m_HeadImage;
		}
    }
}
