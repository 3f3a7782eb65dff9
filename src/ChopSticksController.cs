/*
 * Runs the chopstick arm's grab cycle. A click or Space while the status is IDLE calls PickUp. The
 * arm winds back, then either snaps onto the food that PreJudgeGetFood targeted and calls its
 * OnBeHit, or thrusts forward and calls PickUpComplete. HitSuccess carries the held food along an
 * arc toward (0, −6, 0) while enlarging the arm, has FoodGenerator replace the food, and
 * BackToPrevious restores the pose. HitNothing just returns the arm to rest. Both of these return
 * paths end in PickUpAnimComplete, which sets IDLE.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.EventSystems;

public class ChopSticksController : MonoBehaviour
{
    private Transform m_Transform;
    private Transform m_SticksTransform;
    private Transform m_ArmTransform;
    private Transform m_FoodTransfom;
    private Transform m_TopTransform;
    private Animator m_SticksAnim;
    private Vector3 m_PreviousAngles;
    private Vector3 m_PreviousSmallAngle;
    private Vector3 m_OriginalPos;
    /// <summary>
    /// Local offset used for the wind-up before a grab and for the return in BackToPrevious.
    /// </summary>
    private Vector3 m_BackMoveDist = new Vector3(0.3f, 0f, 0f);

    private PreJudgeGetFood m_PreJudgeGetFoodScript;
    private ChangeArmController m_ChangeArmContollerScript;
    private ChopSticksMoveController m_ChopSticksMoveControllerScript;
    private OpenCloseSticksController m_OpenCloseSticksControllerScript;

    // Use this for initialization
    void Awake()
    {
        m_Transform = transform;
        m_SticksTransform = m_Transform.FindChild("Sticks");
        m_ArmTransform = m_SticksTransform.Find("Arm");
        m_TopTransform = m_ArmTransform.Find("TopPoint");
        // Rest position captured in Awake. HitSuccess, HitNothing and BackToPrevious all move
        // relative to it.
        m_OriginalPos = m_ArmTransform.localPosition;
        m_ChangeArmContollerScript = GetComponent<ChangeArmController>();
        m_ChopSticksMoveControllerScript = GetComponent<ChopSticksMoveController>();
        m_PreJudgeGetFoodScript = GetComponentInChildren<PreJudgeGetFood>();
        m_OpenCloseSticksControllerScript = GetComponentInChildren<OpenCloseSticksController>();
    }

    // Use this for initialization
    void Start()
    {
        // Registered globally so that PreJudgeGetFood can call IsNewMove and SetNotNewMove.
        GameContext.ChopSticksController = this;
        GameContext.ArmContainer = m_ArmTransform.gameObject;
    }

    private void TestPickUp()
    {
        if (!GameContext.InGame || GameContext.ChopStickStatus != EChopStickStatus.IDLE)
        {
            return;
        }

        PickUp();
    }

    // Update is called once per frame
    void Update()
    {
        if (!GameContext.InGame)
        {
            return;
        }

        if (IsPointerOverUIObject())
        {
            return;
        }

        // Only IDLE starts a grab. PickUp changes the status at once, so clicks during a grab are
        // ignored and ChopSticksMoveController stops swinging.
        if (GameContext.ChopStickStatus == EChopStickStatus.IDLE)
        {
            if (Input.GetButtonDown("Fire1") || Input.GetKeyDown(KeyCode.Space))
            {
                PickUp();
            }
        }
    }

    private bool IsPointerOverUIObject()
    {
        // Only the first touch is checked. With no touches this reports false.
        if (Input.touchCount > 0)
        {
            return EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId);
        }
        return false;
    }

    private void PickUp()
    {
        GameContext.ChopStickStatus = EChopStickStatus.IN_PICK_BACK;
        // Slow motion covers only the 0.25 s wind-up and stops in its completion callback.
        ElneDor<SceneManager>.Instance.RandSlowMotion();
        m_OpenCloseSticksControllerScript.OpenSticks(0.25f);
        //筷子后撤;
        m_ArmTransform.DOBlendableLocalMoveBy(-m_BackMoveDist, 0.25f).OnComplete(() =>
        {
            //抓取前向动作;
            ElneDor<SceneManager>.Instance.StopSlowMotion();

            GameContext.ChopStickStatus = EChopStickStatus.IN_PICK;

            ElneDor<GameManager>.Instance.PickUp();

            Debug.Log("PickUp");


            // Snaps onto the food only if a target is marked and that food is still floating idle
            // up when the wind-up ends.
            if (GameContext.IsToGetFood && GameContext.ToGetFoodTarget != null
                && GameContext.ToGetFoodTarget.GetComponent<FoodController>().IsFloatIdleUp())
            {
                // Kept in a local, so the hit callback uses this food even if GameContext's target
                // changes during the 0.05 s move.
                GameObject target = GameContext.ToGetFoodTarget;
                m_OpenCloseSticksControllerScript.CloseSticks(0.05f);

                // World-space offset that brings the TopPoint child onto the food.
                Vector3 distance = target.transform.position - m_TopTransform.position;
                m_ArmTransform.DOBlendableMoveBy(distance, 0.05f).OnComplete(() =>
                {
                    target.GetComponent<FoodController>().OnBeHit();
                }).OnUpdate(() => { });
            }
            else
            {
                // Miss path: thrust 1.5 units along local X over 0.15 s, then call PickUpComplete.
                Vector3 distance = new Vector3(1.5f, 0f, 0f);
                m_OpenCloseSticksControllerScript.CloseSticks(0.15f);
                m_ArmTransform.DOBlendableLocalMoveBy(distance, 0.15f).SetEase(Ease.OutQuint).OnComplete(PickUpComplete).OnUpdate(() => { });
            }

        }).OnUpdate(() => { });
    }

    public void PickUpComplete()
    {
        // When CanPickUpComplete is false, the status stays IN_PICK and nothing is reported.
        if (GameContext.CanPickUpComplete == false)
        {
            return;
        }

        m_ArmTransform.DOKill();
        GameContext.ChopStickStatus = EChopStickStatus.IN_COMBINE;
        ElneDor<GameManager>.Instance.EndCount();
        ElneDor<GameManager>.Instance.HitComplete();
    }

    public void PickUpAnimComplete()
    {
        GameContext.ChopStickStatus = EChopStickStatus.IDLE;
    }

    public void HitSuccess()
    {
        m_PreviousAngles = m_Transform.localEulerAngles;
        m_PreviousSmallAngle = m_SticksTransform.localEulerAngles;
        // The grabbed food is taken to be the arm's last child, so it must already be parented
        // under the arm.
        m_FoodTransfom = m_ArmTransform.GetChild(m_ArmTransform.childCount - 1);

        m_ArmTransform.DOScale(Vector3.one, 0.1f);

        // With factor 2, the arm ends as far behind rest as it was in front: 1.5 out becomes 1.5
        // behind. For a body angle between 45° and 135°, only 30% of the way back is covered, so
        // 1.5 becomes 1.05.
        float times = 2f;

        if (m_Transform.localEulerAngles.z > 45f && m_Transform.localEulerAngles.z < 135f)
        {
            times = 0.3f;
        }
        m_ArmTransform.DOBlendableLocalMoveBy((m_OriginalPos - m_ArmTransform.localPosition) * times, 0.2f).SetEase(Ease.InOutCubic).OnComplete(() =>
        {
            StartCoroutine(MoveFoodToFront());
        });
    }

    private IEnumerator MoveFoodToFront()
    {
        // The food travels on a circle of radius 10 from TopPoint to (0, −6, 0). The centre lies
        // on the chord's perpendicular bisector, sqrt(r² − (d/2)²) from the midpoint, which is
        // real only while the two points are at most 20 apart.
        float radius = 10f;
        Vector3 endPosition = new Vector3(0f, -6f, 0f);
        Vector3 startPosition = m_TopTransform.position;

        bool IsLeft = true;
        if (m_Transform.localEulerAngles.z > 270f || m_Transform.localEulerAngles.z < 90f)
        {
            IsLeft = true;
        }
        else
        {
            IsLeft = false;
        }

        Vector3 center;
        if (IsLeft)
        {
            float startEndDist = Vector3.Distance(startPosition, endPosition);
            Vector3 startEndMiddlePoint = (startPosition + endPosition) / 2f;
            Vector3 startEnd = endPosition - startPosition;
            // (−y, x) turns the chord 90° counter-clockwise. The other branch uses (y, −x), the
            // clockwise side.
            Vector3 middleCenter = new Vector3(-startEnd.y, startEnd.x, 0f).normalized;
            center = startEndMiddlePoint + middleCenter * Mathf.Sqrt(Mathf.Pow(radius, 2f) - Mathf.Pow((startEndDist / 2f), 2f));
        }
        else
        {
            float startEndDist = Vector3.Distance(startPosition, endPosition);
            Vector3 startEndMiddlePoint = (startPosition + endPosition) / 2f;
            Vector3 startEnd = endPosition - startPosition;
            Vector3 middleCenter = new Vector3(startEnd.y, -startEnd.x, 0f).normalized;
            center = startEndMiddlePoint + middleCenter * Mathf.Sqrt(Mathf.Pow(radius, 2f) - Mathf.Pow((startEndDist / 2f), 2f));
        }

        float startAngle = Mathf.Atan2((startPosition - center).y, (startPosition - center).x) * Mathf.Rad2Deg;
        float endAngle = Mathf.Atan2((endPosition - center).y, (endPosition - center).x) * Mathf.Rad2Deg;

        // The loop stops by comparing these values, so the normalisation decides how far the arc
        // walks.
        if (IsLeft)
        {
            startAngle = CommonFuncs.ReviseAngle0To360(startAngle);
            endAngle = CommonFuncs.ReviseAngle0To360(endAngle);
        }
        else
        {
            startAngle = CommonFuncs.ReviseAngle(startAngle);
            endAngle = CommonFuncs.ReviseAngle(endAngle);
        }

        float currentAngle = startAngle;

        Vector3 targetAngle = new Vector3(0f, 0f, 180f);
        Vector3 targetSmallAngle = Vector3.zero;

        Vector3 startScale = m_ArmTransform.localScale;
        Vector3 startAngles = m_Transform.localEulerAngles;
        Vector3 startSmallAngles = m_SticksTransform.localEulerAngles;

        // Choosing 0 or 360 to suit the current angle makes the Euler lerp head for the nearer
        // equivalent: 300° moves toward 360° instead of back through 180°.
        if (m_Transform.localEulerAngles.z > 270f)
        {
            targetAngle = new Vector3(0f, 0f, 360f);
        }
        else if (m_Transform.localEulerAngles.z < 90f)
        {
            targetAngle = Vector3.zero;
        }

        if (m_SticksTransform.localEulerAngles.z > 180f)
        {
            targetSmallAngle = new Vector3(0f, 0f, 360f);
        }
        float deltaAngle = 2f;
        // Step count for the arc: 200° to 260° at 2° a step gives 30. Scale and stick angle
        // advance by currentTimes/times, so the scale grows toward 4.
        float times = Mathf.Abs((endAngle - startAngle) / deltaAngle);
        float currentTimes = 0f;

        while ((IsLeft && currentAngle < endAngle) || (!IsLeft && currentAngle > endAngle))
        {
            if (IsLeft)
            {
                currentAngle += deltaAngle;
            }
            else
            {
                currentAngle -= deltaAngle;
            }

            Vector3 newPos = center + (new Vector3(Mathf.Cos(currentAngle * Mathf.Deg2Rad), Mathf.Sin(currentAngle * Mathf.Deg2Rad))) * radius;
            Vector3 dist = newPos - m_TopTransform.position;

            // Moves the whole arm by the tip's offset, so that TopPoint, not the arm's origin,
            // follows the circle.
            m_ArmTransform.position += dist;
            m_ArmTransform.localScale = startScale + (Vector3.one * 4f - startScale) * (currentTimes / times);
            // Body rotation closes 15% of the remaining gap each step, not a linear share.
            m_Transform.localEulerAngles = Vector3.Lerp(m_Transform.localEulerAngles, targetAngle, 0.15f);
            m_SticksTransform.localEulerAngles = startSmallAngles + (targetSmallAngle - startSmallAngles) * (currentTimes / times);

            currentTimes++;
            // Each step resumes on a later frame, so the arc advances about one step per frame.
            yield return new WaitForSeconds(0.001f);
        }

        ElneDor<FoodGenerator>.Instance.DestroyOneAndProduceOne(m_FoodTransfom.gameObject);
        // Invoked by method name, so renaming BackToPrevious breaks this call.
        Invoke("BackToPrevious", 0.1f);
        yield return null;
    }

    public void HitNothing()
    {
        // Stops any running thrust, returns to rest in 0.05 s, then sets IDLE.
        m_ArmTransform.DOKill();
        m_ArmTransform.DOLocalMove(m_OriginalPos, 0.05f).OnComplete(() =>
        {
            PickUpAnimComplete();
        });
    }

    public void SetAnim(Animator anim)
    {
        m_SticksAnim = anim;
    }

    /// <summary>
    /// Pass-through to ChopSticksMoveController's flag. PreJudgeGetFood reads and clears it, so
    /// each new swing counts an aim only once.
    /// </summary>
    public bool IsNewMove()
    {
        return m_ChopSticksMoveControllerScript.IsNewMove;
    }

    public void SetNotNewMove()
    {
        m_ChopSticksMoveControllerScript.IsNewMove = false;
    }

    private void BackToPrevious()
    {
        // Restores the pose saved in HitSuccess, then starts one offset behind rest.
        m_ArmTransform.localScale = Vector3.one;
        m_SticksTransform.localEulerAngles = m_PreviousSmallAngle;
        m_Transform.localEulerAngles = m_PreviousAngles;
        m_ArmTransform.localPosition = m_OriginalPos - m_BackMoveDist;

        // With the 0.3 offset, the arm moves from rest −0.3 to rest +0.3 along X in 0.2 s, and the
        // sticks are closed with zero duration on every tween update.
        m_ArmTransform.DOBlendableLocalMoveBy(2 * m_BackMoveDist, 0.2f).OnComplete(PickUpAnimComplete).OnUpdate(() =>
        {
            m_OpenCloseSticksControllerScript.CloseSticks();
        });
    }
}
