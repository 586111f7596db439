/*
 * Changes only a SpriteRenderer's alpha by copying its color, setting a, and assigning it back.
 */
using UnityEngine;
using UnityEngine.UI;

namespace garlavio
{
    public static class SpriteRendererExtension
    {

        public static void SetAlpha(this SpriteRenderer renderer, float alpha)
        {
            var color = renderer.color;
            color.a = alpha;
            renderer.color = color;
        }
    }
}
