/*
 * Sets only the alpha of a UI Image's color, leaving red, green and blue as they are.
 */
using UnityEngine;
using UnityEngine.UI;

namespace garlavio
{
    public static class ImageExtension
    {

        public static void SetAlpha(this Image image, float value)
        {
            // Color is a struct, so it is copied, changed and written back.
            var color = image.color;
            color.a = value;
            image.color = color;
        }

        public static void SetFade(this Image image, float value)
        {
            var color = image.color;
            color.a = value;
            image.color = color;
        }

    }
}
