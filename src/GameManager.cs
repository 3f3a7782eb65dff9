using UnityEngine;

/// <summary>
/// Runs a round: starts it, scores each grab and ends it when a grab closes on nothing.
/// </summary>
public class GameManager : ElneDor<GameManager>
{
    private bool m_HasFoodNearChopSticks = false;
    private FoodController m_HitFood;

    void Start()
    {
        HEGameKit.InitGameKitModel(AppConfig.leaderboardID);
    }

    public void GameRestart()
    {
        ElneDor<GameDataManager>.Instance.Score = 0;
        ElneDor<GameDataManager>.Instance.haveBestScore = false;
        GameContext.InGame = true;
        GameContext.ChopStickStatus = EChopStickStatus.IDLE;
        GameContext.IsToGetFood = false;
        GameContext.ToGetFoodTarget = null;
        Resume();
        ElneDor<FoodsLoader>.Instance.Load();
    }

    public void Pause()
    {
        Time.timeScale = 0f;
    }

    public void Resume()
    {
        Time.timeScale = 1f;
    }

    /// <summary>
    /// Foods stop floating while their controllers are disabled.
    /// </summary>
    public void PauseFoods()
    {
        SetFoodsFloating(false);
    }

    public void ResumeFoods()
    {
        SetFoodsFloating(true);
    }

    private void SetFoodsFloating(bool floating)
    {
        foreach (FoodController food in FindObjectsOfType(typeof(FoodController)))
        {
            food.enabled = floating;
        }
    }

    public void FindFoodNearChopSticks()
    {
        m_HasFoodNearChopSticks = true;
    }

    public void StartFindFoodNearChopSticks()
    {
        m_HasFoodNearChopSticks = false;
    }

    public bool HasFoodNearChopSticks()
    {
        return m_HasFoodNearChopSticks;
    }

    /// <summary>
    /// A grab starts with no food; FoodController.OnBeHit hands one over if the sticks reach it.
    /// </summary>
    public void PickUp()
    {
        m_HitFood = null;
    }

    public void OnFoodBeHit(FoodController food)
    {
        m_HitFood = food;
    }

    public void EndCount()
    {
        if (m_HitFood != null)
        {
            ElneDor<GameDataManager>.Instance.Score += 1;
        }
    }

    /// <summary>
    /// A grab with food carries it to the front; one without ends the round.
    /// </summary>
    public void HitComplete()
    {
        if (m_HitFood != null)
        {
            GameContext.ChopSticksController.HitSuccess();
            return;
        }
        GameContext.ChopSticksController.HitNothing();
        GameContext.InGame = false;
        HEUIManager<UIDirector>.Instance.GameOver();
    }

    public bool CanRevive()
    {
        return ElneDor<GameDataManager>.Instance.Score > 0;
    }
}
