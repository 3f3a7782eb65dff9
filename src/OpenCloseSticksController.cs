/*
 * Rotates the LeftStick and RightStick children relative to the angles they had in Awake, each as
 * a DOTween rotation over the given time. Open spreads them by 2°, close turns them 2.5° the other
 * way, and idle restores the originals.
 */
using UnityEngine;
using DG.Tweening;

public class OpenCloseSticksController : MonoBehaviour
{
    private Transform m_Transform;
    private Transform m_LeftStick;
    private Transform m_RightStick;

    private Vector3 m_LeftAnglesOrigin;
    private Vector3 m_RightAnglesOrigin;

    // Use this for initialization
    void Awake()
    {
        m_Transform = transform;
        m_LeftStick = m_Transform.Find("LeftStick");
        m_RightStick = m_Transform.Find("RightStick");

        m_LeftAnglesOrigin = m_LeftStick.localEulerAngles;
        m_RightAnglesOrigin = m_RightStick.localEulerAngles;
    }

    // Use this for initialization
    void Start()
    {
        // Begins in the closed pose.
        CloseSticks(0f);
    }

    public void OpenSticks(float time)
    {
        m_LeftStick.DOLocalRotate(m_LeftAnglesOrigin + new Vector3(0f, 0f, 2f), time);
        m_RightStick.DOLocalRotate(m_RightAnglesOrigin + new Vector3(0f, 0f, -2f), time);
    }

    public void IdleSticks(float time = 0)
    {
        m_LeftStick.DOLocalRotate(m_LeftAnglesOrigin, time);
        m_RightStick.DOLocalRotate(m_RightAnglesOrigin, time);
    }

    public void CloseSticks(float time = 0)
    {
        // Left goes −2.5° and right +2.5°, the mirror of OpenSticks' +2/−2. The zero default suits
        // callers that set the pose every frame.
        m_LeftStick.DOLocalRotate(m_LeftAnglesOrigin + new Vector3(0f, 0f, -2.5f), time);
        m_RightStick.DOLocalRotate(m_RightAnglesOrigin + new Vector3(0f, 0f, 2.5f), time);
    }
}
