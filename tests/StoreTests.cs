using System;
using System.IO;
using CandyMazeHost;
using DaldeVel.Manager;
using DaldeVel.Manager.Data;
using UnityEngine;
using Xunit;

// The store as the game joins it: opened from a FastBuy widget (its "yes" when coins are short), the store scene and
// its prefabs of the host, the game-server and billing stand-ins; in one process, frame by frame.
public class StoreTests : IDisposable
{
	const string Store = "Store/Camera/Anchor/Store/";
	const string Grid = Store + "General/Panel/Grid/";
	const string Sale = "SelectWorld/Camera/Popups/PromotionalPopup(Clone)/";
	static DaldeVelLoadSaveManager Save { get { return DaldeVelLoadSaveManager.Singleton; } }
	readonly StringWriter log = new StringWriter();

	public StoreTests()
	{
		Engine.Reset();
		PlayerPrefs.FilePath = null;
		Engine.Log = log;
		MenuScenes.Register();
		StoreScene.Register();
		GameServer.Install(Path.Combine(AppContext.BaseDirectory, "Resources", "Constants", "store.json"));
		BHIAP.Singleton.InitializeItems();
		// A scene with a FastBuy widget under its UI camera, its popup root and the API object of BHAAPI.
		Engine.RegisterScene("Shop", () => {
			GameObject camera = Kit.Node(null, "Shop/Camera");
			Kit.Add<Camera>(camera);
			Kit.Add<UICamera>(camera);
			MenuScenes.PopupRoot(camera);
			StoreScene.AddFastBuy(camera);
			Kit.Add<BHAPIBehaviour>(Kit.Node(null, "BHAPI"));
		});
		Save.ProfileCreateUser("Ann");
		Save.ProfileSetCurrentUserName("Ann");
		Application.LoadLevel("Shop");
		Engine.Frames(2);
	}

	public void Dispose()
	{
		Engine.Log = Console.Out;
	}

	static void Click(string path)
	{
		GameObject go = Engine.Find(path);
		Assert.True(go.activeInHierarchy && go.collider.enabled, path);
		go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		Engine.Frames(60);
	}

	// FastBuy with no coins, "yes": the store opens at the coins section; then the player has `gold` coins.
	static void OpenStore(int gold, bool tutorialDone = true)
	{
		if (tutorialDone) Save.SetElement<int>("tutorial.store", 1, true);
		Save.SetGold(0);
		Click("Shop/Camera/FastBuy/Item");
		Save.SetGold(gold);
		Click("Shop/Camera/Popups/AlertPopup(Clone)/Button2");
	}

	// On the world map: the sale button, its Buy with too few coins, "yes" on the alert.
	static void OpenStoreFromSale()
	{
		Save.SetElement<int>("tutorial.store", 1, true);
		Save.SetGold(0);
		Click("SelectWorld/Camera/Anchor/Promotion/Button");
		Click(Sale + "BuyButton");
		Click("SelectWorld/Camera/Popups/AlertPopup(Clone)/Button2");
	}

	static void Buy(int section, int item)
	{
		if (Engine.Find(Store + "Sections/Component " + section).GetComponent<StoreTabDragButtonBehaviour>().StoreControl.CurrentIndex != section)
			Click(Store + "Sections/Component " + section);
		string path = Grid + (item + 1) + " Item " + item;
		Click(path);
		Click(path + "/BuyButton");
	}

	static string AlertTitle()
	{
		UIAlertPopup alert = Engine.Find("Store/Camera/Popups").GetComponentInChildren<UIAlertPopup>();
		return alert == null ? null : alert.transform.Find("Title").GetComponent<UILabel>().text;
	}

	[Fact]
	public void StoreOpensAtTheAskedSectionTabsSwitchItemsAndBackGivesControlBack()
	{
		OpenStore(0);
		Assert.False(Engine.Find("Shop/Camera").GetComponent<UICamera>().enabled);
		Assert.Equal("COINS_1", Engine.Find(Grid + "1 Item 0").GetComponent<StoreItemBehaviour>().StoreItem.IndexID);
		Click(Store + "Sections/Component 0");
		Assert.Equal("CONSUMABLE_POTION_3", Engine.Find(Grid + "3 Item 2").GetComponent<StoreItemBehaviour>().StoreItem.IndexID);
		Assert.Null(Engine.Find(Grid + "4 Item 3"));
		Click("Store/Camera/Anchor/Back");
		Assert.Null(Engine.Find("Store"));
		Assert.True(Engine.Find("Shop/Camera").GetComponent<UICamera>().enabled);
	}

	[Fact]
	public void EachTypeIsPaidWithCoinsAndGrantedUnderTheKeysTheGameReads()
	{
		OpenStore(1000);
		Buy(0, 1);
		Buy(1, 0);
		Buy(1, 3);
		Buy(2, 0);
		Assert.Equal(1000 - 200 - 100 - 250 - 150, Save.GetGold());
		Assert.Equal(200 + 100 + 250 + 150, Save.GetElement<double>("app.currencySpent"));
		Assert.Equal(4, C2FLoadSaveManager.GetConsumablePotionAmount());
		Assert.Equal(5, C2FLoadSaveManager.GetConsumableBombAmount());
		Assert.True(C2FLoadSaveManager.HasBombBag1());
		Assert.Equal(1, Save.GetElement<int>("powerup.upgradable.timemachine", true));
		Assert.Contains("GameServer: user", log.ToString());
		Assert.Contains("Analytics event: Buy itemId=CONSUMABLE_POTION_2 price=200 currency=gold", log.ToString());
		Assert.Null(AlertTitle());
	}

	[Fact]
	public void ShortOfCoinsNothingIsTakenAndTheAlertOffersTheCoinsSection()
	{
		OpenStore(500);
		Buy(2, 1);
		Assert.Equal(500, Save.GetGold());
		Assert.False(C2FLoadSaveManager.HasTimeMachine());
		Assert.Equal("Not enough coins", AlertTitle());
		Click("Store/Camera/Popups/AlertPopup(Clone)/Button2");
		Assert.Equal(3, Engine.Find(Store).GetComponent<StoreControlBehaviour>().CurrentIndex);
	}

	[Fact]
	public void AnUpgradeAtItsLastLevelCantBeBoughtAgain()
	{
		OpenStore(1000);
		Save.SetElement<int>("powerup.upgradable.timemachine", 3, true);
		Buy(2, 0);
		Assert.Equal(1000, Save.GetGold());
		Assert.Equal(3, Save.GetElement<int>("powerup.upgradable.timemachine", true));
	}

	[Fact]
	public void FastBuyBuysItsItemWhenCoinsAreEnough()
	{
		Save.SetGold(1000);
		Engine.Frames(3);
		Assert.Equal("1000", Engine.Find("Shop/Camera/FastBuy/Status/Label").GetComponent<UILabel>().text);
		DaldeVelStoreItem item = FastBuyControllerBehaviour.lastItem;
		Click("Shop/Camera/FastBuy/Item");
		Assert.Equal(1000 - (int)item.Price, Save.GetGold());
	}

	[Fact]
	public void AnUnpaidCoinPackGrantsNothingAPaidOneItsCoins()
	{
		OpenStore(0);
		Buy(3, 0);
		Assert.Equal(0, Save.GetGold());
		Assert.Contains("purchase not paid", log.ToString());
		Billing.Pays = true;
		try { Click(Grid + "1 Item 0/BuyButton"); }
		finally { Billing.Pays = false; }
		Assert.Equal(1000, Save.GetGold());
	}

	[Fact]
	public void FreeCoinsNeedAVideoAndTheWatchedVideoPays25()
	{
		OpenStore(0);
		Click("Store/Camera/Anchor/FreeCoins");
		Assert.Equal("No video", AlertTitle());
		Click("Store/Camera/Popups/AlertPopup(Clone)/Button1");
		AdColony.VideoAvailable = true;
		try
		{
			Click("Store/Camera/Anchor/FreeCoins");
			Click("Store/Camera/Popups/AlertPopup(Clone)/Button2");
		}
		finally { AdColony.VideoAvailable = false; }
		Assert.Equal(25, Save.GetGold());
	}

	[Fact]
	public void TheMapShowsTheBannerUnlessAdsAreRemovedAndTheStoreHidesItWhileOpen()
	{
		Application.LoadLevel("SelectWorld");
		Engine.Frames(2);
		Assert.True(Engine.Find("SelectWorld/Camera/Anchor/Banner").GetComponent<UIWidget>().enabled);
		Assert.True(BHAds.Singleton.BannerData.Actived);
		OpenStoreFromSale();
		Assert.False(BHAds.Singleton.BannerData.Actived);
		Click("Store/Camera/Anchor/Back");
		Assert.True(BHAds.Singleton.BannerData.Actived);
		Save.SetElement<bool>("settings.ads", false, true);
		Application.LoadLevel("SelectWorld");
		Engine.Frames(2);
		Assert.Null(Engine.Find("SelectWorld/Camera/Anchor/Banner"));
		Assert.False(BHAds.Singleton.BannerData.Actived);
	}

	[Fact]
	public void TheTutorialLeadsToTheUpgradeRewardsOnceAndRunsOnce()
	{
		OpenStore(0, false);
		Assert.False(Engine.Find(Store + "Sections/Component 0").collider.enabled);
		Click(Store + "Sections/Component 2");
		Click(Grid + "1 Item 0");
		Click(Grid + "1 Item 0/BuyButton");
		Assert.Equal(500 - 150, Save.GetGold());
		Assert.Null(Engine.Find("Store/Camera/Anchor/Tutorial"));
		Assert.True(Engine.Find(Store + "Sections/Component 0").collider.enabled);
		Click("Store/Camera/Anchor/Back");
		OpenStore(350, false);
		Assert.Null(Engine.Find("Store/Camera/Anchor/Tutorial"));
		Assert.Equal(350, Save.GetGold());
	}

	[Fact]
	public void TheRunningSaleSellsAtItsPriceAndShortOfCoinsOpensTheCoinsTabOverTheMap()
	{
		DaldeVelStoreItem promotion = DaldeVelStoreManager.Singleton.PromotionItem;
		Assert.Equal("CONSUMABLE_POTION_2", promotion.IndexID);
		Assert.Equal("300", promotion.DisplayNormalPrice);
		Application.LoadLevel("SelectWorld");
		Engine.Frames(2);
		Click("SelectWorld/Camera/Anchor/Promotion/Button");
		Assert.Equal("200", Engine.Find(Sale + "Price/NewPrice/Label").GetComponent<UILabel>().text);
		Save.SetGold(250);
		Click(Sale + "BuyButton");
		Assert.Equal(50, Save.GetGold());
		Assert.Equal(4, C2FLoadSaveManager.GetConsumablePotionAmount());
		OpenStoreFromSale();
		Assert.Equal(3, Engine.Find(Store).GetComponent<StoreControlBehaviour>().CurrentIndex);
		Assert.False(Engine.Find("SelectWorld/Camera").GetComponent<UICamera>().enabled);
		Click("Store/Camera/Anchor/Back");
		Assert.Null(Engine.Find("Store"));
		Assert.True(Engine.Find("SelectWorld/Camera").GetComponent<UICamera>().enabled);
		Assert.DoesNotContain("Error", log.ToString());
	}

	[Fact]
	public void GetItemHasTheServersOfferAndFailsWithTheLocalItemOffline()
	{
		DaldeVelStoreItem online = null, offline = null;
		DaldeVelStoreManager.Singleton.GetItem("COINS_2", item => online = item, (item, error) => offline = item);
		Engine.Frames(3);
		Assert.Equal("$1.99", online.DisplayPrice);
		Assert.Contains("GetStoreDataCoroutine Success", log.ToString());
		WWW.ClearHandlers();
		DaldeVelStoreManager.Singleton.GetItem("COINS_2", item => online = null, (item, error) => offline = item);
		Engine.Frames(3);
		Assert.NotNull(online);
		Assert.Equal("COINS_2", offline.IndexID);
	}
}
