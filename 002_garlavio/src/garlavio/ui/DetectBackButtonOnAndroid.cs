/*
 * Maps the Escape key, which Unity also reports for the Android back button, to closing the
 * topmost UI. Every frame it checks the referenced screens in a fixed priority order and acts only
 * on the first one active in the hierarchy: popups first, then the home screen's quit dialog, then
 * the shop, settings and language screens.
 */
using UnityEngine;
using UnityEngine.UI;
using garlavio.ui;
namespace garlavio.ui
{
    public class DetectBackButtonOnAndroid : MonoBehaviour
    {
        public HomeScreen Home;

        public Settings Settings;

        public ChangeSkin_Screen ChangeSkinScreen;

        public ShopPopUp Shop;

        public LanguageController Language;

        public DialogPopup Dialog;

        public CameraPopupController CameraPopup;

        public RewardPopup RewardPopup;

        public TutorialPopup TutorialPopup;

        public ListPopup Listpopup;

        void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                // The dialog is checked first so it closes before any screen beneath it; after the
                // dismissal, _NegativeAction passes false to the stored callback and dismisses
                // again.
                if (Dialog.gameObject.activeInHierarchy)
                {
                    Dialog._DismissThisPopup();
                    DialogPopup.Instance._NegativeAction();
                }
                else if (CameraPopup.gameObject.activeInHierarchy)
                {
                    CameraPopup._DismissPopup();
                }
                else if (RewardPopup.gameObject.activeInHierarchy)
                {
                    RewardPopup._DismissPopup();
                }
                else if (ChangeSkinScreen.gameObject.activeInHierarchy)
                {
                    ChangeSkinScreen._ReturnToHomeScreenWAnimation();
                }
                else if (TutorialPopup.gameObject.activeInHierarchy)
                {
                    TutorialPopup.Dismiss(true);
                }
                    else if (Listpopup.gameObject.activeInHierarchy)
                {
                    Listpopup.Dismiss(true);
                }
                else if (Home.gameObject.activeInHierarchy)
                {
                    ShowExitDialog();
                }
                else if (Shop.gameObject.activeInHierarchy)
                {
                    Shop.ExitPopup();
                }
                else if (Settings.gameObject.activeInHierarchy)
                {
                    Settings.BacktoHomeScreen();
                }
                else if (Language.gameObject.activeInHierarchy)
                {
                    Language._BackToSettings();
                }
            }
        }

        void ShowExitDialog()
        {
            // Only Yes quits; while this dialog is open, a further Escape reaches the Dialog
            // branch, which answers No.
            Home.ShowPopup(SampleR.Popup.ConfirmPopup, new ConfirmPopupArg("Quit","Are you sure want to exit?","Yes","No", (bool successful)=> {
                if (successful)
                {
                    Application.Quit();
                }
            }));
        }
    }
}
