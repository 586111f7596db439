/*
 * Builds the framework's samples scene, with the same BeginScene and EndScene bracket that
 * GameScene uses. Create adds the dispatcher, pooling and sample components and two bullet
 * templates for the weapon, then two screens and one help popup. Only after that does it add
 * UIMaster and fill its fields and lists by hand. The local Screen helper does not register the
 * controller it makes, so Create adds each one to uiMaster.screens itself.
 */
using garlavio;
using garlavio.pooling;
using garlavio.ui;
using UnityEngine;

namespace GarlavioStart
{
    /// <summary>
    /// The framework's sample scene: messaging, pooling and UI samples with their keys and buttons.
    /// </summary>
    public class SamplesScene : SceneBuilder
    {
        /// <summary>
        /// The help popup's id; SampleR names only the game's popups.
        /// </summary>
        public const int HelpPopupId = 1;

        public static void Build()
        {
            EngineHost.BeginScene();
            new SamplesScene().Create();
            EngineHost.EndScene();
        }

        void Create()
        {
            // A development build: the samples report through the device log.
            CLog.SetEnabledDeviceLogg(true);
            // Unlike the game scene, this EventSystem gets no CustomDragThreshold.
            Obj("EventSystem").AddComponent<UnityEngine.EventSystems.EventSystem>();
            Obj("DefaultDispatcher").AddComponent<DefaultDispatcher>();
            Obj("PoolingMaster").AddComponent<PoolingMaster>().settings = ScriptableObject.CreateInstance<PoolingMasterSetting>();
            Obj("PriorityMessageSample").AddComponent<PriorityMessageSample>();
            Obj("MessageDispatcherSample").AddComponent<MessageDispatcherSample>();
            Obj("SampleAttributes").AddComponent<SampleAttributes>();

            // The bullets are templates under an inactive holder, the same pattern GameScene uses
            // for its prefabs.
            Transform prefabs = Obj("Prefabs", null, false).transform;
            GameObject bullet1 = Obj("Bullet1", prefabs);
            bullet1.AddComponent<MyBullet>();
            GameObject bullet2 = Obj("Bullet2", prefabs);
            bullet2.AddComponent<MyBullet>();
            MyWeapon weapon = Obj("Weapon", null, new Vector3(0f, 1f, 0f)).AddComponent<MyWeapon>();
            weapon.BulletPrefab1 = bullet1;
            weapon.BulletPrefab2 = bullet2;

            GameObject ui = Obj("UIMaster");
            Transform screens = Obj(UIMaster.NOGO_ScreenContainer, ui.transform).transform;
            Transform pool = Obj(UIMaster.NOGO_PopupsPool, ui.transform).transform;
            ScreenController home = Screen(screens, "HomeScreen", SampleR.Screen.Home);
            home.content.gameObject.AddComponent<UScreenAnimationBase>();
            // UIMaster is only added further down, so these handlers look up UIMaster.Instance
            // when clicked rather than holding a reference now.
            Btn("Shop", home.content, () => UIMaster.Instance.StartScreen(SampleR.Screen.Shop));
            Btn("Help", home.content, () => UIMaster.Instance.ShowPopup(HelpPopupId));
            ScreenController shop = Screen(screens, "ShopScreen", SampleR.Screen.Shop);
            Btn("Back", shop.content, shop.content.gameObject.AddComponent<SampleShopScreen>().OnClickedBack);

            // Built inline the way GameScene's Popup<T> builds one: inactive under the pool, with
            // a content child that holds the popup component.
            GameObject help = Obj("HelpPopup", pool, false);
            PopupController helpController = help.AddComponent<PopupController>();
            helpController.Id = HelpPopupId;
            helpController.content = Obj(UIMaster.NOGO_Content, help.transform).transform;
            Btn("CloseHelp", helpController.content, helpController.content.gameObject.AddComponent<HelpPopup>().OnClickedCloseBtn);

            // The containers, screens and popup exist before the component is added. Their
            // references are then assigned and appended in order: Home at index 0, Shop at index
            // 1.
            UIMaster uiMaster = ui.AddComponent<UIMaster>();
            uiMaster.defaultSetting = new UIDefaultSetting { transactionDuration = 0.3f };
            uiMaster.ScreenContainer = screens;
            uiMaster.PopupPool = pool;
            uiMaster.screens.Add(home);
            uiMaster.screens.Add(shop);
            uiMaster.popups.Add(helpController);
            // The same value GameScene ends up with, where Home is also at index 0.
            uiMaster.firstScreenIndex = 1;
        }

        /// <summary>
        /// Makes the controller inactive with its CanvasGroup, content and popups container. The
        /// caller adds it to uiMaster.screens.
        /// </summary>
        static ScreenController Screen(Transform parent, string name, int id)
        {
            GameObject go = Obj(name, parent, false);
            ScreenController controller = go.AddComponent<ScreenController>();
            controller.Id = id;
            controller.canvasGroup = go.AddComponent<CanvasGroup>();
            controller.content = Obj(UIMaster.NOGO_Content, go.transform).transform;
            controller.popupsContainer = Obj(UIMaster.NOGO_PopupsContainer, go.transform).transform;
            return controller;
        }
    }
}
