/*
 * Immutable record of one leaderboard entry: the player's id, the raw score value and the text
 * form the platform formatted for display.
 */
using UnityEngine;

public class HEScore {
	private string m_UserId;
	private long m_Value;
	private string m_FormattedValue;

	public HEScore (string userId, long value, string formattedValue)
	{
		this.m_UserId = userId;
		this.m_Value = value;
		this.m_FormattedValue = formattedValue;
	}

	public string UserId{
		get{
			return this.m_UserId;
		}
	}

	public long Value{
		get{
			return this.m_Value;
		}
	}

	public string FormattedValue{
		get{
			return this.m_FormattedValue;
		}
	}
}
