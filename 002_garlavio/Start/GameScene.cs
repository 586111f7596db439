/*
 * Builds the game's whole scene in one pass: Build brackets Create between EngineHost.BeginScene
 * and EngineHost.EndScene, and Create adds every component, assigns the fields each one reads and
 * wires each button to the handlers it calls. It makes the templates first, so the board, screens
 * and popups can be handed references to them. Next come GameManager's object, the Table and
 * UIMaster, then each screen through Screen<T> and each popup through Popup<T>; both helpers
 * register their controller in UIMaster's lists. The Android back-button component and
 * IAPManager's product list are filled after every screen and popup exists, because they take
 * references to them, and a debug panel closes the scene.
 */
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using DG.Tweening;
using garlavio;
using garlavio.ui;
using I2.Loc;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.Purchasing;
using UnityEngine.UI;

namespace GarlavioStart
{
    /// <summary>
    /// The game scene: every MonoBehaviour of the game with the fields its code reads wired, and a
    /// named button for every handler a player reaches.
    /// </summary>
    public class GameScene : SceneBuilder
    {
        /// <summary>
        /// Display names for the five ages. The skin popup's row loop reads AgeNames[i] for i from
        /// 0 to 4, so the array must keep at least five entries.
        /// </summary>
        static readonly string[] AgeNames = { "Stone Age", "Classic Age", "Medieval Age", "Global Age", "Space Age" };

        /// <summary>
        /// Called by Program. Create runs between BeginScene and EndScene, the same bracket
        /// SamplesScene.Build uses.
        /// </summary>
        public static void Build()
        {
            EngineHost.BeginScene();
            new GameScene().Create();
            EngineHost.EndScene();
        }

        void Create()
        {
            // The camera sits 4.6 units up and 10 back. Its orthographicSize of 5 is a
            // half-height, so an orthographic view spans y from -0.4 to 9.6.
            GameObject camera = Obj("Main Camera", null, new Vector3(0f, 4.6f, -10f));
            camera.AddComponent<Camera>().orthographicSize = 5f;
            GameObject eventSystem = Obj("EventSystem");
            eventSystem.AddComponent<EventSystem>();
            eventSystem.AddComponent<CustomDragThreshold>();
            Obj("DefaultDispatcher").AddComponent<DefaultDispatcher>();
            PoolingMaster pooling = Obj("PoolingMaster").AddComponent<PoolingMaster>();
            // A fresh ScriptableObject instance rather than a loaded asset, so every setting holds
            // its type's default value.
            pooling.settings = ScriptableObject.CreateInstance<PoolingMasterSetting>();
            GameObject sound = Obj("SoundController");
            SoundController soundController = sound.AddComponent<SoundController>();
            sound.AddComponent<PlaylistController>().clipNames = new List<string> { "UIGame", "music" };
            // Taken from this SoundController before any Btn call in Create.
            ClickSound = soundController.ClickBtn;

            // Prefabs are active objects under an inactive holder, so only their clones come alive.
            Transform prefabs = Obj("Prefabs", null, false).transform;
            // The Tile and Block templates are handed to Table below. Host.Tap presses on a
            // block's position, and the Block's 0.9 by 0.6 BoxCollider2D is the collider under
            // that point.
            GameObject tile = Obj("Tile", prefabs);
            tile.AddComponent<SpriteRenderer>();
            tile.AddComponent<Tile>();
            GameObject block = Obj("Block", prefabs);
            block.AddComponent<SpriteRenderer>();
            block.AddComponent<Block>();
            block.AddComponent<BoxCollider2D>().size = new Vector2(0.9f, 0.6f);
            // Both firework templates are handed to the congratulation screen further down.
            GameObject firework1 = Obj("Firework", prefabs);
            firework1.AddComponent<SpriteRenderer>();
            GameObject firework2 = Obj("FireworkGreen", prefabs);
            firework2.AddComponent<SpriteRenderer>();
            GameObject lockBlock = Obj("LockBlock", prefabs);
            // One lock sprite serves three places: the LockBlock template's Image, its
            // lockBlockImg field, and the lock icon on each age row of the skin popup.
            Sprite lockSprite = Blank("lock");
            lockBlock.AddComponent<Image>().sprite = lockSprite;
            LockBlock lockItem = lockBlock.AddComponent<LockBlock>();
            lockItem.lockBlockImg = lockSprite;
            // The number label is a child of the template, so it goes with the object given to the
            // level list as LockBlockPrefab.
            lockItem.numberLevel = Label("Number", lockBlock.transform);
            var backgrounds = new BackgroundFX[5];
            // One entry per age. Each pairs a 1x1 texture named background0 to background4 with
            // its own FX template. Host.Screen prints a RawImage's texture name in brackets, so a
            // background shown on the Background RawImage would read, for example, [background2].
            for (int i = 0; i < 5; i++)
            {
                var image = new Texture2D(1, 1) { name = "background" + i };
                backgrounds[i] = new BackgroundFX { Image = image, Prefab = Obj("FX" + i, prefabs) };
            }

            GameObject managerObject = Obj("GameManager");
            GameObject tableObject = Obj("Table");
            GameObject ui = Obj("UIMaster");

            // GameManager's Start runs first (it counts the launch the others read); UIMaster wakes
            // after the objects it shows.
            GameManager manager = managerObject.AddComponent<GameManager>();
            managerObject.AddComponent<FacebookController>();
            GoogleSystem google = managerObject.AddComponent<GoogleSystem>();
            managerObject.AddComponent<GooglePlayServiceController>();
            managerObject.AddComponent<GABugReportScreen>();
            IAPManager iap = managerObject.AddComponent<IAPManager>();
            AdController ads = managerObject.AddComponent<AdController>();
            BackgroundController background = managerObject.AddComponent<BackgroundController>();
            TutorialController tutorial = managerObject.AddComponent<TutorialController>();
            DetectBackButtonOnAndroid back = managerObject.AddComponent<DetectBackButtonOnAndroid>();
            managerObject.AddComponent<I2GlobalVariables>();
            SliderBarProgress slider = managerObject.AddComponent<SliderBarProgress>();
            SkillsController skills = managerObject.AddComponent<SkillsController>();
            ScoreController score = managerObject.AddComponent<ScoreController>();
            RewardBlockOnstart reward = managerObject.AddComponent<RewardBlockOnstart>();
            SharePicture share = managerObject.AddComponent<SharePicture>();

            // The same Table goes to GameManager and to RewardBlockOnstart, so both work on one
            // board. TableSequenceAnimation gets the EventSystem's object and the table's own
            // object.
            Table table = tableObject.AddComponent<Table>();
            table.tile = tile;
            table.block = block;
            tableObject.AddComponent<SwipeGesture>();
            TableSequenceAnimation fall = tableObject.AddComponent<TableSequenceAnimation>();
            fall.EventSys = eventSystem;
            fall.TableGO = tableObject;
            manager.table = table;
            reward.table = table;
            UIMaster uiMaster = ui.AddComponent<UIMaster>();

            background.MyBackground = Obj("Background").AddComponent<RawImage>();
            background.FX = Obj("FX");
            background.BG = backgrounds;
            tutorial.MyTutorialText = Label("TutorialText", null, "", true, false);
            tutorial.Terms = new List<string> { "term_TutorialUndo", "term_TutorialMagic", "term_TutorialClean", "term_TutorialSwipe" };

            // UIMaster's fields are set after AddComponent. Its screens and popups lists grow one
            // entry at a time as Screen<T> and Popup<T> run below.
            uiMaster.defaultSetting = new UIDefaultSetting { transactionDuration = 0.3f };
            // Both containers are children of UIMaster's object. Every screen is parented under
            // ScreenContainer and every popup under PopupPool, which is why Host's popup checks
            // test IsChildOf against UIMaster's transform.
            uiMaster.ScreenContainer = Obj(UIMaster.NOGO_ScreenContainer, ui.transform).transform;
            uiMaster.PopupPool = Obj(UIMaster.NOGO_PopupsPool, ui.transform).transform;

            // Screens.
            HomeScreen home = Screen<HomeScreen>(uiMaster, "HomeScreen", SampleR.Screen.Home);
            Transform homeContent = home.transform;
            // Read after Home has been added, so the count is 1: the same value SamplesScene sets,
            // where Home is also the first screen added.
            uiMaster.firstScreenIndex = uiMaster.screens.Count;
            home.SkillControl = skills;
            home.ScoreControl = score;
            home.Background = Obj("Canvas", homeContent).AddComponent<Canvas>();
            // Screen<T> puts the UScreen on the controller's content object, so
            // home.transform.parent is the controller object, and the popups container is found as
            // that object's child by name.
            home.PopupContainer = home.transform.parent.Find(UIMaster.NOGO_PopupsContainer).gameObject;
            home.SliderBar = slider;
            home.SP = share;
            home.Manager = manager;
            score.ScoreText = Label("Score", homeContent);
            score.HighScoreText = Label("HighScore", homeContent);
            slider.LevelText = Label("Level", homeContent);
            slider.NotifyText = Label("UnlockNotice", homeContent);
            // Settings and Shop also call TurnOnMusicWhenDontPlay; the back buttons of both
            // screens call TurnOnMusicGamePlay instead.
            Btn("Settings", homeContent, home.OnClickedSettings, soundController.TurnOnMusicWhenDontPlay);
            Btn("Shop", homeContent, home.OnClickedShop, soundController.TurnOnMusicWhenDontPlay);
            Btn("Camera", homeContent, home._Camera);
            Btn("Skin", homeContent, home.OnclickChangeSkin);
            Btn("LevelList", homeContent, home.OnClickShowLevelList);
            Btn("Leaderboard", homeContent, home._OpenLeaderBoard);
            // The button's object is kept in home.RemoveAdsButton. The same iap.RemoveADs also
            // backs the shop's BuyRemoveAds button.
            home.RemoveAdsButton = Btn("RemoveAds", homeContent, iap.RemoveADs).gameObject;
            Btn("Replay", homeContent, home._ShowIntertisialThenRestart);
            // One bar object is shared by three fields: home.BottomSectionForAds here,
            // cameraPopup.BottomGameObject later, and the parent of the skill counters and skill
            // buttons.
            GameObject bottom = Obj("BottomBar", homeContent);
            bottom.AddComponent<RectTransform>();
            home.BottomSectionForAds = bottom;
            skills.ReturnText = Label("UndoCount", bottom.transform);
            skills.CleanText = Label("CleanCount", bottom.transform);
            skills.MagicText = Label("MagicCount", bottom.transform);
            // Each skill button calls GameManager's action and the tutorial handler of the same
            // skill.
            Btn("Undo", bottom.transform, manager.Undo, tutorial._UndoTutorial);
            Btn("Clean", bottom.transform, manager.Clean, tutorial._CleanTutorial);
            Btn("Magic", bottom.transform, manager.Magic, tutorial._MagicTutorial);
            Btn("BackMagic", bottom.transform, manager.BackMagic);
            // The reward box starts inactive. Its DOTweenPath runs through (-300, 600), (300, 500)
            // and (0, 400) over 4 seconds, and the box itself is made a button that calls
            // ads.ShowReward.
            GameObject rewardBox = Obj("RewardBox", homeContent, false);
            ads.RewardFlyingBox = rewardBox.AddComponent<DOTweenPath>();
            ads.RewardFlyingBox.wps = new List<Vector3> { new Vector3(-300, 600, 0), new Vector3(300, 500, 0), new Vector3(0, 400, 0) };
            ads.RewardFlyingBox.duration = 4f;
            Btn(rewardBox, ads.ShowReward);
            ads.HomeScreenScript = home;

            Settings settings = Screen<Settings>(uiMaster, "SettingsScreen", SampleR.Screen.Settings);
            // Each toggle passes a fixed true or false to the SoundController, so one SoundSetting
            // drives both directions.
            Toggle(settings.transform, "Sound", () => soundController.TurnOnSound(true), () => soundController.TurnOnSound(false));
            Toggle(settings.transform, "Music", () => soundController.TurnOnMusic(true), () => soundController.TurnOnMusic(false));
            // The lambda reads UIMaster.Instance when the button is clicked, not while the scene
            // is built.
            Btn("Language", settings.transform, () => UIMaster.Instance.StartScreen(SampleR.Screen.LanguageSelection));
            Btn("Login", settings.transform, google.PingGooglePlayServices);
            Btn("SettingsBack", settings.transform, settings.BacktoHomeScreen, soundController.TurnOnMusicGamePlay);

            CongratulationPopup congratulation = Screen<CongratulationPopup>(uiMaster, "CongratulationScreen", SampleR.Screen.Congratulation);
            congratulation.Manager = manager;
            congratulation.Text = Label("FinalScore", congratulation.transform);
            // The "New best score!" label is stored as a GameObject, not as a label component.
            congratulation.BestScoreText = Label("BestScore", congratulation.transform, "New best score!", false, false).gameObject;
            congratulation.fireworkEffect1 = firework1;
            congratulation.fireworkEffect2 = firework2;
            Btn("BackHome", congratulation.transform, congratulation._ReturnToMainScene);

            LanguageController language = Screen<LanguageController>(uiMaster, "LanguageScreen", SampleR.Screen.LanguageSelection);
            // Shows the language that is current when the scene is built. Nothing here updates the
            // label afterwards.
            Label("LanguageName", language.transform, LocalizationManager.CurrentLanguage);
            Btn("LanguageBack", language.transform, language._BackToSettings);

            ShopPopUp shop = Screen<ShopPopUp>(uiMaster, "ShopScreen", SampleR.Screen.Shop);
            // The nine shop buttons call IAPManager's nine Buy methods. The product list near the
            // end follows the same order.
            Btn("Buyx5Clean", shop.transform, iap.Buyx5Clean);
            Btn("Buyx5magic", shop.transform, iap.Buyx5magic);
            Btn("Buyx5undo", shop.transform, iap.Buyx5undo);
            Btn("Buyx25Clean", shop.transform, iap.Buyx25Clean);
            Btn("Buyx25magic", shop.transform, iap.Buyx25magic);
            Btn("Buyx25Undo", shop.transform, iap.Buyx25Undo);
            Btn("Buyx25all", shop.transform, iap.Buyx25all);
            Btn("BuyRemoveAds", shop.transform, iap.RemoveADs);
            Btn("BuyUnlockAge", shop.transform, iap.BuyUnlockAge);
            Btn("ShopBack", shop.transform, shop.ExitPopup, soundController.TurnOnMusicGamePlay);

            // The screen uses the base UScreenAnimationBase type, with no screen class of its own.
            UScreenAnimationBase nextAge = Screen<UScreenAnimationBase>(uiMaster, "NextAgeScreen", SampleR.Screen.NextAgeScreen);
            Label("NextAgeTitle", nextAge.transform, "A new age begins!");
            // Continue calls manager.Replay(true) and home.OnclickBackToHome.
            Btn("Continue", nextAge.transform, () => manager.Replay(true), home.OnclickBackToHome);

            // Popups.
            ChangeSkin_Screen skin = Popup<ChangeSkin_Screen>(uiMaster, "SkinPopup", SampleR.Popup.Skin);
            home.skin = skin;
            skin.GameM = manager;
            skin.TextUnlockColor = Color.white;
            skin.ImageUnlockColor = Color.white;
            skin.SkinList = Obj("SkinList", skin.transform);
            skin.SkinIndicator = Obj("SkinIndicator", skin.transform);
            skin.SkinIndicator.AddComponent<Image>().sprite = Blank("indicator");
            // Rows sit at y = 200, 100, 0, -100 and -200; Age2, for instance, is at y = 0. age
            // copies i so that each lambda captures its own value. Capturing the loop variable
            // would hand all five rows the final value 5 when clicked.
            for (int i = 0; i < 5; i++)
            {
                int age = i;
                GameObject row = Obj("Age" + i, skin.SkinList.transform, new Vector3(0f, 200f - 100f * i, 0f));
                Btn(row, () => skin.ChangeAge(age));
                Obj("Lock", row.transform).AddComponent<Image>().sprite = lockSprite;
                Label("Text", row.transform, AgeNames[i]).color = Color.black;
                // Finds the label created on the line before and moves it 100 units left inside
                // its row.
                row.transform.Find("Text").localPosition = new Vector3(-100f, 0f, 0f);
                Obj("Image", row.transform).AddComponent<Image>().color = Color.black;
            }
            GameObject unlock = Obj("Unlock", skin.transform);
            // Its productId equals the "Unlock age" entry in IAPManager's product list. A
            // completed purchase calls _UnLockNextAge, and a failure shows a toast.
            IAPButton unlockPurchase = unlock.AddComponent<IAPButton>();
            unlockPurchase.productId = "com.garlavio.unlockage";
            unlock.AddComponent<IAPProductReportor>();
            unlockPurchase.onPurchaseComplete.AddListener(product => skin._UnLockNextAge());
            unlockPurchase.onPurchaseFailed.AddListener((product, reason) => skin._PrintToast("Could not unlock the next age"));
            skin.button = Btn(unlock);
            Btn("SkinBack", skin.transform, skin._ReturnToHomeScreenWAnimation);

            DialogPopup dialog = Popup<DialogPopup>(uiMaster, "ConfirmPopup", SampleR.Popup.ConfirmPopup);
            dialog.dialogTitle = Label("DialogTitle", dialog.transform, "", true);
            dialog.dialogMessage = Label("DialogMessage", dialog.transform, "", true);
            Button yes = Btn("Yes", dialog.transform, dialog._PositiveAction);
            Button no = Btn("No", dialog.transform, dialog._NegativeAction);
            Button neutral = Btn("Neutral", dialog.transform, dialog._NeutralAction);
            dialog.dialogYes = Label("YesText", yes.transform, "", true);
            dialog.dialogNo = Label("NoText", no.transform, "", true);
            dialog.dialogNeutral = Label("NeutralText", neutral.transform, "", true);
            // Yes alone is the one-button layout. No and Neutral each form a one-element group.
            dialog.ForOneButton = yes.gameObject;
            dialog.ForYesNoButton = new[] { no.gameObject };
            dialog.ForNeutralButton = new[] { neutral.gameObject };

            CameraPopupController cameraPopup = Popup<CameraPopupController>(uiMaster, "CameraPopup", SampleR.Popup.CameraPopup);
            cameraPopup.ShareMessage = "My board";
            cameraPopup.Title = "Share";
            cameraPopup.image = Obj("Picture", cameraPopup.transform).AddComponent<Image>();
            cameraPopup.HScore = Label("PictureScore", cameraPopup.transform);
            cameraPopup.BottomGameObject = bottom;
            cameraPopup.screenshot = cameraPopup.image.gameObject;
            GameObject shareButton = Btn("Share", cameraPopup.transform, cameraPopup.Share).gameObject;
            GameObject closeButton = Btn("CameraClose", cameraPopup.transform, cameraPopup._DismissPopup).gameObject;
            // The array holds the Share and CameraClose buttons just made.
            cameraPopup.ObjectToDisableForPics = new[] { shareButton, closeButton };

            RewardPopup rewardPopup = Popup<RewardPopup>(uiMaster, "RewardPopup", SampleR.Popup.RewardPopup);
            rewardPopup.Title = Label("RewardTitle", rewardPopup.transform);
            rewardPopup.Message = Label("RewardMessage", rewardPopup.transform);
            rewardPopup.UndoText = Label("RewardUndo", rewardPopup.transform);
            rewardPopup.CleanText = Label("RewardClean", rewardPopup.transform);
            rewardPopup.MagicText = Label("RewardMagic", rewardPopup.transform);
            Btn("Ok", rewardPopup.transform, rewardPopup._DismissPopup);

            TutorialPopup tutorialPopup = Popup<TutorialPopup>(uiMaster, "TutorialPopup", SampleR.Popup.Tutorial);
            tutorialPopup.Hand = Obj("Hand", tutorialPopup.transform);
            tutorialPopup.positionTo = new Vector3(150f, -150f, 0f);
            // Play calls Dismiss, _CreateAnimationOnFirstTimePlay and ads.RewardFirstTimePlay.
            Btn("Play", tutorialPopup.transform, () => tutorialPopup.Dismiss(), tutorialPopup._CreateAnimationOnFirstTimePlay, ads.RewardFirstTimePlay);

            ListPopup levelList = Popup<ListPopup>(uiMaster, "LevelListPopup", SampleR.Popup.LevelList);
            levelList.LockBlockPrefab = lockBlock;
            levelList.Container = Obj("Houses", levelList.transform).transform;
            Btn("LevelListClose", levelList.transform, () => levelList.Dismiss());

            // The back-button component receives the Home, Settings, Shop and Language screens and
            // the six popups made above.
            back.Home = home;
            back.Settings = settings;
            back.ChangeSkinScreen = skin;
            back.Shop = shop;
            back.Language = language;
            back.Dialog = dialog;
            back.CameraPopup = cameraPopup;
            back.RewardPopup = rewardPopup;
            back.TutorialPopup = tutorialPopup;
            back.Listpopup = levelList;

            // The nine products in the order of IAPManager's Buy methods.
            iap.ProductManager = new[]
            {
                Product("Clean x5", "com.garlavio.clean5", ProductType.Consumable, () => GamePlayerPref.Clean += 5, skin),
                Product("Magic x5", "com.garlavio.magic5", ProductType.Consumable, () => GamePlayerPref.Magic += 5, skin),
                Product("Undo x5", "com.garlavio.undo5", ProductType.Consumable, () => GamePlayerPref.Return += 5, skin),
                Product("Clean x25", "com.garlavio.clean25", ProductType.Consumable, () => GamePlayerPref.Clean += 25, skin),
                Product("Magic x25", "com.garlavio.magic25", ProductType.Consumable, () => GamePlayerPref.Magic += 25, skin),
                Product("Undo x25", "com.garlavio.undo25", ProductType.Consumable, () => GamePlayerPref.Return += 25, skin),
                Product("All x25", "com.garlavio.all25", ProductType.Consumable, () => { GamePlayerPref.Clean += 25; GamePlayerPref.Magic += 25; GamePlayerPref.Return += 25; }, skin),
                Product("Remove ads", "com.garlavio.removeads", ProductType.NonConsumable, home._removeAds, skin),
                Product("Unlock age", "com.garlavio.unlockage", ProductType.NonConsumable, skin._UnLockNextAge, skin)
            };

            // The panel is a root object, so Host.Screen lists it with the other visible objects.
            // Host's type command writes into the Text of an object found by name, such as
            // ScoreInput here.
            GameObject debug = Obj("DebugPanel");
            DebugingButton debugButtons = debug.AddComponent<DebugingButton>();
            TestPostingScore posting = debug.AddComponent<TestPostingScore>();
            posting.SC = score;
            posting.ScoreInput = Label("ScoreInput", debug.transform).gameObject;
            Btn("BoxReward", debug.transform, debugButtons.boxReward);
            Btn("Losing", debug.transform, debugButtons.Losing);
            Btn("NextAge", debug.transform, debugButtons.NextAge);
            Btn("PostScore", debug.transform, posting.PostScore);
            Btn("UpdateScore", debug.transform, posting._UpdateScore);
            Btn("UpScoreToCloud", debug.transform, posting._UpScoreToCloud);
        }

        /// <summary>
        /// Each product gets two fresh UnityEvents. The grant action runs on success, and a failure
        /// shows a toast through the skin popup that names the product, for example "Purchase of
        /// Clean x5 failed".
        /// </summary>
        static ProductList2048 Product(string name, string id, ProductType type, UnityAction grant, ChangeSkin_Screen skin)
        {
            var product = new ProductList2048 { name = name, ProductID = id, Type = type, OnSuccess = new UnityEvent(), OnFail = new UnityEvent() };
            product.OnSuccess.AddListener(grant);
            product.OnFail.AddListener(() => skin._PrintToast("Purchase of " + name + " failed"));
            return product;
        }

        /// <summary>
        /// A ScreenController with its CanvasGroup, its content holding the UScreen, and its popups
        /// container; screens start inactive and UIMaster shows the first.
        /// </summary>
        static T Screen<T>(UIMaster ui, string name, int id) where T : UScreen
        {
            // The controller object is inactive at creation. Its Id is what Host compares with
            // UIMaster.CurrentScreenId, and its position in ui.screens follows the order of the
            // calls: Home 0, Settings 1, Congratulation 2, Language 3, Shop 4, NextAge 5.
            GameObject go = Obj(name, ui.ScreenContainer, false);
            ScreenController controller = go.AddComponent<ScreenController>();
            controller.Id = id;
            controller.canvasGroup = go.AddComponent<CanvasGroup>();
            controller.content = Obj(UIMaster.NOGO_Content, go.transform).transform;
            controller.popupsContainer = Obj(UIMaster.NOGO_PopupsContainer, go.transform).transform;
            ui.screens.Add(controller);
            // The UScreen goes on the content child, not on the controller object. Code that needs
            // the controller reaches it through transform.parent.
            return controller.content.gameObject.AddComponent<T>();
        }

        /// <summary>
        /// Unlike Screen&lt;T&gt;, the popup controller gets no CanvasGroup and no popups
        /// container. It is created inactive under PopupPool and appended to ui.popups.
        /// </summary>
        static T Popup<T>(UIMaster ui, string name, int id) where T : UPopup
        {
            GameObject go = Obj(name, ui.PopupPool, false);
            PopupController controller = go.AddComponent<PopupController>();
            controller.Id = id;
            controller.content = Obj(UIMaster.NOGO_Content, go.transform).transform;
            ui.popups.Add(controller);
            return controller.content.gameObject.AddComponent<T>();
        }

        void Toggle(Transform parent, string name, UnityAction on, UnityAction off)
        {
            GameObject go = Obj(name, parent);
            SoundSetting toggle = go.AddComponent<SoundSetting>();
            // The toggle's name, "Sound" or "Music", is the text SoundSetting stores under
            // SavingTextInPlayerPref, so the two toggles use different entries.
            toggle.SavingTextInPlayerPref = name;
            toggle.DefaultOnPosition = new Vector3(40f, 0f, 0f);
            toggle.DefaultOffPosition = new Vector3(-40f, 0f, 0f);
            // The handle starts at the on position, x = 40. The off position is 40 units to the
            // left of centre.
            toggle.AnimationGameObject = Obj(name + "Handle", go.transform, toggle.DefaultOnPosition);
            // The off icon starts inactive.
            toggle.SoundOff = Obj(name + "OffIcon", go.transform, false);
            toggle.TextOn = Label(name + "On", go.transform, name + " on").gameObject;
            toggle.TextOff = Label(name + "Off", go.transform, name + " off", false, false).gameObject;
            toggle.OnSoundOn = new UnityEvent();
            toggle.OnSoundOn.AddListener(on);
            toggle.OnSoundOff = new UnityEvent();
            toggle.OnSoundOff.AddListener(off);
            // The whole toggle object is one button calling TurnSoundOnOff. That method's state
            // then chooses OnSoundOn or OnSoundOff.
            Btn(go, toggle.TurnSoundOnOff);
        }
    }
}
