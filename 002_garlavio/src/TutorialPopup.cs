using garlavio.ui;
using DG.Tweening;
using UnityEngine;

public class TutorialPopup : UPopupAnimationBase {

	/// <summary>
	/// The Hand object, to be reference to the sequence animation
	/// </summary>
	public GameObject Hand;
	/// <summary>
	/// The Hand will move to position to
	/// </summary>
	public Vector3 positionTo;
	/// <summary>
	/// Sequence for the tutorial animation
	/// </summary>
	Sequence mySeq;
	/// <summary>
	/// The duration for the tutorial
	/// </summary>
	public float duration = 1f;

	void Awake()
	{
		// Built once: a 0.3 s pause, the hand move, then a 0.5 s pause, looping forever (-1). With
		// duration 1, one cycle takes 1.8 s.
		mySeq = DOTween.Sequence ();

		mySeq.AppendInterval (0.3f);
		mySeq.Append (
			Hand.transform.DOLocalMove (positionTo, duration).SetEase (Ease.Linear)
		);
		mySeq.AppendInterval (0.5f);
		mySeq.SetLoops (-1);
	}
	protected override void OnShow ()
	{
		base.OnShow ();
		HandAnimation ();
	}
	/// <summary>
	/// Create Animation
	/// Check if there is 1 launch, then create animation
	/// </summary>
	public void _CreateAnimationOnFirstTimePlay()
	{
		// The board fall runs only when the launch count is 0 or 1.
		if (GamePlayerPref.LaunchTimes <= 1) 
		{
			TableSequenceAnimation.Instance.FallOnStartGame ();
		}
	}

	void HandAnimation()
	{
		mySeq.Play();
	}
	protected override void OnHide (bool immediately = false)
	{
		base.OnHide (immediately);
		// The sequence is paused, not killed, so the next OnShow can play it again.
		mySeq.Pause();
		Hand.transform.DOKill ();
	}
}
