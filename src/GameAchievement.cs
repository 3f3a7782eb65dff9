using System.Collections.Generic;
using UnityEngine;

public class Achievement
{
    public string id;
    public string nameKey;
    public int bestScore;
}

/// <summary>
/// Best-score goals from Resources "Achievements"; each is announced once, after it is reached.
/// </summary>
public class GameAchievement : ElneDor<GameAchievement>
{
    private const string kAnnouncedKey = "AchievementAnnounced_";
    private List<Achievement> m_Achievements = new List<Achievement>();

    void Awake()
    {
        // One line each: id,name key,best score; the first line names the columns.
        string[] lines = Resources.Load<TextAsset>("Achievements").text.Split('\n');
        for (int i = 1; i < lines.Length; i++)
        {
            string[] fields = lines[i].Trim().Split(',');
            if (fields.Length == 3)
            {
                m_Achievements.Add(new Achievement { id = fields[0], nameKey = fields[1], bestScore = int.Parse(fields[2]) });
            }
        }
    }

    /// <summary>
    /// The achievements reached and not yet announced, in the file's order.
    /// </summary>
    public List<Achievement> GetFirstCompleteArchievement()
    {
        int bestScore = ElneDor<GameDataManager>.Instance.BestScore;
        return m_Achievements.FindAll(a => bestScore >= a.bestScore && PlayerPrefs.GetInt(kAnnouncedKey + a.id) == 0);
    }

    public void SetAnnounced(Achievement achievement)
    {
        PlayerPrefs.SetInt(kAnnouncedKey + achievement.id, 1);
    }
}
