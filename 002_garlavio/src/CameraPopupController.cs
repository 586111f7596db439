using garlavio.ui;
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class CameraPopupController : UPopupAnimationBase
{
    public string ShareMessage;
    public string Title;

    [HideInInspector]
    public string ScreenshotName = "Screenshot.png";

    private string screenshotPath;

    public GameObject[] ObjectToDisableForPics;

    public Text HScore;

    public Image image;

    public GameObject BottomGameObject;

    private Sprite MySprite;

    public GameObject screenshot;

    private bool isProcessing;

    protected override void OnShow()
    {
        base.OnShow();
        CamareSnapPicture args = Arg as CamareSnapPicture;
        if (args.SpriteTexture != null)
        {
            MySprite = args.SpriteTexture;
        }
        if (MySprite != null)
        {
            image.sprite = MySprite;
        }
        HScore.text = GamePlayerPref.Score.ToString();
    }

    public void _DismissPopup()
    {
        UIMaster.Instance.DismissPopup(SampleR.Popup.CameraPopup);
    }
    public void Share()
    { 
        StartCoroutine(WritePicToFile());
    }

    private IEnumerator WritePicToFile()
    {
        foreach (GameObject item in ObjectToDisableForPics)
        {
            item.SetActive(false);
        }

        yield return new WaitForEndOfFrame();

        Texture2D picture = getImage();

        do
        {
            yield return new WaitForEndOfFrame();
            if (isProcessing) break;
        } while (true);



        isProcessing = false;

        byte[] bytesImage = picture.EncodeToPNG();
        Destroy(picture);

        int fileIndex = 1;

        string FilePath = Application.persistentDataPath + "/" + ScreenshotName + fileIndex + ".png";

        while (true)
        {
            if (File.Exists(FilePath))
            {
                fileIndex++;
                FilePath = Application.persistentDataPath + "/" + ScreenshotName + fileIndex + ".png";
            }
            else
            {
                break;
            }
        }

        File.WriteAllBytes(FilePath, bytesImage);

        screenshotPath = FilePath;

        Share(ShareMessage, screenshotPath, null, Title, "image/png", true, "Share via ...");

        
    }

    Texture2D getImage()
    {
        Vector3 bottomScreenPoint = Camera.main.WorldToScreenPoint(BottomGameObject.transform.position);

        Rect captureRect = new Rect(0, bottomScreenPoint.y, Screen.width, Screen.height - bottomScreenPoint.y);

        Debug.Log(captureRect);

        Texture2D screenImage = new Texture2D((int)captureRect.width, (int)captureRect.height);
        screenImage.ReadPixels(captureRect, 0, 0);
        screenImage.Apply();
        isProcessing = true;
        foreach (GameObject item in ObjectToDisableForPics)
        {
            item.SetActive(true);
        }

        return screenImage;
    }

    public static void Share(string body, string filePath = null, string url = null, string subject = "", string mimeType = "text/html", bool chooser = false,
            string chooserText = "Select sharing app")
    {
        ShareMultiple(body, new string[] { filePath }, url, subject, mimeType, chooser, chooserText);
    }

    public static void ShareMultiple(string body, string[] filePaths = null, string url = null, string subject = "", string mimeType = "text/html", bool chooser = false, string chooserText = "Select sharing app")
    {
        ShareAndroid(body, subject, url, filePaths, mimeType, chooser, chooserText);
    }

    void Clean()
    {
        if (MySprite != null)
        {
            Destroy(MySprite);
        }
    }

    public static void ShareAndroid(string body, string subject, string url, string[] filePaths, string mimeType, bool chooser, string chooserText)
    {
        #if UNITY_IOS || UNITY_ANDROID

        using (AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent"))
        {
            using (AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent"))
            {
                // A list of streams needs the multiple-item action; ACTION_SEND takes one stream.
                string action = string.IsNullOrEmpty(url) && filePaths != null ? "ACTION_SEND_MULTIPLE" : "ACTION_SEND";
                using (intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>(action)))
                {
                }
                using (intentObject.Call<AndroidJavaObject>("setType", mimeType))
                {
                }

                using (intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject))
                {
                }
                using (intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), body))
                {
                }

                if (!string.IsNullOrEmpty(url))
                {
                    using (AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri"))
                    {
                        using (AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", url))
                        {
                            using (intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject))
                            {
                            }
                        }
                    }
                }
                else if (filePaths != null)
                {
                    using (AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri"))
                    {
                        using (AndroidJavaObject fileUrisObject = new AndroidJavaObject("java.util.ArrayList"))
                        {
                            for (var i = 0; i < filePaths.Length; i++)
                            {
                                using (AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + filePaths[i]))
                                {
                                    fileUrisObject.Call<bool>("add", uriObject);
                                }
                            }

                            using (intentObject.Call<AndroidJavaObject>("putParcelableArrayListExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), fileUrisObject))
                            {
                            }
                        }
                    }
                }

                using (AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using (AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        if (chooser)
                        {
                            AndroidJavaObject jChooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, chooserText);
                            currentActivity.Call("startActivity", jChooser);
                        }
                        else
                        {
                            currentActivity.Call("startActivity", intentObject);
                        }
                    }
                }
            }
        }
        #endif
    }
}
