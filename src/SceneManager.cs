/*
 * Runs the slow-motion effect. RandSlowMotion rolls a chance and calls StartSlowMotion at a
 * target. StartSlowMotion pauses foods, sets Time.timeScale to 0.2, shows the effect image there,
 * tells every registered SceneController to zoom and makes the main camera follow. StopSlowMotion
 * undoes these through GameManager and the controllers.
 */
using System.Collections.Generic;
using UnityEngine;
public class SceneManager : ElneDor<SceneManager>
{
    Transform m_FocusPoint;
    [HideInInspector]
    public bool InSlowMotion = false;
    /// <summary>
    /// Each SceneController adds itself here from its Start through Regist; nothing removes
    /// entries.
    /// </summary>
    List<SceneController> m_Scenes = new List<SceneController>();

    GameObject m_Scene;

    Transform m_SlowEffect;

    // Use this for initialization
    void Start()
    {
        // Both lookups throw if the named object or child is missing; the effect image then starts
        // hidden.
        m_FocusPoint = GameObject.Find("FocusPoint").transform;
        m_SlowEffect = transform.Find("ImgSlowEffect").GetComponent<Transform>();
        HideSlowEffect();
    }

    public void RandSlowMotion()
    {
        // Integer Random.Range excludes the top, so rand is 0 to 99. A floating food target
        // triggers on 0 to 15 (16 in 100), otherwise on 0 to 5 (6 in 100).
        int rand = Random.Range(0, 100);
        if (GameContext.IsToGetFood && GameContext.ToGetFoodTarget != null && GameContext.ToGetFoodTarget.GetComponent<FoodController>().IsFloatIdleUp())
        {
            if (rand > 15)
            {
                return;
            }
            Debug.Log("IsToGetFood: " + GameContext.ToGetFoodTarget.name);
            StartSlowMotion(GameContext.ToGetFoodTarget.transform.position);
        }
        else
        {
            if (rand > 5)
            {
                return;
            }
            StartSlowMotion(m_FocusPoint.position);
        }
    }

    public void Regist(SceneController t)
    {
        m_Scenes.Add(t);
    }

    public void StartSlowMotion(Vector3 targetPos)
    {
        ElneDor<GameManager>.Instance.PauseFoods();
        InSlowMotion = true;
        // Game time runs at one fifth speed during slow motion.
        Time.timeScale = 0.2f;
        ShowSlowEffect(targetPos);

        foreach (SceneController t in m_Scenes)
        {
            t.StartSlowMotion();
        }
        Camera.main.GetComponent<CameraController>().StartFollow(targetPos);
    }

    public void StopSlowMotion()
    {
        ElneDor<GameManager>.Instance.ResumeFoods();
        InSlowMotion = false;
        ElneDor<GameManager>.Instance.Resume();
        HideSlowEffect();

        foreach (SceneController t in m_Scenes)
        {
            t.StopSlowMotion();
        }
        Camera.main.GetComponent<CameraController>().StopFollow();
    }

    public void ShowSlowEffect(Vector3 pos)
    {
        m_SlowEffect.gameObject.SetActive(true);
        m_SlowEffect.position = pos;
    }

    public void HideSlowEffect()
    {
        m_SlowEffect.gameObject.SetActive(false);
    }
}
