using UnityEngine;

/// <summary>
/// Tutorial popup that pauses the game and stacks on the shared background. "Out" must finish and
/// raise an animation event before HidePopup runs.
/// </summary>
public class FirstPocketPopup : HEBaseUI
{
	Animator m_Animator = null;
	AnimationEventSystem m_AnimationEventSystem = null;
	
	/// <summary>
	/// Paired with DidShowUI. A missing or extra call here leaves the background count or pause
	/// state unbalanced.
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
			// Subscription must precede the trigger so the closing animation's event is caught.
			if ( m_AnimationEventSystem != null ) {
				m_AnimationEventSystem.OnAnimationEvent += OnCloseComplete;
			}
			m_Animator.SetTrigger ("Out");
			break;
		}
	}
	
	/// <summary>
	/// Removing the handler first keeps the next opening animation from closing the popup.
	/// </summary>
	private void OnCloseComplete( AnimationEventArgs args ) {
		if ( m_AnimationEventSystem != null ) {
			m_AnimationEventSystem.OnAnimationEvent -= OnCloseComplete;
		}
		HEUIManager <UIDirector>.Instance.HidePopup ( UIDirector.UIType.FirstPocketPopup );
	}

	/// <summary>
	/// Escape follows the btnOk close path, minus the click sound.
	/// </summary>
	public override void OnClickEscapeButton ()
	{
		if ( m_AnimationEventSystem != null ) {
			m_AnimationEventSystem.OnAnimationEvent += OnCloseComplete;
		}
		m_Animator.SetTrigger ("Out");
	}
}
