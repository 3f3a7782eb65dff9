/*
 * While in game, eases the main camera's orthographic size each LateUpdate: toward 4 while
 * following and back toward 5 otherwise. StartFollow and StopFollow switch between the two modes.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{

    private Transform m_Transform;
    private bool m_Following;
    private Vector3 m_CameraOriginPos;
    private Vector3 m_TargetPos;
    private Vector3 m_StartPos;

    // Use this for initialization
    void Awake()
    {
        m_Transform = gameObject.GetComponent<Transform>();
        m_StartPos = m_Transform.position;
    }

    // Use this for initialization
    void Start()
    {
        m_CameraOriginPos = m_Transform.position;
    }

    // Update is called once per frame
    void LateUpdate()
    {
        // Outside play the zoom is left as it is.
        if(!GameContext.InGame)
        {
            return;
        }

        float originSize = Camera.main.orthographicSize;
        if (m_Following)
        {
            // A fixed lerp fraction each frame gives easing that depends on frame rate: from size
            // 5, one frame gives 5 + (4 − 5) × 0.02 = 4.98.
            Camera.main.orthographicSize = Mathf.Lerp(originSize, 4f, 0.02f);
        }
        else
        {
            // Returning uses the faster 0.05 factor, so size 4 becomes 4.05 after one frame.
            Camera.main.orthographicSize = Mathf.Lerp(originSize, 5f, 0.05f);
        }
    }

    public void StartFollow(Vector3 targetPos)
    {
        m_TargetPos = new Vector3(targetPos.x, targetPos.y, m_Transform.position.z);
        m_Following = true;
    }

    public void StopFollow()
    {
        m_Following = false;
    }
}
