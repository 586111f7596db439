/*
 * Sample screen whose back button starts the Home screen beneath it over 0.5 seconds.
 */
using DG.Tweening;
using UnityEngine;

namespace garlavio.ui
{
    public class SampleShopScreen : UScreen
    {

	    public void OnClickedBack()
	    {
            this.StartScreen(SampleR.Screen.Home, ScreenOptions.Build().SetUpon(false).SetDuration(0.5f));
	    }
    }
}
