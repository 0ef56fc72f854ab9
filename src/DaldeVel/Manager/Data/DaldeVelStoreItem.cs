using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using DaldeVel.Manager;
using BH02.Mission;

namespace DaldeVel.Manager.Data
{
	/// <summary>
	/// Item in a daldeVel store.
	/// </summary>
	public class DaldeVelStoreItem
	{

		private string id;
		// Id of the item
		public string Id { 
			get { return id; } 
			set { id = value; } 
		}

		private string indexID;
		// Index id of the item
		public string IndexID { 
			get { return indexID; } 
			set { indexID = value; } 
		}

		private string group;
		// Group of the item (e.g. weapon)
		public string Group { 
			get { return group; } 
			set { group = value; } 
		}
		
		private string storeID;
		/// <summary>
		/// ID of the store where money are taken, used to distinguish between prices
		/// </summary>
		public string NormalStoreID { 
			get 
			{
				// A locked item without its own store id falls back to the id for its current
				// unlock level. Unlike StoreID, an active sale is ignored here.
				if (storeID == null && !IsUnlocked)
				{
					return CurrentUnlockID;	
				}
				return storeID; 
			} 
			// Both store id setters write the same field.
			set { storeID = value; } 
		}
		
		/// <summary>
		/// ID of the store where money are taken, used to distinguish between equal prices
		/// </summary>
		public string StoreID { 
			get 
			{
				// Order matters: the locked fallback wins over a sale, and a sale wins over the
				// item's own id. Sale must not be null.
				if (storeID == null && !IsUnlocked)
				{
					return CurrentUnlockID;	
				}
				if(Sale.IsActive)
				{
					return Sale.StoreID;	
				}
				return storeID; 
			} 
			set { storeID = value; } 
		}

		// Used for saving in player prefs
		public string PersistID { get {
            // Built as "group.id", or just the id when the group is empty. For example, "weapon"
            // and "gun" give "weapon.gun". A null Group throws.
            string id = Id;
            if(!Group.Equals(string.Empty))
            {
                    id = string.Format("{0}.{1}", Group, Id); 
			} 
			return id;	} }

		// Used for saving in player prefs
		public string PersistEquipped { get { return string.Format("{0}.equipped", Group);} }

		/// <summary>
		/// Is the item equippable and currently equipped?
		/// </summary>
		public bool IsEquipped { get { 
				// There is one saved key per group, so at most one item of a group reads as
				// equipped.
				if(type.Equals("equippable") && DaldeVelLoadSaveManager.Singleton.Contains(PersistEquipped, true))
				{
					return DaldeVelLoadSaveManager.Singleton.GetElement<string>(PersistEquipped, true).Equals(Id);
				}
				return false;
		} }
		
		private string name;
		// Name of the item (e.g. Normal Gun)
		public string Name { 
			get { return name; } 
			set { name = value; } 
		}
		
		private string description;
		// Description of the item
		public string Description { 
			get { return description; } 
			set { description = value; } 
		}
		
		private string currency;
		// Currency system of the item (e.g. coin, card, featherroot)
		public string Currency { 
			get { return currency; } 
			set { currency = value; } 
		}
		
		private string type;
		// Type of the item (e.g. equippable, consumable, unlockable)
		public string Type { 
			get { return type; } 
			set { type = value; } 
		}
		
		private int[] requiredLevel;
		// Level required for this unlock.
		public int[] RequiredLevel { 
			get { return requiredLevel; } 
			set { requiredLevel = value; } 
		}

		public int CurrentRequiredLevel { 
			get {
				// Index is level increases by one.
				int index = CurrentLevel;
				// Indexed by the current level. A level outside the array falls back to the first
				// entry. For example, with {1,5,10}, level 3 gives 1. An empty array throws.
				if(CurrentLevel < 0 || CurrentLevel >= RequiredLevel.Length)
				{
					// Level is max - return it first.
					index = 0;
				}
				return RequiredLevel[index];
		} 
		}
		
		private string[] unlockIDs;
		// Id of the item that is needed to unlock and continue using
		public string[] UnlockIDs { 
			get { return unlockIDs; } 
			set { unlockIDs = value; } 
		}

		public string CurrentUnlockID { get { 
				// Index is level increases by one.
				string id = string.Empty;
				int index = CurrentLevel;
				// A level with no matching entry gives an empty id, not null.
				if(index >= 0 && index < UnlockIDs.Length)
				{
					id = UnlockIDs[index];
				}
				return id;
		} }

		// Has this item an unlock option.
		public bool HasUnlock { 
			get { 
				// UnlockIDs must not be null.
				return !IsUnlocked && UnlockIDs.Length > CurrentLevel;
		} }
		
		private bool hideAmount;
		// Hide amount display?
		public bool HideAmount { 
			get { return hideAmount; } 
			set { hideAmount = value; } 
		}
		
		private bool resourceAsset;
		// Resource asset, that disables edit / remove it!
		public bool ResourceAsset { 
			get { return resourceAsset; } 
			set { resourceAsset = value; } 
		}

		// For stackable items. 
		public int CurrentAmount { get {
				// Only consumables are stacked. The first read stores 0, and -1 marks items that
				// have no amount.
				if(type.Equals("consumable"))
				{
					if(!DaldeVelLoadSaveManager.Singleton.Contains(PersistID, true))
					{
						DaldeVelLoadSaveManager.Singleton.SetElement<int>(PersistID, 0, true);
					}
					return DaldeVelLoadSaveManager.Singleton.GetElement<int>(PersistID, true);
				}
				return -1;
		} }
		
		private string platform;
		// Is this item only available in a special platform
		public string Platform { 
			get { return platform; } 
			set { platform = value; } 
		}
		
		public bool IsAvailableInThisPlatform { get{
				// Is empty - available everywhere.
				if(Platform != null && Platform != Application.platform.ToString()) {return false;}
			return true;}}
		
		
		private int maxLevel;
		// Levels min 2 for consumables
		public int MaxLevel { 
			get { return maxLevel; } 
			set { maxLevel = value; } 
		}
		
		private string displayName;
		// Display Name
		public string DisplayName { 
			get { return displayName; } 
			set { displayName = value; } 
		}
		
		// Displayed amount
		public string DisplayAmount { 
			get { return CurrentAmount.ToString(); } 
		}
		
		private string imagePath;
		// Path of the Item image
		public string ImagePath { 
			get { return imagePath; } 
			set { imagePath = value; } 
		}
		
		private float imageScale;
		// Scalfactor of the image
		public float ImageScale { 
			get { return imageScale; } 
			set { imageScale = value; } 
		}

		/// <summary>
		/// Price of the item without a sale.
		/// </summary>
		public float NormalPrice { 
			// Shares the field with Price, so setting either one changes both.
			get { return price; } 
			set { price = value; } 
		}
		
		private float price;
		// Price of the item
		public float Price { 
			get { 
				// Sale must be set. An active sale replaces the stored price for every reader of
				// Price.
				if(Sale.IsActive)
				{
					return Sale.Price;	
				}
				return price; 
			} 
			set { price = value; } 
		}
		
		private int amount;
		// Amount of the purchasable item [if 0 = cannot be bought!]
		public int Amount { 
			get { return amount; } 
			set { amount = value; } 
		}
		
		private string displayNormalPrice;
		// Displayed normal price
		public string DisplayNormalPrice { 
			get { return displayNormalPrice; } 
			set { displayNormalPrice = value; } 
		}
		
		private string displayPrice;
		// Displayed  price
		public string DisplayPrice { 
			get { return displayPrice; } 
			set { displayPrice = value; } 
		}
		
		private string displayDescription;
		// Displayed description
		public string DisplayDescription { 
			get { return displayDescription; } 
			set { displayDescription = value; } 
		}
		
		private string imagePricePath;
		// Path of the price image
		public string ImagePricePath { 
			get { return imagePricePath; } 
			set { imagePricePath = value; } 
		}
		
		private bool hasTier;
		// Has this item a tier?
		public bool HasTier { 
			get { return hasTier; } 
			set { hasTier = value; } 
		}

		private bool onetime;
		// Can this item be bought only one time?
		public bool OneTime { 
			get { return onetime; } 
			set { onetime = value; } 
		}
		
		private string onetimeID;
		// What is the unique ID for this one time purchase?
		public string OnetimeID { 
			get { return onetimeID; } 
			set { onetimeID = value; } 
		}
		
		private bool isCoinIAP;
		// Is this a consumable IAP, that will be converted to real currency.
		public bool IsConsumableIAP { 
			get { return isCoinIAP; } 
			set { isCoinIAP = value; } 
		}
		
		// Check if the Item is on the player already - independent of the unlocking
		public bool HasItem { get {
				// Reading this writes a default save entry when none exists. Consumables never
				// count as owned, and upgradables count as owned only at maxLevel.
				switch(type)
				{
					case "equippable":
						if(!DaldeVelLoadSaveManager.Singleton.Contains(PersistID, true))
						{
							DaldeVelLoadSaveManager.Singleton.SetElement<bool>(PersistID, false, true);
						}
						return DaldeVelLoadSaveManager.Singleton.GetElement<bool>(PersistID, true);
					case "durable":
						if(!DaldeVelLoadSaveManager.Singleton.Contains(PersistID, true))
						{
							DaldeVelLoadSaveManager.Singleton.SetElement<bool>(PersistID, false, true);
						}
						return DaldeVelLoadSaveManager.Singleton.GetElement<bool>(PersistID, true);
					case "consumable":
						if(!DaldeVelLoadSaveManager.Singleton.Contains(PersistID, true))
						{
							DaldeVelLoadSaveManager.Singleton.SetElement<int>(PersistID, 0, true);
						}
						return false;
					case "upgradable":
						if(!DaldeVelLoadSaveManager.Singleton.Contains(PersistID, true))
						{
							DaldeVelLoadSaveManager.Singleton.SetElement<int>(PersistID, 0, true);
						}
						int highestLevel = DaldeVelLoadSaveManager.Singleton.GetElement<int>(PersistID, true);
						return highestLevel == maxLevel;
					case "mission":
						// A mission item's Id is its 1-based position in CurrentMissions. A
						// non-numeric Id or an index out of range throws.
						int missionID = Int32.Parse(Id, System.Globalization.CultureInfo.InvariantCulture);
						return MissionSystem.Singleton.CurrentMissions[missionID-1].IsComplete;
					default:
						return false;
				}
		} }
		
		// Current level of the item (only upgradables have levels)
		public int CurrentLevel { get {
				// This uses the same save key as HasItem and CurrentAmount, so the saved int is
				// the level for upgradables and the count for consumables.
				if(type.Equals("upgradable"))
				{
					if(!DaldeVelLoadSaveManager.Singleton.Contains(PersistID, true))
					{
						DaldeVelLoadSaveManager.Singleton.SetElement<int>(PersistID, 0, true);
					}
					return DaldeVelLoadSaveManager.Singleton.GetElement<int>(PersistID, true);
				}
				return 0; // Start with level 0 for Non..-Upgradables.
		} }

		// Can have a time frame to be available!
		private DaldeVelStoreItemPeriod period;
		public DaldeVelStoreItemPeriod Period { 
			get { return period; } 
			set { period = value; } 
		}
		
		// has the item temp. a special price - period needs to be set up.
		private DaldeVelStoreItemSale sale;
		public DaldeVelStoreItemSale Sale { 
			get { return sale; } 
			set { sale = value; } 
		}

		public string UnlockKey { get {
				// Create Subscript
				string key = string.Format("unlock.elements.{0}", PersistID);
				if(Type == "upgradable")
				{
					key = string.Format("{0}.{1}", key, CurrentLevel);
				}
				return key;
		} }
		
		/// <summary>
		/// Is this item unlocked or locked?
		/// </summary>
		public bool IsUnlocked { get {
				 // Any of three conditions unlocks the item. HasItem comes last, so its
				 // default-writing side effect happens only when the first two fail. The setter
				 // affects the current level only.
				 return (DaldeVelLoadSaveManager.Singleton.GetRPGLevel() >= CurrentRequiredLevel)
						|| (DaldeVelLoadSaveManager.Singleton.Contains(UnlockKey, true) && DaldeVelLoadSaveManager.Singleton.GetElement<bool>(UnlockKey, true))
						|| HasItem;
		} set {
				// Set it manually when ever this item is unlocked - will be saved.
				DaldeVelLoadSaveManager.Singleton.SetElement<bool>(UnlockKey, value, true);
		}}
		
		private Hashtable rawData;
		/// <summary>
		/// The unloaded (raw) Data of the store item from the dictionary payload.
		/// </summary>
		public Hashtable RawData { 
			get { return rawData; } 
			set { rawData = value; } 
		}

		// Multiplier of the special type.
		private float specialMultiplier;
		public float SpecialMultiplier 
		{
			get { return specialMultiplier; } 
			set { specialMultiplier = value; }
		}

		// Special type of this item
		private string specialType;
		public string SpecialType 
		{ 
			get { return specialType; } 
			set { specialType = value; } 
		}

		private static Dictionary<string, int> signToExp;

        public DaldeVelStoreItem NormalItem()
        {
            // Copy carrying only the raw store id and a fresh sale. Every other field keeps its
            // default, including a null type.
            return new DaldeVelStoreItem
            {
                StoreID = storeID,
                Sale = new DaldeVelStoreItemSale()
            };
        }
	}
}
