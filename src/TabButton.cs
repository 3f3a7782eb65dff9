using UnityEngine;

public class TabButton : MonoBehaviour
{
    [SerializeField]
    private GameObject m_OnObj = null;
    [SerializeField]
    private GameObject m_OffObj = null;
    private bool m_IsOn = false;

    /// <summary>
    /// Exactly one of the two objects is active afterwards; both must be assigned.
    /// </summary>
    public void SetOn(bool value)
    {
        m_IsOn = value;
        m_OnObj.SetActive(value);
        m_OffObj.SetActive(!value);
    }
}
