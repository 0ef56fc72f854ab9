/*
 * A Unity popup that shows one store item on sale, with its old and new price, discount and a
 * countdown to the sale's end. SetData stores the item and calls UpdateData, which switches to the
 * loading view and asks the store manager for fresh item data. The success callback switches to
 * the online view and the failure callback to the offline view, and each of them replaces the held
 * item. Update counts down each frame and destroys the popup once the sale has ended. Awake must
 * have run before SetData, because every view writes to the child widgets it caches.
 */
using UnityEngine;
using DaldeVel.Manager.Data;
using DaldeVel.Manager;

public class PromotionalPopupBehaviour : MonoBehaviour {

	private DaldeVelStoreItem currentItem;	
	
	private UISprite iconSprite;
	
	private UILabel oldPriceLabel;
	private UISprite oldCurrencySprite;
	
	private UILabel priceLabel;
	private UISprite currencySprite;
	private UISprite stick;
	
	private UILabel timeRemainLabel;
	
	private UILabel discountLabel;
	
	private GameObject status;
	private GameObject loading;
	private GameObject offline;
	
	private GameObject buyButton;

	private GameObject dropPrice;
	
	/// <summary>
	/// Maps the item's currency to a sprite name. "iap", any other currency and a missing item all
	/// give an empty name, so the coin sprites show no image for them.
	/// </summary>
	public string CoinSprite {
		get {
			if (currentItem != null) {
				switch (currentItem.Currency) {
				case "gold":
					return "General/coin";
				
				case "bucks":
					return "Store/money";
				
				case "iap":
					return string.Empty;
				}
			}
			return string.Empty;
		}
	}
	
	/// <summary>
	/// Children are found by fixed paths. If a path is missing, Find returns null and the chained
	/// call throws a NullReferenceException.
	/// </summary>
	void Awake() {
		iconSprite = transform.Find("Item/Icon").GetComponent<UISprite>();
		
		stick = transform.Find("Price/OldPrice/Stick").GetComponent<UISprite>();		
		
		status = transform.Find("Status").gameObject;
		buyButton = transform.Find("BuyButton").gameObject;
		
		oldPriceLabel = transform.Find("Price/OldPrice/Label").GetComponent<UILabel>();
		oldCurrencySprite = transform.Find("Price/OldPrice/Coin").GetComponent<UISprite>();
		
		priceLabel = transform.Find("Price/NewPrice/Label").GetComponent<UILabel>();
		currencySprite = transform.Find("Price/NewPrice/Coin").GetComponent<UISprite>();
		
		timeRemainLabel = transform.Find("TimeRemain/Time").GetComponent<UILabel>();
		
		discountLabel = transform.Find("Item/Discount/Label").GetComponent<UILabel>();
		
		loading = transform.Find("Item/Loading").gameObject;
		offline = transform.Find("Item/Offline").gameObject;
		
		dropPrice = transform.Find("Item/Discount").gameObject;
    }
	
	void Update() {		
		if (currentItem != null) {

			#region show remaining time
			// Once the sale end has passed, the popup destroys itself and returns before writing
			// the label.
			if (System.DateTime.UtcNow > currentItem.Sale.EndTime) {
				Object.Destroy(gameObject);
				return;
			} else {
				var timeSpan = currentItem.Sale.EndTime - System.DateTime.UtcNow;
				// Days are dropped because TimeSpan.Hours runs from 0 to 23. For example, 1 day, 2
				// h, 3 min and 4 s left shows "02:03:04".
				timeRemainLabel.text = string.Format("{0:00}:{1:00}:{2:00}", timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
			}
			#endregion
		}
	}
	
	#region public functions
	public void SetData(DaldeVelStoreItem item) {		
		currentItem = item;
		
		UpdateData();
	}
	
	public void UpdateData() {
		ShowLoading();
		
		// Both callbacks replace currentItem with the item the manager passes back, so after a
		// failure the popup still holds that returned item.
		DaldeVelStoreManager.Singleton.GetItem(currentItem.IndexID,
			(item) => {
				currentItem = item;
				
				ShowOnline();
			},
			(item, fail) => {
				currentItem = item;
				
				ShowOffline();
			});
	}
	
	#endregion
	
	#region on click
	void OnCloseButtonClick() {
		Object.Destroy(gameObject);
	}
		
	void OnBuyButtonClick() {
		// An owned item is never bought again. Only an equippable item toggles its equipped state,
		// and any other owned type does nothing.
		if (currentItem.HasItem) {
			if (currentItem.Type.Equals("equippable")) {
				if (currentItem.IsEquipped) {
					DaldeVelStoreManager.Singleton.UnequipItem(currentItem);
				} else {
					DaldeVelStoreManager.Singleton.EquipItem(currentItem);
				}
			}
			return;
		}
		
		if (DaldeVelStoreManager.Singleton.IsAvaible(currentItem)) {
			// On success the transaction is finished and the popup closes. The failure callback is
			// empty, so the popup stays open.
			DaldeVelStoreManager.Singleton.StartTransaction(currentItem,
				() => {
					DaldeVelStoreManager.Singleton.FinishTransaction(currentItem);

					OnCloseButtonClick();
				},
				(message) => {
				});
		} else {
			ShowNotEnoughGoldPopup();
		}
	}
	#endregion
	
	#region private functions
	private void ShowNotEnoughGoldPopup() {
		
		// The alert opens only while the manager counts at most one popup.
		if (DaldeVelPopupManager.Singleton.PopupCount > 1) {
			//NENHUMA ACçLO SERA FEITA CASO JA TENHA UM POPUP DESSE TIPO ABERTO
		}
		else {
			Debug.Log("B");
			DaldeVelPopupManager.Singleton.ShowAlertPopup(
				"popup.store.nocoins.title".Localize(),
				"popup.store.nocoins.android.message".Localize(),
				"popup.store.nocoins.no".Localize(),
				(go) => {
					
					Destroy(gameObject);
					
				}, "popup.store.nocoins.yes".Localize(), (go) => {
					
					Destroy(gameObject);
					
					// OpenStoreIAP is started on the PopupControlBehaviour of the manager's
					// current popup instead of on this component, which has just been passed to
					// Destroy.
					DaldeVelPopupManager.Singleton.CurrentInstance.GetComponent<PopupControlBehaviour>()
									.StartCoroutine(DaldeVelPopupManager.Singleton.OpenStoreIAP());
					
				}, null);
		}
	}
	
	private void SetImage() {
		iconSprite.spriteName = currentItem.ImagePath;
		iconSprite.MakePixelPerfect();
		// The icon is drawn at 1.5 times the size that MakePixelPerfect gave it.
		iconSprite.cachedTransform.localScale *= 1.5f;
		
		currencySprite.spriteName = CoinSprite;
		currencySprite.MakePixelPerfect();
		
		oldCurrencySprite.spriteName = CoinSprite;
		oldCurrencySprite.MakePixelPerfect();
	}
	
	private void ShowOnline() {
		//MOSTRAR QUE PODE
		oldCurrencySprite.enabled = true;
		currencySprite.enabled = true;
		dropPrice.SetActive(true);
		
		loading.SetActive(false);
		offline.SetActive(false);
		
		oldPriceLabel.enabled = true;
		priceLabel.enabled = true;
		
		status.SetActive(false);
		stick.enabled = true;
		buyButton.SetActive(true);
		
		buyButton.transform.Find("Label").GetComponent<UILabel>().text = "buy".Localize();
		
		SetImage();
		
		oldPriceLabel.text = currentItem.DisplayNormalPrice;
		priceLabel.text = currentItem.DisplayPrice;
		// The discount text is shown exactly as the sale's DropRate provides it.
		discountLabel.text = currentItem.Sale.DropRate;
	}
	
	/// <summary>
	/// The buy button stays visible and is relabelled "refresh", while the prices and the discount
	/// are hidden.
	/// </summary>
	private void ShowOffline() {
		//MOSTRAR OFFLINE
		oldCurrencySprite.enabled = false;
		currencySprite.enabled = false;
		dropPrice.active = false;
		loading.active = false;
		offline.active = true;
		oldPriceLabel.enabled = false;
		priceLabel.enabled = false;
		
		buyButton.SetActive(true);
		status.SetActive(true);
		stick.enabled = false;
		
		status.GetComponent<UILabel>().text = "offline".Localize();
		timeRemainLabel.text = "-:-:-";
		priceLabel.text = "offline".Localize();
		
		buyButton.transform.Find("Label").GetComponent<UILabel>().text = "refresh".Localize();
		
		SetImage();
	}
	
	private void ShowLoading() {
		//MOSTRAR LOADING
		oldCurrencySprite.enabled = false;
		currencySprite.enabled = false;
		dropPrice.SetActive(false);
		loading.active = true;
		offline.active = false;
		// The buy button is hidden while the request is pending, so no purchase can start from
		// stale data.
		buyButton.SetActive(false);
		status.SetActive(true);
		oldPriceLabel.enabled = false;
		priceLabel.enabled = false;
		
		stick.enabled = false;
		
		status.GetComponent<UILabel>().text = "loading".Localize();
		
		SetImage();
	}
	#endregion
}
