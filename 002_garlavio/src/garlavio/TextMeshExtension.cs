/*
 * Sets a TextMesh's alpha by copying its color struct, changing it and reassigning it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace garlavio
{
    public static class TextMeshExtension
    {

        public static void SetAlpha(this TextMesh textMesh, float alpha)
        {
            var color = textMesh.color;
            color.a = alpha;
            textMesh.color = color;
        }
    }
}
