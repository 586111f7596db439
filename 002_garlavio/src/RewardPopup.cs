/*
 * Fills its labels from the RewardPopupArg passed as Arg and adds its undo, clean and magic counts
 * to the stored Return, Clean and Magic. This happens on every show, so showing it twice grants
 * the counts twice. An Arg of any other type gives null from the cast.
 */
using UnityEngine;
using UnityEngine.UI;
using garlavio.ui;

public class RewardPopup : UPopupAnimationBase
{
    public Text Title;
    public Text Message;
    public Text UndoText;
    public Text CleanText;
    public Text MagicText;

    protected override void OnShow()
    {
        base.OnShow();
        RewardPopupArg arg = Arg as RewardPopupArg;
        Title.text = arg.title;
        Message.text = arg.message;
        UndoText.text = arg.undo.ToString();
        CleanText.text = arg.clean.ToString();
        MagicText.text = arg.magic.ToString();

        GamePlayerPref.Return += arg.undo;
        GamePlayerPref.Clean += arg.clean;
        GamePlayerPref.Magic += arg.magic;
    }

    public void _DismissPopup()
    {
        UIMaster.Instance.DismissPopup(SampleR.Popup.RewardPopup);
    }
}
