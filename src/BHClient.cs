using System;
using System.Globalization;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using DaldeVel.Manager;
using DaldeVel.Manager.Data;
using MOBA.JSONParser;

public class BHClient : MonoBehaviour {
	
	#region Constants
	private const string USER_SERVER_URL = "https://users.example/";
	private const string STORE_SERVER_URL = "https://shop.example/";
	#endregion
	
	#region Variables
	private static BHClient singleton = null;
	
	private string id;
	private string gameID;
	private string version;
	
	private string userID;
	private string facebookUserID;
	
	private bool isFacebookID;
	private bool isProcessingUserID;
	#endregion
	
	#region Accessors
	public static BHClient Singleton {
		get {
			// Verifica se o BHClient foi inicializado
			if (Application.isPlaying && singleton == null) {
				// Inicializa o BHClient
				GameObject go = new GameObject("BHClient");
				DontDestroyOnLoad(go);
				singleton = go.AddComponent<BHClient>();
			}
			
			return singleton;
		}
	}
	#endregion
	
	#region Public methods
	public void Initialize() {
		gameID = DaldeVelConstantsManager.Singleton.GetElement<string>("plugins", "StoreServer.gameID");
		version = DaldeVelConstantsManager.Singleton.GetElement<string>("plugins", "StoreServer.version");
		
		if (DaldeVelLoadSaveManager.Singleton.Contains("bhserver.userID", true)) {
			userID = DaldeVelLoadSaveManager.Singleton.GetElement<string>("bhserver.userID", true);
		}
		
		if (DaldeVelLoadSaveManager.Singleton.Contains("bhserver.isFacebookID", true)) {
			isFacebookID = DaldeVelLoadSaveManager.Singleton.GetElement<bool>("bhserver.isFacebookID", true);
		}
	}
	#endregion
	
	#region Unity functions
	void Update() {
		CheckUserID();
	}
	#endregion
	
	#region Coroutines
	public void GetStoreData(System.Action<Hashtable> sucess, System.Action fail) {
		StartCoroutine(GetStoreDataCoroutine(sucess, fail));
	}
	
	public void LogPurchase(DaldeVelStoreItem storeItem) {
		StartCoroutine(LogPurchaseCoroutine(storeItem));
	}
	#endregion
	
	#region WebService
	#region Coroutines
	public IEnumerator GetStoreDataCoroutine(System.Action<Hashtable> sucess, System.Action fail) {
		var data = GetUserData();
		
		var storeForm = new WWWForm();
		storeForm.AddField("data", BHSecurity.Encrypt(data.toJson()));
		storeForm.AddField("version", version);
		
		WWW www = new WWW(STORE_SERVER_URL + "GetShopInventory", storeForm);

		yield return www;
		    
		if (string.IsNullOrEmpty(www.error)) {
			var reponseData = BHSecurity.Decrypt(www.text);
			
			var response = MiniJsonExtensions.hashtableFromJson(reponseData);
			
			if (CheckReturnCode(response["messageReturnCode"].ToString())) {
				sucess(response["shopInventory"] as Hashtable);
				Debug.Log("BHClient GetStoreDataCoroutine Success " + reponseData);
			} else {
				fail();
				Debug.Log("BHClient GetStoreDataCoroutine Error " + reponseData);
			}
		} else {
			fail();
			Debug.Log("BHClient GetStoreDataCoroutine Error " + www.error);
		}
	}
	
	private IEnumerator LogPurchaseCoroutine(DaldeVelStoreItem storeItem) {
		var data = GetUserData();
		var itemHash = new Hashtable();
		itemHash["currency"] = storeItem.Currency;
		itemHash["price"] = (int)storeItem.Price;
		itemHash["promo"] = storeItem.Sale.IsActive;
		itemHash["itemID"] = storeItem.Id;
		data["item"] = itemHash;
		
		var storeForm = new WWWForm();
		storeForm.AddField("data", BHSecurity.Encrypt(data.toJson()));
		storeForm.AddField("version", version);
		
		WWW www = new WWW(STORE_SERVER_URL + "LogPurchase", storeForm);
	    
		yield return www;
	    
		if (string.IsNullOrEmpty(www.error)) {
			Debug.Log("BHClient LogPurchaseCoroutine Success " + www.text);
		} else {
			Debug.Log("BHClient LogPurchaseCoroutine Error " + www.error);
		}
	}
	#endregion
	
	#region GetUserID
	private void CheckUserID() {
		if (!isProcessingUserID && userID == null) {
			isProcessingUserID = true;
			
			StartCoroutine(StartUser());
		}
	}
	
	private IEnumerator StartUser() {
		var hash = new Hashtable();
		hash.Add("gameID", Convert.ToInt32(gameID, CultureInfo.InvariantCulture));
		
		var storeForm = new WWWForm();
		storeForm.AddField("data", BHSecurity.Encrypt(MiniJsonExtensions.toJson(hash)));
		storeForm.AddField("version", version);
		
		WWW www = new WWW(USER_SERVER_URL + "GetGuestID", storeForm);
	    
		yield return www;
	    
		if (string.IsNullOrEmpty(www.error)) {
			var response = MiniJsonExtensions.hashtableFromJson(BHSecurity.Decrypt(www.text));
			
			if (CheckReturnCode(response["messageReturnCode"].ToString())) {
				userID = response["identifier"].ToString();
				
				DaldeVelLoadSaveManager.Singleton.SetElement<string>("bhserver.userID", userID, true);
				
				Debug.Log("BHClient User ID " + userID);
				Debug.Log("BHClient StartUser Success " + BHSecurity.Decrypt(www.text));
			} else {
				Debug.Log("BHClient StartFacebookUser Error " + BHSecurity.Decrypt(www.text));
			}
		} else {
			Debug.Log("BHClient StartUser Error " + www.error);
		}
		
		isProcessingUserID = false;
	}
	
	private IEnumerator StartFacebookUser() {
		var hash = new Hashtable();
		hash.Add("gameID", Convert.ToInt32(gameID));
		hash.Add("facebookID", facebookUserID);
		hash.Add("identifier", Convert.ToInt32(userID));
		
		var storeForm = new WWWForm();
		storeForm.AddField("data", BHSecurity.Encrypt(MiniJsonExtensions.toJson(hash)));
		storeForm.AddField("version", version);
		
		WWW www = new WWW(USER_SERVER_URL + "GetFacebookID", storeForm);
	    
		yield return www;
	    
		if (string.IsNullOrEmpty(www.error)) {
			var response = MiniJsonExtensions.hashtableFromJson(BHSecurity.Decrypt(www.text));
			
			if (CheckReturnCode(response["messageReturnCode"].ToString())) {
				userID = response["identifier"].ToString();
				
				DaldeVelLoadSaveManager.Singleton.SetElement<string>("bhserver.userID", userID, true);
				
				isFacebookID = true;
				DaldeVelLoadSaveManager.Singleton.SetElement<bool>("bhserver.isFacebookID", isFacebookID, true);
				
				Debug.Log("BHClient User ID " + userID);
				Debug.Log("BHClient StartFacebookUser Success " + BHSecurity.Decrypt(www.text));
			} else {
				isFacebookID = false;
			}
		} else {
			Debug.Log("BHClient StartFacebookUser Error " + www.error);
		}
		
		isProcessingUserID = false;
	}
	#endregion
	#endregion
	
	public Hashtable GetUserData() {
		var data = new Hashtable();
		
		data["userID"] = Convert.ToInt32(userID, CultureInfo.InvariantCulture);
		data["gameID"] = Convert.ToInt32(gameID, CultureInfo.InvariantCulture);
		data["installDate"] = DaldeVelAnalyticsManager.Singleton.InstallDate;
		data["currentTime"] = System.DateTime.UtcNow.Ticks;
		
		string os = "unknow";
		#if UNITY_ANDROID && !UNITY_EDITOR
		os = "android";
		#elif UNITY_IPHONE && !UNITY_EDITOR
		os = "ios";
		#endif
		data["os"] = os;
		
		var itemList = new ArrayList();
		
		var groups = DaldeVelConstantsManager.Singleton.GetElement<ArrayList>("store", "groups");
		foreach (Hashtable group in groups) {
			var items = group.GetElement<ArrayList>("items");
			foreach (string item in items) {
				var storeItem = DaldeVelStoreManager.Singleton.GetItemLocalData(item);
				
				var itemHash = new Hashtable();
				itemHash["id"] = item;
				switch (storeItem.Type) {
				case "equippable":
					itemHash["value"] = storeItem.HasItem;
					break;
				
				case "durable":
					itemHash["value"] = storeItem.HasItem;
					break;
				
				case "consumable":
					itemHash["value"] = storeItem.CurrentAmount;
					break;
				
				case "upgradable":
					itemHash["value"] = storeItem.CurrentLevel;
					break;
				}
				
				itemList.Add(itemHash);
			}
		}
		
		var playerData = new Hashtable();
		playerData["itemList"] = MOBA.JSONParser.MiniJsonExtensions.toJson(itemList);
		playerData["playerLevel"] = DaldeVelLoadSaveManager.Singleton.GetRPGLevel();
		playerData["facebookEnable"] = false.ToString();
		
		playerData["hardCurrencySpent"] = DaldeVelAnalyticsManager.Singleton.HardCurrencySpent;
		playerData["softCurrencySpent"] = DaldeVelAnalyticsManager.Singleton.CurrencySpent;
		playerData["softCurrency"] = DaldeVelLoadSaveManager.Singleton.GetGold();
		
		data["playerData"] = playerData.toJson();
		
		return data;
	}
	
	#region Protected methods
	public bool CheckReturnCode(string code) {
		return code[1] == '1';
	}
	#endregion
}
