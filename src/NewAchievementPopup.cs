using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Announces a reached achievement. achievement must be set before showing; closing goes on to
/// UIDirector.GameOver, which shows the next one or the game-over screen.
/// </summary>
public class NewAchievementPopup : HEBaseUI
{
	[HideInInspector]
	public Achievement achievement;

	[SerializeField]
	private Text m_NameLabel;
	Animator m_Animator = null;
	AnimationEventSystem m_AnimationEventSystem = null;
	bool m_Clickable = true;

	protected override void DidHideUI() {
		gameObject.SetActive (false);
		HEUIManager<UIDirector>.Instance.HideBackground ();
	}

	protected override void DidShowUI() {
		gameObject.SetActive (true);
		m_Clickable = true;
		m_Animator.SetTrigger ("In");
		HEUIManager<UIDirector>.Instance.ShowBackground (true);
		ElneDor<GameAchievement>.Instance.SetAnnounced (achievement);
		m_NameLabel.text = ElneDor<HELocalization>.Instance.Translate (achievement.nameKey);
		HEGameKit.ReportAchievement (achievement.id, 100, true);
	}

	protected override void InitUI() {
		m_Animator = GetComponent<Animator> ();
		m_AnimationEventSystem = GetComponent<AnimationEventSystem> ();
	}

	protected override void OnClickButtons( GameObject sender ) {
		ElneDor <AudioManager>.Instance.PlayBtnClickEffect ();
		switch ( sender.name ) {
		case "btnOk" :
			OnClickEscapeButton ();
			break;
		}
	}

	private void OnCloseComplete( AnimationEventArgs args ) {
		if ( m_AnimationEventSystem != null ) {
			m_AnimationEventSystem.OnAnimationEvent -= OnCloseComplete;
		}
		HEUIManager <UIDirector>.Instance.HidePopup ( UIDirector.UIType.NewAchievementPopup );
		HEUIManager <UIDirector>.Instance.GameOver ();
	}

	public override void OnClickEscapeButton ()
	{
		// Closes once per show, however many clicks come while "Out" plays.
		if ( m_Clickable == false ) {
			return;
		}
		m_Clickable = false;
		if ( m_AnimationEventSystem != null ) {
			m_AnimationEventSystem.OnAnimationEvent += OnCloseComplete;
		}
		m_Animator.SetTrigger ("Out");
	}
}
