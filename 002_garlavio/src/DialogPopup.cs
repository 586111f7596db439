/*
 * Shows a confirm dialog in one of three button layouts, chosen in OnShow from the
 * ConfirmPopupArg's Type. Each _OpenPopup overload first switches the layout's objects on or off.
 * It then writes every non-null title, message and button label to both the Text and its Localize
 * term, and stores the callbacks. The button handlers pass true or false to the stored callback,
 * or run the neutral callback, and then dismiss the popup. The Localize components are fetched in
 * Awake, so the Text fields must already be assigned when it runs.
 */
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;
using garlavio.ui;

public class DialogPopup : UPopup
{
    private static DialogPopup _instance;
    public static DialogPopup Instance
    {
        get
        {
            return _instance;
        }
    }

    /// <summary>
    /// Localize components of the matching Text fields, fetched once in Awake; every label change
    /// sets both the raw text and the term.
    /// </summary>
    private Localize L_dialogTitle;
    private Localize L_dialogMessage;
    private Localize L_dialogYes;
    private Localize L_dialogNo;
    private Localize L_dialogNeutral;

    public Text dialogTitle;
    public Text dialogMessage;
    public Text dialogYes;
    public Text dialogNo;
    public Text dialogNeutral;

    [Header("ObjectForNeutralButton")]
    [SerializeField]
    public GameObject[] ForNeutralButton;
    public GameObject[] ForYesNoButton;
    public GameObject ForOneButton;

    /// <summary>
    /// Set by every _OpenPopup overload and read by the positive and negative handlers; a null
    /// value is skipped through ?.Invoke.
    /// </summary>
    private System.Action<bool> CallBackActionSuccess;
    /// <summary>
    /// Only the three-button overload assigns this; the two- and one-button overloads leave
    /// whatever value it already held.
    /// </summary>
    private System.Action NeutralActionCallBack;

    public float fadeTime = 0.3f;

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        else
        {
            // A duplicate removes only this component, and GetAllComponent still runs after it.
            DestroyImmediate(this);
        }

        GetAllComponent();
    }
    void GetAllComponent()
    {
        L_dialogTitle = dialogTitle.GetComponent<Localize>();
        L_dialogMessage = dialogMessage.GetComponent<Localize>();
        L_dialogYes = dialogYes.GetComponent<Localize>();
        L_dialogNo = dialogNo.GetComponent<Localize>();
        L_dialogNeutral = dialogNeutral.GetComponent<Localize>();
    }

    void Start()
    {

    }

    protected override void OnShow()
    {
        base.OnShow();
        ConfirmPopupArg myArg = Arg as ConfirmPopupArg;
        // The three-button layout gets both callbacks, the two-button layout gets only the yes/no
        // callback, and the one-button layout branches on Skill.
        if (myArg.Type == ConfirmPopupArg.Buttons.Three)
            _OpenPopup(myArg.title, myArg.message, myArg.positiveButton, myArg.negativeButton, myArg.callback, myArg.neutralbutton, myArg.NeutralCallback);
        else if (myArg.Type == ConfirmPopupArg.Buttons.Two)
            _OpenPopup(myArg.title, myArg.message, myArg.positiveButton, myArg.negativeButton, myArg.callback);
        else if (myArg.Type == ConfirmPopupArg.Buttons.One)
        {
            // Both branches reach the one-button overload; the None branch relies on that
            // overload's Skill default of None.
            if (myArg.Skill == ConfirmPopupArg.Skills.None)
            {
                _OpenPopup(myArg.title, myArg.message, myArg.positiveButton, myArg.callback);
            }
            else
            {
                _OpenPopup(myArg.title, myArg.message, myArg.positiveButton, myArg.callback, myArg.Skill);
            }
        }
    }

    public void _DismissThisPopup()
    {
        Dismiss();
    }

    /// <summary>
    /// A null argument leaves that label's earlier text and term unchanged, so a null Title keeps
    /// the title set by the previous showing.
    /// </summary>
    public void _OpenPopup(string Title = null, string Message = null, string YesButton = null, string NoButton = null, System.Action<bool> Callback = null, string NeutralButton = null, System.Action NeutralActions = null)
    {
        SetupForThreeButton();
        if (Title != null)
        {
            dialogTitle.text = Title;
            L_dialogTitle.SetTerm(Title);
        }

        if (Message != null)
        {
            dialogMessage.text = Message;
            L_dialogMessage.SetTerm(Message);
        }

        if (YesButton != null)
        {
            dialogYes.text = YesButton;
            L_dialogYes.SetTerm(YesButton);
        }

        if (NoButton != null)
        {
            dialogNo.text = NoButton;
            L_dialogNo.SetTerm(NoButton);
        }

        if (NeutralButton != null)
        {
            dialogNeutral.text = NeutralButton;
            L_dialogNeutral.SetTerm(NeutralButton);
        }

        // Each showing replaces both callbacks, so none carries over from an earlier popup.
        CallBackActionSuccess = Callback;

        NeutralActionCallBack = NeutralActions;
    }

    /// <summary>
    /// Handles the four labels the same way; the neutral label and NeutralActionCallBack are left
    /// untouched.
    /// </summary>
    public void _OpenPopup(string Title = null, string Message = null, string YesButton = null, string NoButton = null, System.Action<bool> Callback = null)
    {
        SetupForTwoButton();
        if (Title != null)
        {
            dialogTitle.text = Title;
            L_dialogTitle.SetTerm(Title);
        }

        if (Message != null)
        {
            dialogMessage.text = Message;
            L_dialogMessage.SetTerm(Message);
        }

        if (YesButton != null)
        {
            dialogYes.text = YesButton;
            L_dialogYes.SetTerm(YesButton);
        }

        if (NoButton != null)
        {
            dialogNo.text = NoButton;
            L_dialogNo.SetTerm(NoButton);
        }

        CallBackActionSuccess = Callback;
    }

    /// <summary>
    /// ButtonTitle goes into the Yes text and term, and no other button label is written.
    /// </summary>
    public void _OpenPopup(string Title = null, string Message = null, string ButtonTitle = null, System.Action<bool> Callback = null, ConfirmPopupArg.Skills Skill = ConfirmPopupArg.Skills.None)
    {
        SetupForOneButton();
        if (Title != null)
        {
            dialogTitle.text = Title;
            L_dialogTitle.SetTerm(Title);
        }

        if (Message != null)
        {
            dialogMessage.text = Message;
            L_dialogMessage.SetTerm(Message);
        }

        if (ButtonTitle != null)
        {
            dialogYes.text = ButtonTitle;
            L_dialogYes.SetTerm(ButtonTitle);
        }

        CallBackActionSuccess = Callback;
    }

    void SetupForThreeButton()
    {
        //Active the third button
        foreach (GameObject item in ForNeutralButton)
        {
            item.SetActive(true);
        }

        //Deactive 2yes and no
        foreach (GameObject item in ForYesNoButton)
        {
            item.SetActive(false);
        }

        // ForOneButton is active in every layout; the layouts differ only in which of the neutral
        // and yes/no groups is shown.
        ForOneButton.SetActive(true);
    }

    void SetupForTwoButton()
    {
        //Deactive the 3rd button
        foreach (GameObject item in ForNeutralButton)
        {
            item.SetActive(false);
        }

        //Active 2Yes and No
        foreach (GameObject item in ForYesNoButton)
        {
            item.SetActive(true);
        }
        ForOneButton.SetActive(true);
    }

    void SetupForOneButton()
    {
        //Deactive the 3rd button
        foreach (GameObject item in ForNeutralButton)
        {
            item.SetActive(false);
        }

        //Deactive 2Yes and No
        foreach (GameObject item in ForYesNoButton)
        {
            item.SetActive(false);
        }
        ForOneButton.SetActive(true);
    }

    public void _PositiveAction()
    {
        // The callback runs before the dismissal; with a null callback, the button only dismisses
        // the popup.
        CallBackActionSuccess?.Invoke(true);
        _DismissThisPopup();
    }

    public void _NegativeAction()
    {
        CallBackActionSuccess?.Invoke(false);
        _DismissThisPopup();
    }

    public void _NeutralAction()
    {
        // Runs only the neutral callback; the yes/no callback is not called with any value.
        NeutralActionCallBack?.Invoke();
        _DismissThisPopup();
    }

    /// <summary>
    /// Static entry point that opens the popup through UIMaster; OnShow then expects a
    /// ConfirmPopupArg as its Arg.
    /// </summary>
    public static void OpenPopupScreen(ConfirmPopupArg arg)
    {
        UIMaster.Instance.ShowPopup(SampleR.Popup.ConfirmPopup, arg);
    }
}
