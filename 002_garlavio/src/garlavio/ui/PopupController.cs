/*
 * PopupOptions carries a popup's shadow alpha and fade time, with defaults taken from UIMaster's
 * settings. PopupController wraps one popup's content: ScreenController calls NotifyShow when
 * attaching it and NotifyDismiss when detaching it. This class forwards both calls to the
 * content's UPopup, and it shows and fades a black shadow layer drawn behind the content.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

namespace garlavio.ui
{
    public struct PopupOptions
    {
        public float shadowAlpha;
        public float fadeDuration;

        private PopupOptions(float shadowAlpha, float fadeDuration)
        {
            this.shadowAlpha = shadowAlpha;
            this.fadeDuration = fadeDuration;
        }

        /// <summary>
        /// Reads UIMaster.Instance, so it can only be used after UIMaster has run Awake.
        /// </summary>
        public static PopupOptions Build()
        {
            return new PopupOptions(
                UIMaster.Instance.defaultSetting.popupShadowAlpha, 
                UIMaster.Instance.defaultSetting.popupFadeDuration);
        }

        /// <summary>
        /// Each setter changes the struct and returns a copy, so calls chain from Build(), as in
        /// PopupOptions.Build().SetShadowAlpha(0.5f).
        /// </summary>
        public PopupOptions SetShadowAlpha(float shadowAlpha)
        {
            this.shadowAlpha = shadowAlpha;
            return this;
        }

        public PopupOptions SetFadeDuration(float fadeDuration)
        {
            this.fadeDuration = fadeDuration;
            return this;
        }
    }

    public class PopupController : MonoBehaviour
    {
        [ReadOnly]
        public int Id;
        public Transform content;

        private Image shadowImage;
        private PopupOptions options;

        public UPopup uPopup { get; private set; }

        /// <summary>
        /// Time ScreenController waits before detaching a dismissed popup; 0 when the content has
        /// no UPopup.
        /// </summary>
        public float Duration
        {
            get
            {
                if (uPopup)
                    return uPopup.dismissDuration;
                else
                    return 0f;
            }
        }

        private void Awake()
        {
            // content must be assigned before Awake; without a UPopup the shadow still works but
            // no popup callbacks run.
            uPopup = content.gameObject.GetComponent<UPopup>();
        }

        public void NotifyDismiss(bool immediately)
        {
            if (uPopup)
                uPopup.NotifyDismiss(immediately);
            HideShadowIfNeed();
        }

        public void NotifyShow(PopupOptions options, object arg)
        {
            // Options are stored so HideShadowIfNeed later fades out over the same fadeDuration.
            this.options = options;

            ShowShadowIfNeed();
            if (uPopup)
                uPopup.NotifyShow(Id, arg);
        }

        private void ShowShadowIfNeed()
        {
            // A shadowAlpha of 0 or less creates no shadow and hides one made by an earlier
            // showing.
            if (options.shadowAlpha > 0)
            {
                if (shadowImage == null)
                {
                    CreateShadowLayer();
                }

                shadowImage.enabled = true;


                if (options.fadeDuration > 0)
                {
                    // SetFade(0) sets the start value and the tween then rises to shadowAlpha, for
                    // example 0.7 over 0.3 seconds; SetUpdate(true) lets it run while
                    // Time.timeScale is 0.
                    shadowImage.SetFade(0);
                    shadowImage.DOFade(options.shadowAlpha, options.fadeDuration).SetUpdate(true);
                }
                else
                {
                    shadowImage.SetFade(options.shadowAlpha);
                }
            }
            else
            {
                if (shadowImage != null)
                {
                    shadowImage.enabled = false;
                }
            }
        }

        private void HideShadowIfNeed()
        {
            // With fadeDuration 0 nothing is changed here; the shadow is a child of this object,
            // so it disappears when ScreenController deactivates the detached popup.
            if (shadowImage != null && 
				    shadowImage.enabled &&
				    options.fadeDuration > 0)
            {
                // SetUpdate(true), as for the fade-in, so it runs while timeScale is 0.
                shadowImage.DOFade(0, options.fadeDuration).SetUpdate(true);
            }
        }

        private void CreateShadowLayer()
        {
            var rt = UIMasterUtil.CreateFullUIObject("Shadow", transform);
            // Sibling index 0 puts the shadow before the content, so it is drawn behind it.
            rt.SetSiblingIndex(0);

            shadowImage = rt.gameObject.AddComponent<Image>();
            shadowImage.color = Color.black;
        }
    }
}
