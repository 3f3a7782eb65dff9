using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The bar above the screens: the sound button on menus, the pause button in play, and buying gold
/// when not in play.
/// </summary>
public class TopHead : MonoBehaviour
{
    [SerializeField]
    private GameObject m_BtnSound;
    [SerializeField]
    private GameObject m_BtnPause;
    [SerializeField]
    private Button m_BtnBuyGold;

    public void ShowSoundButton()
    {
        m_BtnSound.SetActive(true);
        m_BtnPause.SetActive(false);
    }

    public void ShowPauseButton()
    {
        m_BtnSound.SetActive(false);
        m_BtnPause.SetActive(true);
    }

    public void EnableBuyGold()
    {
        m_BtnBuyGold.interactable = true;
    }

    public void DisableBuyGold()
    {
        m_BtnBuyGold.interactable = false;
    }

    /// <summary>
    /// The pause button's click.
    /// </summary>
    public void DoPause()
    {
        ElneDor<GameManager>.Instance.Pause();
        HEUIManager<UIDirector>.Instance.ShowInGamePopup(UIDirector.UIType.PausePopup);
    }
}
