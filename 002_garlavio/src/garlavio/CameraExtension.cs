/*
 * Sets an orthographic camera's size so that an object of the given width and height fits the
 * requested screen fractions.
 */
using UnityEngine;

namespace garlavio
{
    public static class CameraExtension
    {
        public static void MatchObjectBySize(this Camera camera,
            float objWidth, float objHeight,
            float fillWidthPercent = 1f, float fillHeightPercent = 1f)
        {
            float sizeByHeight = objHeight / (fillHeightPercent * 200f);
            float sizeByWidth = objWidth * Screen.height / (fillWidthPercent * 200f * Screen.width);

            // The larger size wins so both limits hold. A taller screen makes the width term
            // dominate.
            camera.orthographicSize = Mathf.Max(sizeByHeight, sizeByWidth);
        }
    }
}
