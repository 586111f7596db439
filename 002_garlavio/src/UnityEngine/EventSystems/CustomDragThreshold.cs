using UnityEngine;

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// This module used for customizing the drag threshold. In general, the threshold support touching area per pixel, which make is not flexible when we work with many device that have different DPI.
    /// USAGE: attach the module to the EventSystem object
    /// </summary>
    [RequireComponent(typeof(EventSystems.EventSystem))]
    public class CustomDragThreshold : MonoBehaviour
    {
        private const float inchToCm = 2.54f;

        // Referencing to the attached event system
        private EventSystem eventSystem;

        [SerializeField]
        private float dragThresholdCM = 0.5f; 

        /// <summary>
        /// On awake, find the event system, then calculate the num pixel per thres hold.
        /// </summary>
        void Awake()
        {
            eventSystem = this.GetComponent<EventSystem>();
            // Must run after eventSystem is assigned, since SetDragThreshold reads it; it runs
            // once, so a later change to dragThresholdCM needs another call.
            SetDragThreshold();
        }

        /// <summary>
        /// The criteria Dragthres hold in pixel = Threshold in cm /2.54 * DPI.
        /// </summary>
        private void SetDragThreshold()
        {
            // Example: 0.5 cm at 326 dpi gives 0.5 * 326 / 2.54 = 64 pixels after truncation.
            // Screen.dpi is 0 when the platform cannot report it; the EventSystem's own threshold
            // is kept then.
            if (Screen.dpi > 0)
                eventSystem.pixelDragThreshold = (int)(dragThresholdCM * Screen.dpi / inchToCm);
        }
    }

}
