using UnityEngine;

/// <summary>
/// A food in the pot: it rises, floats idle up, sinks and rests, again and again, on scaled time.
/// Only while it floats idle up can the sticks grab it.
/// </summary>
public class FoodController : MonoBehaviour
{
    private enum EFloatState
    {
        Rise,
        FloatIdleUp,
        Sink,
        Rest
    }

    private Transform m_Transform;
    private Vector3 m_OriginScale;
    private EFloatState m_State;
    private float m_StateTime;
    private float m_StateLength;
    private int m_AimedTimes = 0;

    void Awake()
    {
        m_Transform = transform;
        m_OriginScale = m_Transform.localScale;
        SetState(EFloatState.Rest, Random.Range(0f, 1f));
    }

    void Update()
    {
        m_StateTime += Time.deltaTime;
        if (m_StateTime >= m_StateLength)
        {
            switch (m_State)
            {
                case EFloatState.Rest:
                    SetState(EFloatState.Rise, 0.5f);
                    break;
                case EFloatState.Rise:
                    SetState(EFloatState.FloatIdleUp, Random.Range(3f, 5f));
                    break;
                case EFloatState.FloatIdleUp:
                    SetState(EFloatState.Sink, 0.5f);
                    break;
                default:
                    SetState(EFloatState.Rest, Random.Range(1f, 2f));
                    break;
            }
        }

        // Under the soup the food shows at half its size.
        float up = 0.5f;
        if (m_State == EFloatState.FloatIdleUp)
        {
            up = 1f;
        }
        else if (m_State == EFloatState.Rise)
        {
            up = 0.5f + 0.5f * m_StateTime / m_StateLength;
        }
        else if (m_State == EFloatState.Sink)
        {
            up = 1f - 0.5f * m_StateTime / m_StateLength;
        }
        m_Transform.localScale = m_OriginScale * up;
    }

    private void SetState(EFloatState state, float length)
    {
        m_State = state;
        m_StateTime = 0f;
        m_StateLength = length;
    }

    public bool IsFloatIdleUp()
    {
        return m_State == EFloatState.FloatIdleUp;
    }

    public void AddAimedTimes()
    {
        m_AimedTimes++;
    }

    /// <summary>
    /// The sticks reached the food: it stops floating, goes with the arm and the grab completes.
    /// </summary>
    public void OnBeHit()
    {
        enabled = false;
        m_Transform.SetParent(GameContext.ArmContainer.transform);
        ElneDor<GameManager>.Instance.OnFoodBeHit(this);
        GameContext.ChopSticksController.PickUpComplete();
    }
}
