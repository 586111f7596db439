/*
 * Carries the text, button labels and callbacks for a confirmation popup. Each constructor fills
 * only the fields its button count needs and records that count in Type, so a consumer can read
 * Type to know which labels and callbacks are set.
 */
using System;
using UnityEngine;

public class ConfirmPopupArg {
    public enum Buttons
    {
        /// <summary>
        /// The explicit 1 makes each value equal its button count: One=1, Two=2, Three=3.
        /// </summary>
        One =1,
        Two,
        Three
    }
    public enum Skills { None=0,Undo,Magic,Clean}
    public string title;
    public string message;
    public Action<bool> callback;
    public string positiveButton;
    public string negativeButton;
    public string neutralbutton;
    public Action NeutralCallback;
    public Buttons Type;
    /// <summary>
    /// Only the one-button constructor assigns this; the other two leave the default Skills.None.
    /// </summary>
    public Skills Skill;

    public  ConfirmPopupArg( string Title = null ,  string Message = null ,  string yesButton = null ,  string noButton = null , Action < bool > Confirmation = null ,string neutralButton=null, Action neutralAction=null) {
            title = Title;
            message = Message;
                positiveButton = yesButton;
                negativeButton = noButton;
        callback = Confirmation;
        NeutralCallback = neutralAction;
        neutralbutton = neutralButton;
        Type = Buttons.Three;
    }
    public  ConfirmPopupArg ( string Title = null ,  string Message = null ,  string yesButton = null ,  string noButton = null , Action < bool > Confirmation = null ) {
            title = Title;
            message = Message;
                positiveButton = yesButton;
                negativeButton = noButton;
            callback = Confirmation;
        Type = Buttons.Two;
    }
  
    /// <summary>
    /// The single button reuses positiveButton and callback, while negativeButton and neutralbutton
    /// stay null.
    /// </summary>
    public ConfirmPopupArg( string Title = null ,  string Message = null ,  string Button = null , Action < bool > OnClick = null,Skills skill=Skills.None) {
        title = Title;
        message = Message;
        positiveButton = Button;
        callback = OnClick;
        Type = Buttons.One;
        Skill = skill;
    }
}
