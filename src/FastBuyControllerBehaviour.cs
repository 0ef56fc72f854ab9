/*
 * Runs a quick-purchase widget that shows one random store item whose currency is not iap. Awake
 * caches the labels and sprite and picks the first item. Update then refreshes the gold count and
 * the item every third frame, and replaces the item once it is an owned consumable. The buy button
 * either runs a store transaction or, when the item is not affordable, opens a popup whose yes
 * choice loads the Store scene on top of this one.
 */
using UnityEngine;
using System.Collections;
using DaldeVel;
using DaldeVel.Manager;
using DaldeVel.Manager.Data;
using System.Linq;
using System.Collections.Generic;

public class FastBuyControllerBehaviour : MonoBehaviour 
{
	#region Member Variables
	
	public UICamera CameraUI;
	
	/// <summary>
	/// Holds the last item chosen by any instance. GetRandomItem drops it from the candidates when
	/// more than one remains.
	/// </summary>
	public static DaldeVelStoreItem lastItem;
	
	/// <summary>
	/// Store section handed to the Store scene through the StoreLoadSection temp element.
	/// </summary>
	public int LoadSection = 3;
	
	private string id;
	private DaldeVelStoreItem item;
	private UILabel itemPriceLabel;
	private UISprite itemSprite;
	private UILabel currentCoinsLabel;
	public int weightAmplitude;
	
	public float weigthDispersion;
	
	#endregion
	
	#region Unity Method
	
	void Awake()
	{		
		currentCoinsLabel = this.transform.Find("Status/Label").GetComponent<UILabel>();
		itemSprite = this.transform.Find("Item/Icon").GetComponent<UISprite>();
		itemPriceLabel = this.transform.Find("Item/Button/Label").GetComponent<UILabel>();
		
		SetNextItem();
	}
	
	void Update()
	{
		// Runs only when the frame count is a multiple of 3, so the label and item can lag by up
		// to two frames.
		if (Time.frameCount % 3 == 0)
		{
			currentCoinsLabel.text = DaldeVelLoadSaveManager.Singleton.GetGold().ToString();
		
			// && binds tighter than ||, so a new item is picked when there is none, or when the
			// shown item is already owned and consumable.
			if (item == null || item.HasItem && item.Type == "consumable")
			{
				SetNextItem();
			}
			else
			{
				// Re-reads the item by IndexID so its price, image and ownership match the store's
				// current local data.
				item = DaldeVelStoreManager.Singleton.GetItemLocalData(item.IndexID);
				
				itemSprite.spriteName = item.ImagePath;
				itemSprite.MakePixelPerfect();
				
				// Scales the pixel-perfect sprite to a height of 80: a native height of 40 gives a
				// factor of 2, so each refresh ends at 80.
				itemSprite.transform.localScale *= 80 / (itemSprite.transform.localScale.y);
				
				itemPriceLabel.text = item.DisplayPrice;
			}
		}
	}
	
	#endregion

	#region Public Methods
	
	public void BuyButtonClickEvent()
	{
		// Owned items can't be bought again, and a null item means nothing was available.
		if (item != null && !item.HasItem)
		{
			if (DaldeVelStoreManager.Singleton.IsAvaible(item))
			{
				// On success the purchase is logged, committed with FinishTransaction and replaced
				// by a fresh pick. On failure only a BuyFail event with the message is logged.
				DaldeVelStoreManager.Singleton.StartTransaction(item, () => {
					
					// Analytics
					CandyAnalytics.Singleton.BuyEvent(item);
					
				    DaldeVelStoreManager.Singleton.FinishTransaction(item);
					SetNextItem();
					
				}, (message) => {
					
					Dictionary<string, string> param = new Dictionary<string, string>();
					param.Add("errorLog", message);
					
					CandyAnalytics.Singleton.LogEvent("BuyFail", false, param);
				});
			}
			else 
			{
				// When the item is not affordable, shows at most one popup, chosen by currency;
				// any currency other than gold or bucks shows nothing.
				if (!DaldeVelPopupManager.Singleton.HasPopupActived)
				{
					switch (item.Currency)
					{
					case "gold":
						DaldeVelPopupManager.Singleton.ShowAlertPopup("popup.store.nocoins.title".Localize(), 
																	"popup.store.nocoins.android.message".Localize(), 
																	"popup.store.nocoins.no".Localize(), 
						(go)=>{
							// GoToStore Analytics
							Dictionary<string, string> param = new Dictionary<string, string>();
							param.Add("errorLog", "nocoins");
							param.Add("goToIAPsection", "false");
							CandyAnalytics.Singleton.LogEvent("BuyFail", false, param);
							
							Destroy(go.transform.parent.gameObject);
						}, 
																	"popup.store.nocoins.yes".Localize(), 
						(go)=>{
							// GoToStore Analytics
							Dictionary<string, string> param = new Dictionary<string, string>();
							param.Add("errorLog", "nocoins");
							param.Add("goToIAPsection", "true");
							CandyAnalytics.Singleton.LogEvent("BuyFail", false, param);
							
							DaldeVelLoadSaveManager.Singleton.SetTempElement<string>("LastScene", Application.loadedLevelName);
							
							// The UI camera is looked up in the parents if it is unset, then
							// disabled so it stops dispatching input. Before Store is loaded
							// additively, the scene name, the section and the camera are stored as
							// temp elements.
							if (CameraUI == null)
							{
								CameraUI = NGUITools.FindInParents<UICamera>(this.gameObject);
							}
							CameraUI.enabled = false;
							DaldeVelLoadSaveManager.Singleton.SetTempElement<int>("StoreLoadSection", LoadSection);
							
							DaldeVelLoadSaveManager.Singleton.SetTempElement<UICamera>("LastSceneCamera", CameraUI);
							
							Application.LoadLevelAdditive("Store");
						}, null);
						break;
						
					case "bucks":
						DaldeVelPopupManager.Singleton.ShowAlertPopup("popup.store.nobucks.title".Localize(), 
						                                           "popup.store.nobucks.android.message".Localize(), 
						                                           "popup.store.nobucks.no".Localize(), 
						(go)=>{
							// GoToStore Analytics
							Dictionary<string, string> param = new Dictionary<string, string>();
							param.Add("errorLog", "nobucks");
							param.Add("goToIAPsection", "false");
							CandyAnalytics.Singleton.LogEvent("BuyFail", false, param);
						}, "popup.store.nobucks.yes".Localize(), 
						(go)=>{
							// GoToStore Analytics
							Dictionary<string, string> param = new Dictionary<string, string>();
							param.Add("errorLog", "nobucks");
							param.Add("goToIAPsection", "true");
							CandyAnalytics.Singleton.LogEvent("BuyFail", false, param);
							
							DaldeVelLoadSaveManager.Singleton.SetTempElement<string>("LastScene", Application.loadedLevelName);
							
							// Same hand-off as the gold branch: record the scene, disable the
							// camera, store the section and camera, then load Store additively.
							if (CameraUI == null)
							{
								CameraUI = NGUITools.FindInParents<UICamera>(this.gameObject);
							}
							CameraUI.enabled = false;
							DaldeVelLoadSaveManager.Singleton.SetTempElement<int>("StoreLoadSection", LoadSection);
							
							DaldeVelLoadSaveManager.Singleton.SetTempElement<UICamera>("LastSceneCamera", CameraUI);
							
							Application.LoadLevelAdditive("Store");
						}, null);
						break;
					}
				}
			}
		}
	}
	
	#endregion
	
	#region Private Methods
	
	public void SetNextItem()
	{
		item = GetRandomItem();
		lastItem = item;
		
		if (item != null)
		{
			itemSprite.spriteName = item.ImagePath;
			itemSprite.MakePixelPerfect();
			
			itemSprite.transform.localScale *= 80 / (itemSprite.transform.localScale.y);
			
			itemPriceLabel.text = item.DisplayPrice;
		}
		else
		{
			// With no candidate item, the whole widget and its children are deactivated.
			gameObject.SetActiveRecursively(false);
		}
	}
	
	private DaldeVelStoreItem GetRandomItem()
	{
		List<DaldeVelStoreItem> items = new List<DaldeVelStoreItem>();
		
		foreach (Hashtable group in DaldeVelConstantsManager.Singleton.GetElement<ArrayList>("store", "groups"))
		{
			foreach (string itemId in group.GetElement<ArrayList>("items"))
			{
				items.Add(DaldeVelStoreManager.Singleton.GetItemLocalData(itemId));
			}
		}
		
		// Keeps items not priced in iap that are either unowned or consumable.
		var filteredItems = items.Where( item => item.Currency != "iap" && (!item.HasItem || item.Type == "consumable") );
		
		List<DaldeVelStoreItem> itemList = new List<DaldeVelStoreItem>(filteredItems);
		
		DaldeVelStoreItem resultItem = null;
		
		// With candidates A, B and C and lastItem B, the pick is between A and C. With only A
		// left, A can repeat. Items are matched by Name.
		if (itemList.Count > 1 && lastItem != null)
		{
			DaldeVelStoreItem removeItem = itemList.Find(itemFind => itemFind.Name == lastItem.Name);
			itemList.Remove(removeItem);
		}
		
		if (itemList.Count > 0)
		{
			// Random.Range with ints excludes the upper bound, so the index runs from 0 to Count -
			// 1.
			resultItem = itemList[UnityEngine.Random.Range(0, itemList.Count)];
		}
		
		return resultItem;
	}
	
	
	#endregion
}
