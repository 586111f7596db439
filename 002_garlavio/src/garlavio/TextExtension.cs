/*
 * Changes only a UI Text's alpha by writing back a modified copy of its color.
 */
using UnityEngine;
using UnityEngine.UI;

namespace garlavio
{
    public static class TextExtension
    {

        public static void SetAlpha(this Text text, float alpha)
        {
            var color = text.color;
            color.a = alpha;
            text.color = color;
        }
    }
}
