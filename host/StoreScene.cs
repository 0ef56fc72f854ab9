// The Store scene (loaded additively over the scene that opens it) and the store's prefabs: section tab, store item,
// FastBuy widget, promotional popup/button and banner holder, blank art.
using UnityEngine;

namespace CandyMazeHost
{
    public static class StoreScene
    {
        static GameObject tab, item;

        // For the scenes that show them (AddFastBuy, AddPromotion; a popup root's PromotionalPopup).
        public static GameObject FastBuyPrefab, PromotionalPopup;

        public static void Register()
        {
            Engine.Build(BuildPrefabs);
            Engine.RegisterScene("Store", BuildStore);
        }

        // A FastBuy widget under parent: the player's coins, a random store item and its buy button.
        public static GameObject AddFastBuy(GameObject parent)
        {
            GameObject go = (GameObject)Object.Instantiate(FastBuyPrefab);
            go.name = "FastBuy";
            go.transform.parent = parent.transform;
            go.transform.localPosition = new Vector3(0, -200, 0);
            go.transform.localScale = Vector3.one;
            return go;
        }

        // The sale button (PromotionalControlBehaviour) under parent: shown with the time left while an item is on sale.
        public static GameObject AddPromotion(GameObject parent)
        {
            GameObject go = Kit.Node(parent, "Promotion");
            Kit.Add<PromotionalControlBehaviour>(go);
            Kit.Label(Kit.Button(go, "Button", go, "OnPromotionalButtonClick"), "Label", "");
            return go;
        }

        // The banner holder (BannerAdsControlBehaviour) under parent: a blank placeholder kept while no banner is made.
        public static void AddBanner(GameObject parent)
        {
            Kit.Add<BannerAdsControlBehaviour>(Kit.At(Kit.Sprite(parent, "Banner", "").gameObject, 0, -300));
        }

        static void BuildPrefabs()
        {
            tab = Kit.Button(null, "Tab", null, null);
            Kit.Add<StoreTabDragButtonBehaviour>(tab);
            Kit.Add<UIButtonColor>(tab);
            Kit.Sprite(tab, "Image", "");
            Kit.Label(tab, "Label", "");
            Kit.Sprite(tab, "Background", "Store/Sections/button_normal");
            Kit.Sprite(tab, "Arrow", "Store/Sections/arrow");
            Kit.Prefab(tab);

            // Item: clicking it selects it; its buy button (shown while selected) sends OnBuyClick to it.
            item = Kit.Button(null, "Item", null, null);
            Kit.Add<StoreItemBehaviour>(item);
            item.GetComponent<BoxCollider>().size = new Vector3(600, 120, 1);
            GameObject buy = Kit.At(Kit.Button(item, "BuyButton", null, null), 200, 0);
            Kit.Add<BuyButtonBehaviour>(buy);
            Kit.Add<StoreItemActionBehaviour>(buy);
            Kit.Label(buy, "Button/Label", "");
            Kit.Add<UISlicedSprite>(Kit.Node(buy, "Button/Background")).spriteName = "Store/Item Panel/Elements/buy";
            Kit.Sprite(buy, "Icon", "");
            Kit.Prefab(item);

            FastBuyPrefab = Kit.Node(null, "FastBuy");
            Kit.Add<FastBuyControllerBehaviour>(FastBuyPrefab);
            Kit.Sprite(FastBuyPrefab, "Status/Coin", "General/coin");
            Kit.Label(FastBuyPrefab, "Status/Label", "");
            GameObject fastItem = Kit.Button(FastBuyPrefab, "Item", null, null);
            Kit.Add<StoreItemButtonBehaviour>(fastItem);
            Kit.Sprite(fastItem, "Icon", "");
            Kit.Label(fastItem, "Button/Label", "");
            Kit.Prefab(FastBuyPrefab);

            PromotionalPopup = Kit.Node(null, "PromotionalPopup");
            Kit.Add<PromotionalPopupBehaviour>(PromotionalPopup);
            Kit.Sprite(PromotionalPopup, "Item/Icon", "");
            Kit.Node(PromotionalPopup, "Item/Loading");
            Kit.Label(PromotionalPopup, "Item/Offline", "offline");
            Kit.Label(PromotionalPopup, "Item/Discount/Label", "");
            Kit.Label(PromotionalPopup, "Status", "");
            Kit.Label(PromotionalPopup, "Price/OldPrice/Label", "");
            Kit.Sprite(PromotionalPopup, "Price/OldPrice/Coin", "");
            Kit.Sprite(PromotionalPopup, "Price/OldPrice/Stick", "Store/stick");
            Kit.Label(PromotionalPopup, "Price/NewPrice/Label", "");
            Kit.Sprite(PromotionalPopup, "Price/NewPrice/Coin", "");
            Kit.Label(PromotionalPopup, "TimeRemain/Time", "");
            Kit.Label(Kit.Button(PromotionalPopup, "BuyButton", PromotionalPopup, "OnBuyButtonClick"), "Label", "");
            Kit.Button(PromotionalPopup, "CloseButton", PromotionalPopup, "OnCloseButtonClick");
            Kit.Prefab(PromotionalPopup);
        }

        static void BuildStore()
        {
            GameObject root = Kit.Node(null, "Store");
            GameObject camera = Kit.Node(root, "Camera");
            Kit.Add<Camera>(camera);
            Kit.Add<UICamera>(camera);
            GameObject anchor = Kit.Node(camera, "Anchor");

            // The store first: its Awake sets the tutorial's flag and registers the tabs before the tutorial wakes.
            GameObject storeObject = Kit.Node(anchor, "Store");
            StoreControlBehaviour store = Kit.Add<StoreControlBehaviour>(storeObject);
            GameObject sections = Kit.At(Kit.Node(storeObject, "Sections"), 0, 250);
            Kit.Add<UIGrid>(sections);
            Kit.Add<AlignStoreButtonsBehaviour>(sections).Width = 800;
            GameObject general = Kit.Node(storeObject, "General");
            GameObject panel = Kit.Node(general, "Panel");
            Kit.Add<UIPanel>(panel).clipRange = new Vector4(0, 0, 700, 400);
            UIDraggablePanel draggable = Kit.Add<UIDraggablePanel>(panel);
            Kit.Add<BH02UIStoreGrid>(Kit.Node(panel, "Grid"));
            store.PrefabButton = tab;
            store.SectionButtons = sections.transform;
            store.GeneralPanel = general;
            store.ItemPrefab = item;
            store.IAPIndex = 3;

            GameObject freeCoins = Kit.At(Kit.Button(anchor, "FreeCoins", null, null), 350, -280);
            Kit.Add<StoreFreeCoinsButtonBehaviour>(freeCoins);
            Kit.Label(freeCoins, "Label", "Free coins");
            GameObject back = Kit.At(Kit.Button(anchor, "Back", null, null), -400, 280);
            SceneBackControlBehaviour backControl = Kit.Add<SceneBackControlBehaviour>(back);
            Kit.Label(back, "Label", "Back");
            Kit.Add<StoreBannerAdsControlBehaviour>(Kit.Node(anchor, "Banner"));

            // Store tutorial: section 2 (power-ups), then the time machine upgrade, then its buy button; once.
            GameObject tutorialObject = Kit.Node(anchor, "Tutorial");
            TutorialStoreBehaviour tutorial = Kit.Add<TutorialStoreBehaviour>(tutorialObject);
            tutorial.TutorialSectionIndex = 2;
            tutorial.ItemId = "timemachine";
            tutorial.SaveId = "tutorial.store";
            tutorial.BuyButton = freeCoins;
            tutorial.StoreControl = store;
            tutorial.DraggablePanel = draggable;
            tutorial.UpgradableDraggablePanel = draggable;
            tutorial.OtherButtons = new[] { back };
            tutorial.SceneBackControl = backControl;
            Kit.Sprite(tutorialObject, "Mask Area/Hole", "Tutorial/mask");
            Kit.Sprite(tutorialObject, "Mask Area/Shade", "Tutorial/shade");
            Kit.Sprite(tutorialObject, "Cursor/Sprite", "Tutorial/hand");

            PopupControlBehaviour popups = MenuScenes.PopupRoot(camera);
            popups.Store = true;
            popups.PromotionalPopup = PromotionalPopup;
        }
    }
}
