/*
 * Shows a list of age rows in which unlocked rows lose their Lock child and take the unlock
 * colours, with an indicator beside the current age. Start clamps GamePlayerPref.AgeBuy to 4 and
 * unlocks rows up to it. OnShow raises AgeBuy to the current age, unlocks up to that age and
 * places the indicator at the current row's Text height. ChangeAge asks either to switch to an
 * unlocked age, which moves the indicator and restarts through GameM, or to buy a locked one.
 * _UnLockNextAge updates per-age counters and advances AgeBuy. Row child indices stand for age
 * numbers throughout.
 */
using garlavio.ui;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections;

public class ChangeSkin_Screen : UPopupAnimationBase
{
    /// <summary>
    /// Awake keeps the first instance; a later duplicate removes only its own component and leaves
    /// its game object in place.
    /// </summary>
    private static ChangeSkin_Screen _instance;

    public GameObject SkinIndicator;
    public GameObject SkinList;

    public Color TextUnlockColor;
    public Color ImageUnlockColor;

    public GameManager GameM;

    public Button button;

    public static ChangeSkin_Screen Instance
    {
        get
        {
            return _instance;
        }
    }

    public float fadeTime = 0.4f;

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        else
        {
            DestroyImmediate(this);
        }
    }

    public void _ReturnToHomeScreenWAnimation()
    {
        Dismiss();
    }

    protected override void OnShow()
    {
        base.OnShow();
        //Unlocking all the Age that have be unlock
        if (GamePlayerPref.Age > GamePlayerPref.AgeBuy)
        {
            // AgeBuy never stays below the current age: with Age 3 and AgeBuy 1, AgeBuy becomes 3.
            GamePlayerPref.AgeBuy = GamePlayerPref.Age;
        }

        int age = GamePlayerPref.Age;
        // This only unlocks rows 0 up to the current age; higher rows up to AgeBuy were unlocked
        // by Start or _UnLockNextAge.
        Unlock(age);
        //Setting the indicator Position to where the player is.
        Transform row = SkinList.transform.GetChild(age);
        // The indicator takes the world y of the row's Text child and keeps its own x and z.
        float rowY = row.Find("Text").position.y;
        Vector3 indicatorPos = SkinIndicator.transform.position;
        SkinIndicator.transform.position = new Vector3(indicatorPos.x, rowY, indicatorPos.z);
    }

    public void ChangeAge(int Age)
    {
        // Choosing the current age again shows no popup at all.
        if (Age ==  GamePlayerPref.Age)
            return;

        Transform row = SkinList.transform.GetChild(Age);
        Transform Lock = row.Find("Lock");

        // The Lock child's active flag is the unlock state, because Unlock hides it; an inactive
        // Lock means the row can be switched to.
        if (!Lock.gameObject.activeSelf)
        {
            //Agree to switch Age
            AgreeSwitchAge(Age, row);
        }
        else
        {
            //Need to buy the plaque
            BuyingThisAge(Age);
        }
    }

    /// <summary>
    /// Tweens the indicator to the row's Text y over 0.6 s with OutQuad easing; the chosen age is
    /// written to GamePlayerPref.Age only while the stored age is below 5.
    /// </summary>
    void MoveIndicator(int Age,Transform row)
    {
        Transform MyTransform = SkinIndicator.transform;
        float rowY = row.Find("Text").position.y;

        if (GamePlayerPref.Age < 5)
        {
            GamePlayerPref.Age = Age;
        }

        MyTransform.DOMoveY(rowY, 0.6f).SetEase(Ease.OutQuad);
    }

    void AgreeSwitchAge(int Age, Transform row)
    {
        //Setting the String for notification for Message Popup
        GlobalVariable.String = row.Find("Text").GetComponent<Text>().text;

        // On Yes, MoveIndicator runs first because it writes GamePlayerPref.Age, so ReportStartAge
        // reports the newly chosen age; the screen then closes. On No nothing changes.
        this.ShowPopup(SampleR.Popup.ConfirmPopup, new ConfirmPopupArg("Change Age", "term_ChangeAge", "Yes", "No", (bool Successful) =>
        {
            if (Successful)
            {
                MoveIndicator(Age, row);
                GameM.RestartWithoutAge();

                MyGA.ReportStartAge(GamePlayerPref.Age);

                _ReturnToHomeScreenWAnimation();
            }
        }));
       
    }

    /// <summary>
    /// Confirming does not unlock anything here; it fires the onClick of the inspector-assigned
    /// button, so that listener decides the purchase.
    /// </summary>
    public virtual void BuyingThisAge(int Age)
    {
        this.ShowPopup(SampleR.Popup.ConfirmPopup, new ConfirmPopupArg("Unlock next age", "Do you wish to unlock next age", "Yes", "No", (bool Successful) =>
        {
            if (Successful)
            {
                button.onClick.Invoke();
            }
        }));
    }

    /// <summary>
    /// The counter for the age being left grows by its levels above HighestLevelThisAge, that is
    /// Level.Length - HighestLevelThisAge - 1: 10 levels with highest level 3 add 6. For ages 1 to
    /// 3, a counter still at 0 for an age other than the current one is raised to 1.
    /// </summary>
    public void _UnLockNextAge()
    {
        switch (GamePlayerPref.AgeBuy)
        {
            case 0:
                GamePlayerPref.Notify0 += AgesSetting.Instance.Ages[GamePlayerPref.AgeBuy].Level.Length - GamePlayerPref.HighestLevelThisAge - 1;
                break;
            case 1:
                GamePlayerPref.Notify1 += AgesSetting.Instance.Ages[GamePlayerPref.AgeBuy].Level.Length - GamePlayerPref.HighestLevelThisAge - 1;
                if (GamePlayerPref.Age != 1 && GamePlayerPref.Notify1 == 0)
                {
                    GamePlayerPref.Notify1++;
                }
                break;
            case 2:
                GamePlayerPref.Notify2 += AgesSetting.Instance.Ages[GamePlayerPref.AgeBuy].Level.Length - GamePlayerPref.HighestLevelThisAge - 1;
                if (GamePlayerPref.Age != 2 && GamePlayerPref.Notify2 == 0)
                {
                    GamePlayerPref.Notify2++;
                }
                break;
            case 3:
                GamePlayerPref.Notify3 += AgesSetting.Instance.Ages[GamePlayerPref.AgeBuy].Level.Length - GamePlayerPref.HighestLevelThisAge - 1;
                if (GamePlayerPref.Age != 3 && GamePlayerPref.Notify3 == 0)
                {
                    GamePlayerPref.Notify3++;
                }
                break;
            // At AgeBuy 4 no counter changes and AgeBuy stays 4, so the call only resets the
            // progress bar and the level, then re-unlocks rows 0 to 4.
            case 4:
                break;
        }
        SliderBarProgress.Instance.Start();
        // This reset comes after the switch, which still needs the old HighestLevelThisAge value.
        GamePlayerPref.HighestLevelThisAge = 0;

        // Capping at 4 matches the clamp in Start and keeps Unlock from asking for a row past
        // index 4.
        if (GamePlayerPref.AgeBuy < 4)
        {
            GamePlayerPref.AgeBuy++;
        }

        int Ages = GamePlayerPref.AgeBuy;

        Unlock(Ages);
    }

    void Start ()
    {
        if (GamePlayerPref.AgeBuy > 4)
        {
            GamePlayerPref.AgeBuy = 4;
        }

        Unlock(GamePlayerPref.AgeBuy);

        // The indicator is placed one frame later through the coroutine, using the same placement
        // steps as OnShow.
        StartCoroutine(PlaceIndicatorNextFrame());
    }

    IEnumerator PlaceIndicatorNextFrame()
    {
        yield return null;
        Transform row = SkinList.transform.GetChild(GamePlayerPref.Age);
        float rowY = row.Find("Text").position.y;
        Vector3 indicatorPos = SkinIndicator.transform.position;
        SkinIndicator.transform.position = new Vector3(indicatorPos.x, rowY, indicatorPos.z);
    }

    void Unlock(int lastAge)
    {
        // Inclusive bound: lastAge = 2 unlocks rows 0, 1 and 2.
        for (int i = 0; i <= lastAge; i++)
        {
            // Rows are looked up by child index, so the order of SkinList's children must match
            // the age numbers.
            Transform row = SkinList.transform.GetChild(i);
            // Hiding Lock is what ChangeAge later reads as unlocked; the Text and Image children
            // are recoloured with the unlock colours.
            row.Find("Lock").gameObject.SetActive(false);
            row.Find("Text").GetComponent<Text>().color = TextUnlockColor;
            row.Find("Image").GetComponent<Image>().color = ImageUnlockColor;
        }
    }

    public void _PrintToast(string S)
    {
        // Only writes S to the Unity console.
        print(S);
    }
}
