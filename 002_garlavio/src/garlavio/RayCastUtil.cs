/*
 * Wraps 2D raycasts and can also draw the cast ray in the Scene view with Debug.DrawRay, so a
 * caller can see where a check was made.
 */
using UnityEngine;

namespace garlavio
{
    public class RayCastUtil
    {

        //Ray cast with debug
        public static RaycastHit2D RayCast(Vector2 rayOriginPoint,
                                           Vector2 rayDirection,
                                           float rayDistance,
                                           LayerMask mask,
                                           Color color,
                                           bool drawGizmo = false)
        {
            // The drawn line spans rayDirection times rayDistance from the origin and lasts one
            // frame.
            if (drawGizmo)
            {
                Debug.DrawRay(rayOriginPoint, rayDirection * rayDistance, color);
            }
            // When nothing on the mask is hit, the result's collider is null.
            return 	Physics2D.Raycast(rayOriginPoint, rayDirection, rayDistance, mask);
        }


        //Ray cast all with debug
        public static RaycastHit2D[] RayCastAll(Vector2 rayOriginPoint,
                                                Vector2 rayDirection,
                                                float rayDistance,
                                                LayerMask mask, 
                                                Color color,
                                                bool drawGizmo = false)
        {
            if (drawGizmo)
            {
                Debug.DrawRay(rayOriginPoint, rayDirection * rayDistance, color);
            }
            // Returns every hit along the ray on the mask, and an empty array means no hits.
            return Physics2D.RaycastAll(rayOriginPoint, rayDirection, rayDistance, mask);
        }
    }
}
