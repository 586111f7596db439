/*
 * Language screen whose back action starts the Settings screen through UIMaster.
 */
using UnityEngine;
using garlavio.ui;

public class LanguageController : UScreenAnimationBase
{
    public void _BackToSettings()
    {
        UIMaster.Instance.StartScreen(SampleR.Screen.Settings);
    }
}
