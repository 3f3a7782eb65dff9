using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A screen or popup that UIDirector shows and hides. InitUI runs once, before the first show, and
/// every button below the screen reports its clicks to OnClickButtons.
/// </summary>
public abstract class HEBaseUI : MonoBehaviour {
	private bool m_Inited = false;

	public void ShowUI() {
		if (!m_Inited) {
			m_Inited = true;
			foreach (Button button in GetComponentsInChildren<Button>(true)) {
				GameObject sender = button.gameObject;
				button.onClick.AddListener(() => OnClickButtons(sender));
			}
			InitUI();
		}
		DidShowUI();
	}

	public void HideUI() {
		DidHideUI();
	}

	protected abstract void DidShowUI();
	protected abstract void DidHideUI();
	protected abstract void InitUI();
	protected abstract void OnClickButtons(GameObject sender);

	public virtual void OnClickEscapeButton() {
	}
}
