using UnityEngine;
using UnityEngine.UI;
using garlavio.ui;
using DG.Tweening;

namespace garlavio.ui
{
	public class UPopupAnimationBase : UPopup
	{
		float durations
		{
			get{ return UIMaster.Instance.defaultSetting.popupFadeDuration; }
		}
		protected override void OnShow()
		{
			base.OnShow ();
			#if GARLAVIO_TRACKING_ALL || GARLAVIO_TRACKING_SCREEN			
			MyGA.ReportScreen(this.GetType().Name);
			#endif
		}
		protected override void OnHide(bool immediately = false)
		{
			base.OnHide (immediately);
			#if GARLAVIO_TRACKING_ALL || GARLAVIO_TRACKING_SCREEN			
			MyGA.ReportScreen(this.GetType().Name);
			#endif
		}
	}
}
