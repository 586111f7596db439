/*
 * Forwards Unity log messages of type Exception or Error to Google Analytics as non-fatal
 * exception hits while the component exists; Start subscribes to Application.logMessageReceived
 * and OnDestroy unsubscribes, so the handler never outlives the object.
 */
using UnityEngine;
using garlavio.ui;
using System;
using SA.Analytics.Google;
public class GABugReportScreen : MonoBehaviour
{
    void Start()
    {
        Application.logMessageReceived += Application_logMessageReceived;
    }

    void OnDestroy()
    {
        Application.logMessageReceived -= Application_logMessageReceived;
    }

    /// <summary>
    /// Both branches build the same hit: the message is the description, the current screen and
    /// active popup joined by "//" form the screen name, and the stack trace goes in the document
    /// title field. Warnings, asserts and plain logs send nothing.
    /// </summary>
    void Application_logMessageReceived(string logString, string stackTrace, LogType type)
    {
        if (type == LogType.Exception)
        {
            Manager.Client.CreateHit(HitType.EXCEPTION);
            Manager.Client.SetExceptionDescription(logString);
            Manager.Client.SetScreenName(UIMaster.Instance.CurrentScreenName + "//" + UIMaster.Instance.ActivePopup);
            Manager.Client.SetDocumentTitle(stackTrace);
            Manager.Client.SetIsFatalException(false);
            Manager.Client.Send();
        }
        if (type == LogType.Error)
        {
            Manager.Client.CreateHit(HitType.EXCEPTION);
            Manager.Client.SetExceptionDescription(logString);
            Manager.Client.SetScreenName(UIMaster.Instance.CurrentScreenName + "//" + UIMaster.Instance.ActivePopup);
            Manager.Client.SetDocumentTitle(stackTrace);
            Manager.Client.SetIsFatalException(false);
            Manager.Client.Send();
        }
    }
}
