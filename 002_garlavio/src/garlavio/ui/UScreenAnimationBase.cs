using UnityEngine;
using garlavio.ui;
using DG.Tweening;

namespace garlavio.ui
{
	public class UScreenAnimationBase : UScreen
	{
		float durations
		{
			get{ return UIMaster.Instance.defaultSetting.transactionDuration; }
		}
		protected override void OnStartScreen()
		{
			base.OnStartScreen ();
		}
		public override void OnDisabledScreen()
		{
			base.OnDisabledScreen ();
		}
		public override void OnEnabledScreen()
		{
			base.OnEnabledScreen ();
			#if GARLAVIO_TRACKING_ALL || GARLAVIO_TRACKING_SCREEN			
			MyGA.ReportScreen(this.GetType().Name);
			#endif
		}
		public override void OnStopScreen()
		{
			base.OnStopScreen ();
		}
	}
}
