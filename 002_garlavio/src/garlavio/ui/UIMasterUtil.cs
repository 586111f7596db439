/*
 * Builds empty GameObjects with a RectTransform under a parent, such as the popup shadow layer.
 */
using UnityEngine;
using UnityEngine.UI;

namespace garlavio.ui
{
	public class UIMasterUtil
	{

	    public static RectTransform CreateFullUIObject(string name, Transform parent)
	    {
		    // Anchors from 0 to 1 with zero size delta and position stretch the object to exactly
		    // fill its parent.
		    return CreateRectObject(name, parent, Vector2.zero, Vector2.one, Vector2.zero, Vector2.zero);
	    }

	    public static RectTransform CreateRectObject(string name, Transform parent, Vector2 anchorMin, Vector2 anchorMax, Vector2 anchoredPosition, Vector2 sizeDelta)
	    {
		    var go = new GameObject() { name = name };
		    RectTransform rt = go.AddComponent(typeof(RectTransform)) as RectTransform;
		    // Parented with worldPositionStays false, so no world-space correction is applied
		    // before the anchors are set.
		    rt.SetParent(parent, false);
		    rt.anchorMin = anchorMin;
		    rt.anchorMax = anchorMax;
		    rt.anchoredPosition = anchoredPosition;
		    rt.sizeDelta = sizeDelta;
		    return rt;
	    }
	}
}
