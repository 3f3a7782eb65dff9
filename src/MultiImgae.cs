using System;
using UnityEngine;

/// <summary>
/// Swaps the image per named state, moves the "Score" child to that state's anchor, and resizes to
/// the sprite.
/// </summary>
public class MultiImgae : MonoBehaviour
{
    [Serializable]
    private struct StateData
    {
        public string state;
        public Sprite source;
        public Transform scorePositionTransform;
    }

    [SerializeField]
    private StateData[] m_States = null;
    private Transform m_ScoreTransform = null;

    void Awake()
    {
        // Without a child named "Score" this is null, and score positioning is skipped.
        m_ScoreTransform = transform.GetComponent<RectTransform>().Find("Score");
    }

    /// <summary>
    /// 更換狀態
    /// 由狀態列表中搜尋比對來更換
    /// </summary>
    /// <param name="state"></param>
    public void ChangeStage(string state)
    {
        // An unknown state leaves sprite, size and score position unchanged.
        Sprite sp = GetStateSprite(state);
        if (sp != null)
        {    
            GetComponent<UnityEngine.UI.Image>().sprite = sp;

            if (m_ScoreTransform != null)
            {
                m_ScoreTransform.position = GetStateScorePosition(state);
            }

            RectTransform rTransform = GetComponent<RectTransform>();
            // Bounds are in world units; ×100 assumes 100 pixels per unit. A sprite 1.28 units
            // wide gets width 128.
            rTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, sp.bounds.size.x * 100);
            rTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, sp.bounds.size.y * 100);
        }
    }

    /// <summary>
    /// 由表中讀取圖片來源
    /// </summary>
    /// <param name="state"></param>
    /// <returns></returns>
    private Sprite GetStateSprite(string state)
    {
        foreach (var s in m_States)
        {
            if (s.state == state)
            {
                return s.source;
            }
        }
        return null;
    }

    /// <summary>
    /// 由表中讀取分數圖層的位置
    /// </summary>
    /// <param name="state"></param>
    /// <returns></returns>
    private Vector3 GetStateScorePosition(string state)
    {
        foreach (var s in m_States)
        {
            if (s.state == state)
            {
                // Every state needs its anchor Transform assigned; its world position is copied.
                return s.scorePositionTransform.position;
            }
        }
        // ChangeStage calls this only after a sprite matched, so it never gets this fallback.
        return Vector3.zero;
    }
}
