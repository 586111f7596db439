/*
 * Serializable defaults that ScreenOptions.Build and PopupOptions.Build copy from
 * UIMaster.defaultSetting for screen transitions and popup shadows.
 */
using System;
using UnityEngine;

namespace garlavio.ui
{
	[Serializable]
	public class UIDefaultSetting
	{
		public float transactionDuration;
		public bool newScreenUpon = true;
		public bool screenFade = true;


        public string ResourceNameSpace = "garlavio.ui";
        public string ResourceClassName = "SampleR";
        public string ResourceClassPath = string.Empty;

        public float popupShadowAlpha = 0.7f;
		public float popupFadeDuration = 0.3f;
	}
}
