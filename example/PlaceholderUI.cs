using UnityEngine;

/// <summary>
/// A blank screen standing in for one of the full game's screens that this code lacks.
/// </summary>
public class PlaceholderUI : HEBaseUI
{
    protected override void DidShowUI()
    {
        gameObject.SetActive(true);
    }

    protected override void DidHideUI()
    {
        gameObject.SetActive(false);
    }

    protected override void InitUI()
    {
    }

    protected override void OnClickButtons(GameObject sender)
    {
    }
}
