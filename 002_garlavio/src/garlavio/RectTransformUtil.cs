/*
 * Creates a new GameObject with a RectTransform under a given parent, setting its anchors,
 * position and size in one call.
 */
using UnityEngine;
using UnityEngine.UI;


namespace garlavio
{
    /// <summary>
    /// Rect transform util.
    /// </summary>
    public class RectTransformUtil
    {
        public static RectTransform CreateFullUIObject(string name, Transform parent)
        {
            // Anchors from 0 to 1 with a zero size delta stretch the object to fill its parent
            // exactly.
            return CreateRectObject(name, parent, Vector2.zero, Vector2.one, Vector2.zero, Vector2.zero);
        }

        public static RectTransform CreateRectObject(string name, Transform parent, Vector2 anchorMin, Vector2 anchorMax, Vector2 anchoredPosition, Vector2 sizeDelta)
        {
            RectTransform transform = new GameObject { name = name }.AddComponent(typeof(RectTransform)) as RectTransform;
            // Passing false keeps the object's local transform instead of preserving its world
            // position.
            transform.SetParent(parent, false);
            transform.anchorMin = anchorMin;
            transform.anchorMax = anchorMax;
            transform.anchoredPosition = anchoredPosition;
            transform.sizeDelta = sizeDelta;
            return transform;
        }
    }
}
