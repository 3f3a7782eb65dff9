/*
 * Shows the in-game screen, disabling the top head's buy-gold control and showing its pause
 * button; hiding re-enables buy-gold. Escape pauses through the top head only while no popup is
 * open.
 */
using UnityEngine;


public class InGameUI : HEBaseUI {
    protected override void DidHideUI()
    {
        gameObject.SetActive(false);
        HEUIManager<UIDirector>.Instance.topHead.EnableBuyGold();
    }

    protected override void DidShowUI()
    {
        gameObject.SetActive(true);
        HEUIManager<UIDirector>.Instance.topHead.DisableBuyGold();
        HEUIManager<UIDirector>.Instance.topHead.ShowPauseButton();
    }

    protected override void InitUI()
    {
        
    }

    protected override void OnClickButtons(GameObject sender)
    {

    }
    public override void OnClickEscapeButton()
    {
        if (HEUIManager<UIDirector>.Instance.popupCount == 0)
        {
            HEUIManager<UIDirector>.Instance.topHead.DoPause();
        }
    }
}
