/*
 * Swaps the arm model under Sticks/Arm between a top and a bottom prefab as the parent rotates,
 * and records the choice in GameContext.ArmPosition. Each swap replaces the tagged old arm,
 * carries its animation state over to the new one, and passes the new Animator to the
 * ChopSticksController on the same object.
 */
using UnityEngine;
using DG.Tweening;

public class ChangeArmController : MonoBehaviour
{
    [SerializeField]
    private GameObject m_ArmBottom;

    [SerializeField]
    private GameObject m_ArmTop;

    private Transform m_Transform;
    private Animator m_SticksAnim;
    private Transform m_SticksTransform;
    private Transform m_ArmTransform;

    private ChopSticksController m_chopSticksControllerScript;

    // Use this for initialization
    void Awake()
    {
        m_Transform = transform;
        m_SticksTransform = m_Transform.FindChild("Sticks");
        m_ArmTransform = m_SticksTransform.Find("Arm");
        m_SticksAnim = GetComponentInChildren<Animator>();
        m_chopSticksControllerScript = GetComponent<ChopSticksController>();
    }

    // Use this for initialization
    void Start()
    {
        // The first pick uses the Euler Z angle: 270° gives Top and 90° gives Bottom.
        if (m_Transform.localEulerAngles.z > 180f)
        {
            ChangeArm(EArmPosition.Top);
        }
        else
        {
            ChangeArm(EArmPosition.Bottom);
        }

    }

    // Update is called once per frame
    void Update()
    {
        // Tests the sign of the quaternion's z component, not an Euler angle. Because of the
        // GameContext check, ChangeArm runs only when that sign and the stored position disagree.
        if (m_Transform.localRotation.z < 0f)
        {
            if (GameContext.ArmPosition == EArmPosition.Bottom)
            {
                ChangeArm(EArmPosition.Top);
            }
        }
        else
        {
            if (GameContext.ArmPosition == EArmPosition.Top)
            {
                ChangeArm(EArmPosition.Bottom);
            }
        }
    }

    private void ChangeArm(EArmPosition type)
    {
        GameContext.ArmPosition = type;
        GameObject originPrefab = null;
        // Only children tagged Arm are removed. Destroy takes effect at the end of the frame, so
        // the old arm's Animator can still be read below.
        foreach (Transform child in m_ArmTransform)
        {
            if (child.CompareTag("Arm"))
            {
                Destroy(child.gameObject);
            }
        }

        AnimatorStateInfo state = m_SticksAnim.GetCurrentAnimatorStateInfo(0);
        string stateName = string.Empty;
        float normalizeTime = 0f;


        // Only HandOpen and HandBite carry over with their progress. Any other state leaves an
        // empty name and time 0.
        if (state.IsName(@"Base Layer.HandOpen"))
        {
            stateName = "HandOpen";
            normalizeTime = state.normalizedTime;
        }
        else if (state.IsName(@"Base Layer.HandBite"))
        {
            stateName = "HandBite";
            normalizeTime = state.normalizedTime;
        }

        switch (type)
        {
            case EArmPosition.Bottom:
                originPrefab = m_ArmBottom;
                break;
            case EArmPosition.Top:
                originPrefab = m_ArmTop;
                break;
            default:
                break;
        }

        GameObject newArm = Instantiate(originPrefab, m_ArmTransform.transform.position, Quaternion.identity) as GameObject;
        newArm.transform.DOLocalRotate(Vector3.zero, 0f);
        newArm.transform.SetParent(m_ArmTransform);
        m_SticksAnim = newArm.GetComponentInChildren<Animator>();
        // Layer -1 lets Unity find the layer holding the state, and play resumes at the same
        // progress: 0.4 of HandOpen continues at 0.4 on the new arm.
        m_SticksAnim.Play(stateName, -1, normalizeTime);
        m_chopSticksControllerScript.SetAnim(m_SticksAnim);
    }
}
