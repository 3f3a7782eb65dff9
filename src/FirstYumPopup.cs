using UnityEngine;

/// <summary>
/// Tutorial popup: pauses gameplay and dims the background while shown. It closes only after the
/// "Out" animation raises its event.
/// </summary>
public class FirstYumPopup : HEBaseUI
{
	Animator m_Animator = null;
	AnimationEventSystem m_AnimationEventSystem = null;
	
	/// <summary>
	/// Counterpart of DidShowUI; calls must stay balanced with it for the shared background count.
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
			// Hook the close handler before "Out" starts; without the component the popup stays
			// open.
			if ( m_AnimationEventSystem != null ) {
				m_AnimationEventSystem.OnAnimationEvent += OnCloseComplete;
			}
			m_Animator.SetTrigger ("Out");
			break;
		}
	}
	
	/// <summary>
	/// Unhook first so later animation events on this object do not close it again.
	/// </summary>
	private void OnCloseComplete( AnimationEventArgs args ) {
		if ( m_AnimationEventSystem != null ) {
			m_AnimationEventSystem.OnAnimationEvent -= OnCloseComplete;
		}
		HEUIManager <UIDirector>.Instance.HidePopup ( UIDirector.UIType.FirstYumPopup );
	}

	/// <summary>
	/// Same close sequence as btnOk, with no click sound.
	/// </summary>
	public override void OnClickEscapeButton ()
	{
		if ( m_AnimationEventSystem != null ) {
			m_AnimationEventSystem.OnAnimationEvent += OnCloseComplete;
		}
		m_Animator.SetTrigger ("Out");
	}
}
