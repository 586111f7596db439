/*
 * Fixed integer identifiers for screens and popups, grouped into the nested Screen and Popup
 * classes. They are static readonly fields rather than constants, so they cannot be used as switch
 * case labels.
 */
using UnityEngine;

namespace garlavio.ui
{
	public class SampleR
	{
		public class Screen
		{
			public readonly static int Home = 2551;
			public readonly static int Settings = 4532;
			public readonly static int Congratulation = 4445;
			public readonly static int LanguageSelection = 5064;
			public readonly static int Shop = 7749;
			public readonly static int NextAgeScreen = 2410;
		}

		public class Popup
		{
			public readonly static int Skin = 4632;
			public readonly static int ConfirmPopup = 4048;
			public readonly static int CameraPopup = 3184;
			public readonly static int RewardPopup = 8872;
			public readonly static int Tutorial = 6428;
			public readonly static int LevelList = 6090;
		}

	}
}
