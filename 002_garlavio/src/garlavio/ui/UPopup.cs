/*
 * Base class for popup content: PopupController calls NotifyShow and NotifyDismiss, and subclasses
 * react in OnShow and OnHide.
 */
using UnityEngine;

namespace garlavio.ui
{
    public class UPopup : MonoBehaviour
    {
	    public int Id { get; private set; }
        public object Arg { get; private set; }
		/// <summary>
		/// Life cycle of popup will be considered at dismissDuration
		/// </summary>
		public float dismissDuration { get; protected set; }

        public void NotifyShow(int popupId, object arg)
        {
            this.Id = popupId;
            this.Arg = arg;
            this.OnShow();
        }

        protected virtual void OnShow()
        {
        }

        public void NotifyDismiss(bool immediately)
        {
            this.OnHide(immediately);
            // Arg is cleared after OnHide, so overrides can still read it.
            this.Arg = null;
        }

        protected virtual void OnHide(bool immediately)
        {
        }

        public void Dismiss(bool immediately = false)
        {
            // Id is the one given by NotifyShow; before any showing it is 0.
            UIMaster.Instance.DismissPopup(Id, immediately);
        }
    }

}
