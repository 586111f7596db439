/*
 * Sample popup whose close button dismisses it with a three-second duration.
 */
using DG.Tweening;
using UnityEngine;
using garlavio.ui;
using UnityEngine.UI;

namespace garlavio.ui
{
    public class HelpPopup : UPopup
    {
        protected override void OnShow() 
        {
            base.OnShow();
        }

        protected override void OnHide (bool immediately)
        {
            base.OnHide(immediately);
        }

        public void OnClickedCloseBtn()
        {
				// ScreenController waits this many real-time seconds after OnHide before detaching
				// the popup.
				dismissDuration = 3;
            Dismiss();
        }
    }
}
