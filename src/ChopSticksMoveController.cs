/*
 * Swings the chopsticks during play while the status is IDLE. Each FixedUpdate eases the body
 * toward m_TargetAngle and the Sticks child toward m_TargetLocalAngles. When the sticks arrive,
 * GenerateNextPosAngle draws a new random target and raises IsNewMove for PreJudgeGetFood. After a
 * wide swing, a few short swings follow while GameManager reports food near the chopsticks.
 */
using UnityEngine;

public class ChopSticksMoveController : MonoBehaviour
{
    private Transform m_Transform;
    private Transform m_SticksTransform;
    private Transform m_ArmTransform;
    private Transform m_FoodTransfom;
    private Vector3 m_TargetAngle = Vector3.one;
    [HideInInspector]
    public Vector3 m_TargetLocalAngles = Vector3.zero;
    private float m_OriginalX;
    private Vector3 m_PreviousPos;
    private int m_RemainStayTimes;
    [HideInInspector]
    public bool IsNewMove = true;

    // Use this for initialization
    void Awake()
    {
        m_Transform = transform;
        m_SticksTransform = m_Transform.FindChild("Sticks");
        m_ArmTransform = m_SticksTransform.Find("Arm");
        m_OriginalX = m_ArmTransform.localPosition.x;
        // m_RemainStayTimes starts at 0, so the first call takes the wide branch and never queries
        // GameManager.
        GenerateNextPosAngle();
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        if (!GameContext.InGame)
        {
            return;
        }

        if (GameContext.ChopStickStatus != EChopStickStatus.IDLE)
        {
            return;
        }

        // Only the sticks' local angle decides arrival. Within 1° of its target a new pair is
        // drawn, even if the body is still turning.
        if (Mathf.Abs(CommonFuncs.ReviseAngle(m_SticksTransform.localEulerAngles.z) - CommonFuncs.ReviseAngle(m_TargetLocalAngles.z)) > 1)
        {
            Vector3 temp = m_Transform.localEulerAngles;
            temp.z = CommonFuncs.ReviseAngleByTargetAngle(temp.z, m_TargetAngle.z);
            // Each rotation closes 8% of its remaining gap every fixed step.
            m_Transform.localEulerAngles = Vector3.Lerp(temp, m_TargetAngle, 0.08f);

            temp.z = CommonFuncs.ReviseAngle(m_SticksTransform.localEulerAngles.z);
            m_SticksTransform.localEulerAngles = Vector3.Lerp(temp, m_TargetLocalAngles, 0.08f);
        }
        else
        {
            GenerateNextPosAngle();
        }
    }

    private void GenerateNextPosAngle()
    {
        Vector3 dist;

        if (StillStay() && ElneDor<GameManager>.Instance.HasFoodNearChopSticks())
        {
            // The rolls are independent: about 30% back by 15 to 0.2°, 49% forward by 12 to 23.8°,
            // and 21% forward by 0 to 14.8°. The wide branch uses five times these values.
            if (Random.Range(0, 100) < 30)
            {
                dist = new Vector3(0, 0, Random.Range(-75, 0)) / 5f;
            }
            else if (Random.Range(0, 100) < 70)
            {
                dist = new Vector3(0, 0, Random.Range(60, 120)) / 5f;
            }
            else
            {
                dist = new Vector3(0, 0, Random.Range(0, 75)) / 5f;
            }

            ElneDor<GameManager>.Instance.StartFindFoodNearChopSticks();
        }
        else
        {
            // StayNumbers yields 2, 3 or 4 (the integer upper bound is exclusive), and the
            // decrement below leaves 1 to 3.
            m_RemainStayTimes = StayNumbers();
            if (Random.Range(0, 100) < 30)
            {
                dist = new Vector3(0, 0, Random.Range(-75, 0));
            }
            else if (Random.Range(0, 100) < 70)
            {
                dist = new Vector3(0, 0, Random.Range(60, 120));
            }
            else
            {
                dist = new Vector3(0, 0, Random.Range(0, 75));
            }
        }

        m_TargetAngle = m_Transform.localEulerAngles + dist;
        m_TargetAngle.z = CommonFuncs.ReviseAngle(m_TargetAngle.z);

        // The sticks' local target ranges from −25° to 14°.
        m_TargetLocalAngles = new Vector3(0, 0, Random.Range(-25, 15));
        m_RemainStayTimes--;
        IsNewMove = true;
    }

    private int StayNumbers()
    {
        return Random.Range(2, 5);
    }

    private bool StillStay()
    {
        return m_RemainStayTimes > 0;
    }
}
