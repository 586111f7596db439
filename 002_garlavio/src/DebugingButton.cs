/*
 * Debug button handlers that each fire one event straight away: the AdController gift-box
 * coroutine, HomeScreen.OnWinningCongratule or HomeScreen.OnNextAge.
 */
using garlavio.ui;
using UnityEngine;

[ExecuteInEditMode]
public class DebugingButton : MonoBehaviour
{
    public void boxReward()
    {
        AdController.Instance.StartCoroutine(AdController.Instance.StartGiftBoxAnimation());
    }

    public void Losing()
    {
        HomeScreen.Instance.OnWinningCongratule();
    }

    public void NextAge()
    {
        HomeScreen.Instance.OnNextAge();
    }
}
