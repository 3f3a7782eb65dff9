using UnityEngine;

/// <summary>
/// Tutorial popup shown over the dimmed background. It pauses the game while visible, and closing
/// waits for the "Out" animation event before the director hides it.
/// </summary>
public class FirstMissPopup : HEBaseUI
{
	Animator m_Animator = null;
	AnimationEventSystem m_AnimationEventSystem = null;

	/// <summary>
	/// Undoes DidShowUI step for step. Each show needs exactly one hide, or the background
	/// reference count never returns to zero.
	/// </summary>
	protected override void DidHideUI() {
		gameObject.SetActive (false);
        HEUIManager<UIDirector>.Instance.HideBackground ();
        ElneDor<GameManager>.Instance.Resume ();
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
            // Subscribe before triggering "Out" so the event fired at the end of the clip reaches
            // OnCloseComplete. Without an AnimationEventSystem the popup never hides itself.
            if ( m_AnimationEventSystem != null ) {
				m_AnimationEventSystem.OnAnimationEvent += OnCloseComplete;
			}
            m_Animator.SetTrigger ("Out");
			break;
		}
	}
	
	/// <summary>
	/// Unsubscribe first so a later animation event, such as the next "In", cannot hide the popup
	/// again.
	/// </summary>
	private void OnCloseComplete( AnimationEventArgs args ) {
		if ( m_AnimationEventSystem != null ) {
			m_AnimationEventSystem.OnAnimationEvent -= OnCloseComplete;
		}
        HEUIManager <UIDirector>.Instance.HidePopup ( UIDirector.UIType.FirstMissPopup );
	}

	/// <summary>
	/// Same close path as btnOk, without the click sound.
	/// </summary>
	public override void OnClickEscapeButton ()
	{
		if ( m_AnimationEventSystem != null ) {
			m_AnimationEventSystem.OnAnimationEvent += OnCloseComplete;
		}
		m_Animator.SetTrigger ("Out");
	}
}
