/*
 * Base class for screen content that UIMaster drives through ScreenController. It stores the id,
 * argument, previous screen id and transition duration before the start hook runs, and it offers
 * virtual hooks for enable, disable and popup changes.
 */
using UnityEngine;

namespace garlavio.ui
{
    public abstract class UScreen : MonoBehaviour
    {
		[HideInInspector]
		public CanvasGroup canvasGroup;

	    public int Id
	    {
		    get;
		    private set;
	    }

		public object Arg { get; private set; }
		public int LastScreenId { get; private set; }
		public float TransactionDuration { get; private set; }

	    public void Init(int id)
	    {
		    Id = id;
		    Arg = null;
	    }

		protected virtual void OnStartScreen()
        {
        }

		public virtual void OnStopScreen()
        {
        }

        public virtual void OnEnabledScreen()
        {
        }

        public virtual void OnDisabledScreen()
        {
        }

		public virtual void OnAttachedPopup(UPopup popup)
        {
        }

		public virtual void OnDetachedPopup(UPopup popup, bool immediately = false)
        {
        }

	    public void NotifyStartScreen(int id, object arg, int lastScreenId, float transactionDuration)
	    {
		    this.Id = id;
		    this.Arg = arg;
		    this.LastScreenId = lastScreenId;
			this.TransactionDuration = transactionDuration;
			// Fields are set before OnStartScreen, so the override can read Arg and LastScreenId;
			// LastScreenId is -1 for the first screen.
			OnStartScreen();
	    }

	    public void NotifyStopScreen(float duration)
	    {
		    this.LastScreenId = -1;
		    this.TransactionDuration = duration;
		    OnStopScreen();
		    // Arg is cleared after OnStopScreen, so the override still sees it.
		    this.Arg = null;
	    }
    }
}
