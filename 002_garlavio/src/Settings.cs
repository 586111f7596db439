/*
 * Settings screen whose back action starts the Home screen through UIMaster.
 */
using UnityEngine;
using garlavio.ui;

public class Settings : UScreenAnimationBase
{
    public void BacktoHomeScreen()
    {
        UIMaster.Instance.StartScreen(SampleR.Screen.Home);
    }
}
