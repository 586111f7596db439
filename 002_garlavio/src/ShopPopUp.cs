/*
 * Shop screen whose exit action starts the Home screen through UIMaster.
 */
using UnityEngine;
using garlavio.ui;

public class ShopPopUp : UScreenAnimationBase
{
    public void ExitPopup()
    {
        UIMaster.Instance.StartScreen(SampleR.Screen.Home);
    }
}
