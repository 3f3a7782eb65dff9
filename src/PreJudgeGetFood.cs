/*
 * Each frame, casts a 2D ray from the parent's TopPoint to its DetactPoint against the Food layer.
 * It records in GameContext the first hit whose food is floating idle up, and PickUp snaps to that
 * food. It also counts an aim on that food once per new swing.
 */
using UnityEngine;

public class PreJudgeGetFood : MonoBehaviour
{
    private Transform m_Transform;

    private Transform m_StartPoint;
    private Transform m_EndPoint;

    void Start()
    {
        m_Transform = transform;
        // Both points are found through the parent, so this object must be their sibling.
        m_StartPoint = m_Transform.parent.Find("TopPoint");
        m_EndPoint = m_Transform.parent.Find("DetactPoint");
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.blue;
        if (GameContext.IsToGetFood && GameContext.ToGetFoodTarget != null)
        {
            Gizmos.DrawSphere(GameContext.ToGetFoodTarget.transform.position, 0.2f);
        }
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 direction = m_EndPoint.position - m_StartPoint.position;
        float distance = Vector3.Distance(m_StartPoint.position, m_EndPoint.position);

        RaycastHit2D[] hitInfos = Physics2D.RaycastAll(m_StartPoint.position, direction, distance, 1 << LayerMask.NameToLayer("Food"));
        foreach (RaycastHit2D info in hitInfos)
        {

            if (info.collider != null)
            {
                Transform parent = info.transform.parent;
                // The collider sits on a child of the food, and the FoodController is on its
                // parent.
                if (parent.GetComponent<FoodController>().IsFloatIdleUp())
                {
                    GameContext.IsToGetFood = true;
                    ElneDor<GameManager>.Instance.FindFoodNearChopSticks();
                    GameContext.ToGetFoodTarget = parent.gameObject;

                    // Clearing the flag at once stops later frames of the same swing from adding
                    // aims.
                    if (GameContext.ChopSticksController.IsNewMove())
                    {
                        parent.GetComponent<FoodController>().AddAimedTimes();
                        GameContext.ChopSticksController.SetNotNewMove();
                    }

                    return;
                }

            }
        }

        // Reached only when no hit qualifies. ToGetFoodTarget keeps its old value, so readers must
        // also check IsToGetFood.
        GameContext.IsToGetFood = false;
    }
}
