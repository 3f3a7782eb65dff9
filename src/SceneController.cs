/*
 * Eases this object's scale each frame toward 1.25 times its starting scale while slow motion is
 * on, and back to the starting scale otherwise. It registers with the SceneManager singleton,
 * which flips the flag for it.
 */
using UnityEngine;
public class SceneController : MonoBehaviour
{
    Vector3 m_OriginScale;

    public bool m_SlowMotion;

    Transform m_Transform;




    void Awake()
    {
        m_Transform = this.transform;
        m_OriginScale = m_Transform.localScale;
    }

    // Use this for initialization
    void Start()
    {
        ElneDor<SceneManager>.Instance.Regist(this);
    }

    // Update is called once per frame
    void LateUpdate()
    {
        Vector3 nowScale = m_Transform.localScale;

        if (m_SlowMotion)
        {
            // Lerp closes a fixed 2% of the remaining gap each frame without deltaTime, so
            // Time.timeScale does not slow the zoom.
            m_Transform.localScale = Vector3.Lerp(nowScale, 1.25f * m_OriginScale, 0.02f);
        }
        else
        {
            m_Transform.localScale = Vector3.Lerp(nowScale, m_OriginScale, 0.05f);
        }
    }

    public void StartSlowMotion()
    {
        m_SlowMotion = true;
    }

    public void StopSlowMotion()
    {
        m_SlowMotion = false;
    }
}
