/*
 * Captures the screen into a sprite. Snap starts a coroutine that waits for the end of the frame,
 * copies the full screen into a new texture, builds mySprite from it and then sets isProcessing.
 */
using System.Collections;
using UnityEngine;

public class SharePicture : MonoBehaviour
{
    public Sprite mySprite;
    public bool isProcessing;

    public void Snap()
    {
        StartCoroutine(TakeSnap());
    }

    IEnumerator TakeSnap()
    {
        // The screen can only be read once the frame is rendered.
        yield return new WaitForEndOfFrame();
        Texture2D tex = new Texture2D(Screen.width, Screen.height);
        tex.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        tex.Apply();
        mySprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
        isProcessing = true;
    }
}
