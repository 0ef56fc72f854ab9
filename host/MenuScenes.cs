// The menu and map scenes (MainMenu, SelectWorld, SelectLevel, Cutscene/CutsceneScene, Credits) and the shared
// prefabs (popup root and its popups, profile slot, level button and page, avatars), blank art.
using System.Collections;
using DaldeVel.Manager;
using UnityEngine;

namespace CandyMazeHost
{
    public static class MenuScenes
    {
        static GameObject popup, alertPopup, lifePopup, profileSlot, friend, flag;
        static SelectLevelButtonControllerBehaviour levelButton, timeButton;
        static UIGrid page;
        static Texture2D candySingle, friendBorder;

        public static void Register()
        {
            Engine.Build(BuildPrefabs);
            Engine.RegisterScene("MainMenu", MainMenu);
            Engine.RegisterScene("SelectWorld", SelectWorld);
            Engine.RegisterScene("SelectLevel", SelectLevel);
            Engine.RegisterScene("Cutscene", Cutscene);
            Engine.RegisterScene("CutsceneScene", Cutscene);
            Engine.RegisterScene("Credits", Credits);
        }

        // A root with the UI camera every scene draws with and takes touches through (tagged MainCamera, found by the popups).
        static GameObject UiRoot(string name, out GameObject anchor)
        {
            GameObject root = Kit.Node(null, name);
            GameObject camera = Kit.Node(root, "Camera");
            camera.tag = "MainCamera";
            Kit.Add<Camera>(camera);
            Kit.Add<UICamera>(camera);
            anchor = Kit.Node(camera, "Anchor");
            return root;
        }

        // The popup root (PopupControlBehaviour) that DaldeVelPopupManager shows its popups under; under a camera.
        public static PopupControlBehaviour PopupRoot(GameObject parent)
        {
            PopupControlBehaviour control = Kit.Add<PopupControlBehaviour>(Kit.Node(parent, "Popups"));
            control.Popup = popup;
            control.AlertPopup = alertPopup;
            control.LifePopup = lifePopup;
            control.PromotionalPopup = StoreScene.PromotionalPopup;
            return control;
        }

        static void MainMenu()
        {
            GameObject anchor;
            GameObject menu = UiRoot("Menu", out anchor);
            Kit.Add<MainMenuController>(menu);

            GameObject panel = Kit.Node(anchor, "Panel");
            Kit.Add<BH03MenuBehaviour>(panel);
            Kit.Node(panel, "Profile/First");
            Kit.Label(panel, "Profile/Second/Label", "");
            Kit.At(Kit.Button(panel, "PlayButton", menu, "OnPlayClick"), 0, 0);
            Kit.At(Kit.Node(panel, "PlayButton/OnFacebookLogin"), 0, -60);
            Kit.At(Kit.Node(panel, "StoreButton"), 0, -120);
            Kit.At(Kit.Node(panel, "StoreButton/OnFacebookLogin"), 0, -60);
            Kit.At(Kit.Add<GeneralLoginFacebookButtonBehaviour>(Kit.Button(panel, "FacebookButton", null, null)).gameObject, 0, -240);
            Kit.At(Kit.Button(panel, "ProfileButton", menu, "OnOpenProfileManagerClick"), -400, 250);
            GameObject language = Kit.At(Kit.Button(panel, "Language", null, null), 400, 250);
            Kit.Add<UIPopupList>(language).textLabel = Kit.Label(language, "Label", "");
            Kit.Add<LanguageSelection>(language);
            Kit.At(Kit.Add<RateButtonBehaviour>(Kit.Button(panel, "RateButton", null, null)).gameObject, -400, -250);
            Kit.At(Kit.Add<LikeButtonBehaviour>(Kit.Button(panel, "LikeButton", null, null)).gameObject, -250, -250);
            Kit.At(Kit.Add<BHPopupCreditsButtonBehavior>(Kit.Button(panel, "CreditsButton", null, null)).gameObject, 250, -250);
            QuitButton quit = Kit.Add<QuitButton>(Kit.At(Kit.Button(panel, "QuitButton", null, null), 400, -250));
            quit.bdbb = Kit.Add<BackDeviceButtonBehaviour>(quit.gameObject);

            GameObject create = Kit.Node(anchor, "ProfilePopups/Create Profile");
            Kit.Add<CreateProfilePopupController>(create).Target = menu;
            TextInput(create, "Input", null);
            Kit.At(Kit.Button(create, "ConfirmButton", create, "OnConfirmationClick"), 0, -100);
            Kit.At(Kit.Button(create, "CloseButton", create, "OnCloseClick"), 300, 150);
            create.SetActive(false);

            GameObject manager = Kit.Node(anchor, "ProfilePopups/Profile Manager");
            ProfileManagerPopupController profiles = Kit.Add<ProfileManagerPopupController>(manager);
            profiles.Target = menu;
            profiles.ProfilePrefab = profileSlot;
            Kit.At(Kit.Node(manager, "Profiles"), 0, 375);
            Kit.At(Kit.Button(manager, "CloseButton", manager, "OnCloseClick"), 300, 450);
            manager.SetActive(false);

            PopupRoot(Kit.Node(menu, "Camera"));
        }

        static void SelectWorld()
        {
            GameObject anchor;
            GameObject root = UiRoot("SelectWorld", out anchor);
            DragPanedPagedIndexerBehaviour indexer = Kit.Add<DragPanedPagedIndexerBehaviour>(Kit.Node(anchor, "Indexer"));
            Kit.Add<BH03TotalStarsWorld>(Kit.Label(anchor, "TotalStars", "").gameObject);
            Kit.At(Kit.Add<SelectWorldBackButtonBehaviour>(Kit.Button(anchor, "BackButton", null, null)).gameObject, -400, 250);
            Kit.At(Kit.Add<RateWorldButtonBehaviour>(Kit.Button(anchor, "RateButton", null, null)).gameObject, 400, 250);
            Kit.At(Kit.Add<GeneralLoginFacebookButtonBehaviour>(Kit.Button(anchor, "LoginFacebookButton", null, null)).gameObject, -400, -250);
            Kit.At(Kit.Add<InviteFacebookButtonBehaviour>(Kit.Button(anchor, "InviteFacebookButton", null, null)).gameObject, 400, -250);
            Kit.At(StoreScene.AddPromotion(anchor), 0, 250);
            StoreScene.AddBanner(anchor);

            GameObject worlds = Kit.Node(anchor, "Worlds");
            Kit.Add<UIPanel>(worlds);
            SagaFriendsWorld saga = Kit.Add<SagaFriendsWorld>(worlds);
            saga.FlagPrefab = flag;
            saga.FriendPrefab = friend;
            saga.FriendBorder = friendBorder;
            saga.CandySingle = candySingle;
            saga.Indexer = indexer;
            GameObject grid = Kit.Node(worlds, "Grid");
            Kit.Add<UIGrid>(grid).cellWidth = 700;
            indexer.Grid = grid.transform;
            int count = DaldeVelConstantsManager.Singleton.GetElement<ArrayList>("levels", "worlds").Count;
            for (int w = 0; w < count; w++)
            {
                GameObject element = Kit.At(Kit.Node(grid, "World " + (w + 1)), 700 * w, 0);
                SelectWorldWorldElementBehaviour behaviour = Kit.Add<SelectWorldWorldElementBehaviour>(element);
                behaviour.Index = w;
                behaviour.world = Kit.Sprite(element, "Sprite", "Select World/World " + (w + 1));
                Kit.Label(element, "Title/Label", "");
                Kit.Add<Animation>(Kit.Node(element, "Locked"));
                Kit.Label(element, "Unlocked/Stars/Text", "");
                Kit.Add<SelectWorldPlayButtonBehaviour>(Kit.At(Kit.Button(element, "Unlocked/PlayButton", null, null), 0, -150));
                Kit.Node(element, "Me");
            }
            PopupRoot(Kit.Node(root, "Camera"));
        }

        static void SelectLevel()
        {
            GameObject anchor;
            GameObject root = UiRoot("SelectLevel", out anchor);
            Kit.Add<LastPlayedWorldSaveStateBehaviour>(root);
            DragPanedPagedIndexerBehaviour indexer = Kit.Add<DragPanedPagedIndexerBehaviour>(Kit.Node(anchor, "Indexer"));
            Kit.Add<SelectLevelTitleLabelBehaviour>(Kit.At(Kit.Label(anchor, "Title", "").gameObject, 0, 280));
            Kit.Add<SelectLevelProgressLabelBehaviour>(Kit.At(Kit.Label(anchor, "Progress", "").gameObject, 400, 280));
            Kit.At(Kit.Add<SelectLevelBackButtonBehaviour>(Kit.Button(anchor, "BackButton", null, null)).gameObject, -400, 280);

            GameObject levels = Kit.Node(anchor, "Levels");
            Kit.Button(levels, "BlockButtons", null, null).collider.enabled = false;
            GameObject panel = Kit.Node(levels, "Panel");
            Kit.Add<UIPanel>(panel);
            SagaFriendsLevel saga = Kit.Add<SagaFriendsLevel>(panel);
            saga.FlagPrefab = flag;
            saga.FriendPrefab = friend;
            saga.FriendBorder = friendBorder;
            saga.CandySingle = candySingle;
            saga.Indexer = indexer;
            GameObject grid = Kit.Node(panel, "Grid");
            Kit.Add<UIGrid>(grid).cellWidth = 768;
            indexer.Grid = grid.transform;
            BH03SelectLevelGridBehaviour levelGrid = Kit.Add<BH03SelectLevelGridBehaviour>(grid);
            levelGrid.DragPanedPagedIndexer = indexer;
            levelGrid.Indexer = indexer;
            levelGrid.ButtonPrefab = levelButton;
            levelGrid.TimeButtonPrefab = timeButton;
            levelGrid.PagePrefab = page;
            PopupRoot(Kit.Node(root, "Camera"));
        }

        // The player taps anywhere (`mouse X Y down`) to go on to the level.
        static void Cutscene()
        {
            GameObject anchor;
            Kit.Add<CutsceneController>(UiRoot("Cutscene", out anchor));
        }

        static void Credits()
        {
            GameObject anchor;
            UiRoot("Credits", out anchor);
            Kit.At(Kit.Add<SelectWorldBackButtonBehaviour>(Kit.Button(anchor, "BackButton", null, null)).gameObject, -400, 250);
        }

        // A text input; submitting it sends OnSubmit to receiver (or itself).
        static UIInput TextInput(GameObject parent, string path, GameObject receiver)
        {
            GameObject go = Kit.Button(parent, path, null, null);
            UIInput input = Kit.Add<UIInput>(go);
            input.label = Kit.Label(go, "Label", "");
            if (receiver != null) input.eventReceiver = receiver;
            return input;
        }

        static GameObject PopupPrefab<T>(string name) where T : Component
        {
            GameObject go = Kit.Node(null, name);
            Kit.Add<UIAnchor>(go);
            Kit.Add<T>(go);
            Kit.Label(go, "Title", "");
            Kit.Sprite(go, "Background/Base", "Popup/Base");
            Kit.Sprite(go, "Background/Graves", "Popup/Graves");
            Kit.Label(go, "Text/Label", "");
            Kit.Sprite(go, "Text/Base", "Popup/TextBase");
            for (int i = 1; i <= 2; i++)
            {
                GameObject button = Kit.At(Kit.Button(go, "Button" + i, null, null), i == 1 ? -150 : 150, 0);
                Kit.Add<PopupClickDelegateBehaviour>(button);
                Kit.Label(button, "Label", "");
                Kit.Sprite(button, "Background", "Popup/Button").transform.localScale = new Vector3(200, 80, 1);
            }
            Kit.Add<UIGrid>(Kit.Node(go, "Images")).cellWidth = 150;
            return go;
        }

        // A level button (ButtonPrefab, TimeButtonPrefab): locked and unlocked faces, label, stars and the player's place.
        static SelectLevelButtonControllerBehaviour LevelButton(string name)
        {
            GameObject button = Kit.Node(null, name);
            SelectLevelButtonControllerBehaviour controller = Kit.Add<SelectLevelButtonControllerBehaviour>(button);
            Kit.Sprite(button, "Locked", "Select Level/Level/Locked");
            GameObject unlocked = Kit.Button(button, "Unlocked", null, null);
            Kit.Add<SelectLevelButtonBehaviour>(unlocked);
            Kit.Add<DragPanelPager>(unlocked);
            Kit.Label(unlocked, "Label", "");
            for (int i = 0; i < 3; i++)
            {
                GameObject star = Kit.At(Kit.Node(unlocked, "Stars/Star" + (i + 1)), 30 * i - 30, -40);
                Kit.Sprite(star, "Empty", "Select Level/Star/Empty");
                Kit.Sprite(star, "Filled", "Select Level/Star/Filled");
            }
            Kit.Sprite(unlocked, "Background", "Select Level/Level/Unlocking/5");
            Kit.Node(button, "Me");
            return controller;
        }

        static void BuildPrefabs()
        {
            popup = PopupPrefab<UIPopup>("Popup");
            Kit.Add<PopupCloseButtonBehaviour>(Kit.Button(popup, "CloseButton", null, null));
            GameObject image = Kit.Node(null, "Image");
            Kit.Sprite(image, "Sprite", "");
            Kit.Label(image, "Label", "");
            UIPopup ui = popup.GetComponent<UIPopup>();
            ui.ImagePrefab = Kit.Prefab(image);
            ui.MinTextBaseHeight = 100;
            Kit.Prefab(popup);

            alertPopup = PopupPrefab<UIAlertPopup>("AlertPopup");
            UIAlertPopup alert = alertPopup.GetComponent<UIAlertPopup>();
            alert.MinTextBaseHeight = 100;
            alert.Width = 632;
            Kit.Prefab(alertPopup);

            lifePopup = Kit.Node(null, "LifePopup");
            Kit.Label(lifePopup, "Title", "No lives left");
            Kit.Add<PopupCloseButtonBehaviour>(Kit.Button(lifePopup, "CloseButton", null, null));
            Kit.Prefab(lifePopup);

            profileSlot = Kit.Button(null, "Profile", null, null);
            Kit.Add<ProfileInstanceController>(profileSlot);
            Kit.Label(profileSlot, "Icon/Label", "");
            Kit.Sprite(profileSlot, "Icon/Sprite", "");
            TextInput(profileSlot, "Input", profileSlot);
            Kit.Sprite(profileSlot, "Input/Background", "Profile/Input");
            Kit.At(Kit.Button(profileSlot, "Trash", profileSlot, "OnTrashClick"), 250, 0);
            Kit.Prefab(profileSlot);

            levelButton = LevelButton("Level");
            Kit.Prefab(levelButton.gameObject);
            timeButton = LevelButton("TimeLevel");
            Kit.Sprite(timeButton.gameObject, "Unlocked/Time", "Select Level/Level/Time");
            Kit.Prefab(timeButton.gameObject);

            page = Kit.Add<UIGrid>(Kit.Node(null, "Page"));
            page.maxPerLine = 5;
            page.cellWidth = 140;
            page.cellHeight = 140;
            Kit.Prefab(page.gameObject);

            candySingle = new Texture2D(64, 64, TextureFormat.ARGB32, false);
            friendBorder = new Texture2D(64, 64, TextureFormat.ARGB32, false);
            friend = Kit.Node(null, "Friend");
            UITexture texture = Kit.Add<UITexture>(friend);
            texture.material = new Material(Shader.Find("Unlit/Transparent Colored"));
            texture.mainTexture = new Texture2D(64, 64, TextureFormat.ARGB32, false);
            Kit.Prefab(friend);
            flag = Kit.Node(null, "Flag");
            Kit.Add<UISprite>(flag).spriteName = "Select World/Flag";
            Kit.Prefab(flag);
        }
    }
}
