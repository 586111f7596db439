/*
 * Extension methods that let a UScreen or UPopup start screens and show or dismiss popups by id
 * without naming UIMaster. Each forwards to UIMaster.Instance whatever object it is called on, so
 * UIMaster must have woken first.
 */
using UnityEngine;

namespace garlavio.ui
{
	public static class UIMasterExtensions
	{
	    /// <summary>
	    /// Uses ScreenOptions.Build(), that is, UIMaster's default transition settings.
	    /// </summary>
	    public static void StartScreen(this UScreen target, int id, object arg = null)
	    {
		    UIMaster.Instance.StartScreen(id, arg);
	    }

		public static void StartScreen(this UScreen target, int id, ScreenOptions options, object arg = null)
	    {
		    UIMaster.Instance.StartScreen(id,options, arg);
	    }

	    public static void ShowPopup(this UScreen target, int id, PopupOptions options, object arg = null)
	    {
		    UIMaster.Instance.ShowPopup(id, options, arg);
	    }

	    /// <summary>
	    /// Uses the PopupOptions.Build() defaults for shadow alpha and fade duration.
	    /// </summary>
	    public static void ShowPopup(this UScreen target, int id, object arg = null)
	    {
		    UIMaster.Instance.ShowPopup(id, arg);
	    }

	    public static void DismissPopup(this UScreen target, int id, bool immediately = false)
	    {
		    UIMaster.Instance.DismissPopup(id, immediately);
	    }

	    public static void StartScreen(this UPopup target, int id, object arg = null)
	    {
		    UIMaster.Instance.StartScreen(id, arg);
	    }

		public static void StartScreen(this UPopup target, int id, ScreenOptions options, object arg = null)
	    {
		    UIMaster.Instance.StartScreen(id,options, arg);
	    }

	    public static void ShowPopup(this UPopup target, int id, PopupOptions options, object arg = null)
	    {
		    UIMaster.Instance.ShowPopup(id, options, arg);
	    }

	    public static void ShowPopup(this UPopup target, int id, object arg = null)
	    {
		    UIMaster.Instance.ShowPopup(id, arg);
	    }

	    /// <summary>
	    /// Goes through the current screen, so a popup attached elsewhere is not found.
	    /// </summary>
	    public static void DismissPopup(this UPopup target, int id, bool immediately = false)
	    {
		    UIMaster.Instance.DismissPopup(id, immediately);
	    }
	}
}
