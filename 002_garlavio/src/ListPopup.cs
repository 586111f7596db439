using UnityEngine;
using UnityEngine.UI;
using garlavio;
using garlavio.ui;

public class ListPopup : UPopupAnimationBase
{
    public GameObject LockBlockPrefab;
    public Transform Container;

    protected override void OnShow()
    {
        base.OnShow();
        Sprite[] levels = AgesSetting.Instance.Ages[GamePlayerPref.Age].Level;
        for (int i = 0; i < levels.Length; i++)
        {
            GameObject item = PoolingMaster.Instance.Spawn(LockBlockPrefab, Container);
            item.GetComponent<LockBlock>().numberLevel.text = Table.scoreLevel[i].ToString();
            // Every level of an age below AgeBuy is reached; in the AgeBuy age, up to the highest
            // level reached there.
            if (GamePlayerPref.Age < GamePlayerPref.AgeBuy || (GamePlayerPref.Age == GamePlayerPref.AgeBuy && i <= GamePlayerPref.HighestLevelThisAge))
            {
                item.GetComponent<Image>().sprite = levels[i];
            }
        }

        switch (GamePlayerPref.Age)
        {
            case 0:
                GamePlayerPref.Notify0 = 0;
                break;
            case 1:
                GamePlayerPref.Notify1 = 0;
                break;
            case 2:
                GamePlayerPref.Notify2 = 0;
                break;
            case 3:
                GamePlayerPref.Notify3 = 0;
                break;
            case 4:
                GamePlayerPref.Notify4 = 0;
                break;
        }
        SliderBarProgress.Instance._Reset();
    }

    protected override void OnHide(bool immediately)
    {
        base.OnHide(immediately);
        // Each LockBlock takes back its lock sprite and returns to the pool.
        this.SendMessage(new DeleteBlockInList());
    }
}
