using UnityEngine;

/// <summary>
/// Tutorial popup that pauses play and dims the background while open. Closing plays "Out" and
/// hides the popup only when its animation event arrives.
/// </summary>
public class FirstPlayGamePopup : HEBaseUI
{
	Animator m_Animator = null;
	AnimationEventSystem m_AnimationEventSystem = null;
	
	/// <summary>
	/// Must mirror DidShowUI: one HideBackground per ShowBackground and one Resume per Pause.
	/// </summary>
	protected override void DidHideUI() {
		gameObject.SetActive (false);
		HEUIManager<UIDirector>.Instance.HideBackground ();
		ElneDor<GameManager>.Instance.Resume ();
		Debug.Log("hide***************");
	}
	
	protected override void DidShowUI() {
		gameObject.SetActive (true);
		m_Animator.SetTrigger ("In");
		ElneDor<GameManager>.Instance.Pause();
		HEUIManager<UIDirector>.Instance.ShowBackground (true);
	}
	
	protected override void InitUI() {
		m_Animator = GetComponent<Animator> ();
		m_AnimationEventSystem = GetComponent<AnimationEventSystem> ();
	}
	
	protected override void OnClickButtons( GameObject sender ) {
		ElneDor <AudioManager>.Instance.PlayBtnClickEffect ();
		switch ( sender.name ) {
		case "btnOk" :
			// Hook the handler before starting "Out"; the end-of-clip event is what finally closes
			// the popup.
			if ( m_AnimationEventSystem != null ) {
				m_AnimationEventSystem.OnAnimationEvent += OnCloseComplete;
			}
			m_Animator.SetTrigger ("Out");
			break;
		}
	}
	
	/// <summary>
	/// Detach before hiding, or any later animation event would close the popup again.
	/// </summary>
	private void OnCloseComplete( AnimationEventArgs args ) {
		if ( m_AnimationEventSystem != null ) {
			m_AnimationEventSystem.OnAnimationEvent -= OnCloseComplete;
		}
		HEUIManager <UIDirector>.Instance.HidePopup ( UIDirector.UIType.FirstPlayGamePopup );
	}

	/// <summary>
	/// Closes like btnOk but plays no click sound.
	/// </summary>
	public override void OnClickEscapeButton ()
	{
		if ( m_AnimationEventSystem != null ) {
			m_AnimationEventSystem.OnAnimationEvent += OnCloseComplete;
		}
		m_Animator.SetTrigger ("Out");
	}
}
