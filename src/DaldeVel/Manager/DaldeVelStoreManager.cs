using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using DaldeVel.Manager.Data;

namespace DaldeVel.Manager
{
	/// <summary>
	/// DaldeVelStoreManager - the store's items (constants "store": "groups" for the sections, "items" by index ID),
	/// their purchase (coins at once, "iap" through BHIAP) and what a purchase grants, saved under the item's PersistID.
	/// Server data of an item comes through BHClient.
	/// </summary>
	public class DaldeVelStoreManager
	{
		#region Singleton Methods
		private static DaldeVelStoreManager singleton;
		public static DaldeVelStoreManager Singleton
		{
			get
			{
				if (singleton == null)
				{
					singleton = new DaldeVelStoreManager();
				}
				return singleton;
			}
		}
		#endregion

		#region Variable
		private BHClient client;

		// The game server's client, started on first use.
		private BHClient Client
		{
			get
			{
				if (client == null)
				{
					StartClient();
				}
				return client;
			}
		}

		private void StartClient()
		{
			client = BHClient.Singleton;
			client.Initialize();
		}

		/// <summary>
		/// The first item of the store whose sale is running now, null when none.
		/// </summary>
		public DaldeVelStoreItem PromotionItem
		{
			get
			{
				foreach (DaldeVelStoreItem item in SectionItems)
				{
					if (item.Sale.IsActive)
					{
						return item;
					}
				}
				return null;
			}
		}

		/// <summary>
		/// The items of the store's sections, in their order, with the catalogue's data.
		/// </summary>
		public IEnumerable<DaldeVelStoreItem> SectionItems
		{
			get
			{
				foreach (Hashtable group in DaldeVelConstantsManager.Singleton.GetElement<ArrayList>("store", "groups"))
				{
					foreach (string id in group.GetElement<ArrayList>("items"))
					{
						yield return GetItemLocalData(id);
					}
				}
			}
		}
		#endregion

		#region Items
		/// <summary>
		/// The item with the data of the game's catalogue.
		/// </summary>
		public DaldeVelStoreItem GetItemLocalData(string indexId)
		{
			return CreateItem(indexId, LocalData(indexId));
		}

		/// <summary>
		/// Gets the item with the offer of the game server's shop (its price and sale) over the catalogue's data; fail
		/// gets the local item when the server can't be reached.
		/// </summary>
		public void GetItem(string indexId, Action<DaldeVelStoreItem> success, Action<DaldeVelStoreItem, string> fail)
		{
			DaldeVelStoreItem item = GetItemLocalData(indexId);

			Client.GetStoreData((inventory) => {
				Hashtable offer = inventory[indexId] as Hashtable;
				if (offer != null)
				{
					Hashtable data = new Hashtable(LocalData(indexId));
					foreach (DictionaryEntry entry in offer)
					{
						data[entry.Key] = entry.Value;
					}
					item = CreateItem(indexId, data);
				}
				success(item);
			}, () => {
				fail(item, "offline");
			});
		}

		private Hashtable LocalData(string indexId)
		{
			return DaldeVelConstantsManager.Singleton.GetElement<Hashtable>("store", "items")[indexId] as Hashtable;
		}

		/// <summary>
		/// Can the item be shown in this store?
		/// </summary>
		public bool CheckAvaibleItem(string id)
		{
			return DaldeVelConstantsManager.Singleton.GetElement<Hashtable>("store", "items").ContainsKey(id)
				&& GetItemLocalData(id).IsAvailableInThisPlatform;
		}

		/// <summary>
		/// Has the player enough of the item's currency? In-app items are paid outside the game.
		/// </summary>
		public bool IsAvaible(DaldeVelStoreItem item)
		{
			return item.Currency.Equals("iap") || DaldeVelLoadSaveManager.Singleton.GetGold() >= item.Price;
		}

		private DaldeVelStoreItem CreateItem(string indexId, Hashtable data)
		{
			DaldeVelStoreItem item = new DaldeVelStoreItem();
			item.IndexID = indexId;
			item.Id = data["id"].ToString();
			item.Group = data["group"].ToString();
			item.Name = data["name"] as string;
			item.Type = data["type"].ToString();
			item.Currency = data["currency"].ToString();
			item.NormalPrice = data.GetElement<float>("price");
			item.Amount = data.GetElement<int>("amount");
			item.MaxLevel = data.GetElement<int>("maxLevel");
			item.ImagePath = data["image"] as string;
			item.NormalStoreID = data["storeID"] as string;
			item.IsConsumableIAP = (bool)data["consumableIAP"];
			item.RequiredLevel = new int[] { 0 };
			item.UnlockIDs = new string[0];

			Hashtable sale = data["sale"] as Hashtable;
			item.Sale = sale != null ? new DaldeVelStoreItemSale(sale) : new DaldeVelStoreItemSale();

			item.DisplayPrice = FormatPrice(item, item.Price);
			item.DisplayNormalPrice = FormatPrice(item, item.NormalPrice);
			return item;
		}

		// Coins as a whole number, in-app prices in dollars.
		private string FormatPrice(DaldeVelStoreItem item, float price)
		{
			if (item.Currency.Equals("iap"))
			{
				return "$" + price.ToString("0.00", CultureInfo.InvariantCulture);
			}
			return ((int)price).ToString(CultureInfo.InvariantCulture);
		}
		#endregion

		#region Transactions
		/// <summary>
		/// Starts the purchase: coins are taken by FinishTransaction, so success is called at once; "iap" items are paid through BHIAP.
		/// </summary>
		public void StartTransaction(DaldeVelStoreItem item, Action success, Action<string> fail)
		{
			if (item.Currency.Equals("iap"))
			{
				BHIAP.Singleton.Purchase(item, success, fail);
			}
			else
			{
				success();
			}
		}

		/// <summary>
		/// Takes the price and grants the item under its PersistID, then logs the purchase on the game server.
		/// </summary>
		public void FinishTransaction(DaldeVelStoreItem item)
		{
			if (!item.Currency.Equals("iap"))
			{
				DaldeVelLoadSaveManager.Singleton.SetGold(DaldeVelLoadSaveManager.Singleton.GetGold() - (int)item.Price);
			}

			switch (item.Type)
			{
				case "consumable":
					DaldeVelLoadSaveManager.Singleton.SetElement<int>(item.PersistID, item.CurrentAmount + item.Amount, true);
					break;
				case "durable":
				case "equippable":
					DaldeVelLoadSaveManager.Singleton.SetElement<bool>(item.PersistID, true, true);
					break;
				case "upgradable":
					DaldeVelLoadSaveManager.Singleton.SetElement<int>(item.PersistID, item.CurrentLevel + 1, true);
					break;
			}
			PlayerPrefs.Save();

			Client.LogPurchase(item);
		}

		public void EquipItem(DaldeVelStoreItem item)
		{
			DaldeVelLoadSaveManager.Singleton.SetElement<string>(item.PersistEquipped, item.Id, true);
		}

		public void UnequipItem(DaldeVelStoreItem item)
		{
			DaldeVelLoadSaveManager.Singleton.SetElement<string>(item.PersistEquipped, string.Empty, true);
		}
		#endregion

		/// <summary>
		/// Called every frame by BHAPIBehaviour: starts the game server's client with the game.
		/// </summary>
		public void Update()
		{
			if (client == null)
			{
				StartClient();
			}
		}
	}
}
