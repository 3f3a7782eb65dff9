/*
 * While enabled, swaps an Image between two sprites every 0.04 s, using a coroutine started from
 * OnEnable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ChangeSpriteInterval : MonoBehaviour
{
    [SerializeField]
    private Sprite m_Sprite1;

    [SerializeField]
    private Sprite m_Sprite2;

    private Image m_Image;

    // Use this for initialization
    void Awake()
    {
        m_Image = GetComponent<Image>();
    }

    void OnEnable()
    {
        StartChange();
    }

    public void StartChange()
    {
        // Each call starts another loop. StopChange ends every coroutine on this component.
        StartCoroutine(Change());
    }

    public void StopChange()
    {
        StopAllCoroutines();
    }

    private IEnumerator Change()
    {
        while (true)
        {

            yield return new WaitForSeconds(0.04f);
            m_Image.sprite = m_Sprite1;

            yield return new WaitForSeconds(0.04f);
            m_Image.sprite = m_Sprite2;
        }
    }
}
