/*
 * Wraps the DaldeVel save manager's singleton with typed accessors for coins, consumable bombs and
 * potions, durable items, world unlock state and the ads setting. Keys come from the constants
 * class, and some are filled in with string.Format; every helper passes the default profile-prefix
 * flag of true. Getters call Contains first and return a fixed default when a key is missing, so a
 * fresh save reads as zero coins and items, no durables and ads on. Each write goes through
 * SetElement, which calls PlayerPrefs.Save straight after storing the value.
 */
using UnityEngine;
using DaldeVel.Manager;
using Util.Extensions;

public class C2FLoadSaveManagerConstants {
		//Player
	//Coins
	public const string COINS = "player.bank.coins";

	//Consumables
	public const string CONSUMABLE_BOMBS = "player.consumable.bombs";
	public const string CONSUMABLE_POTIONS = "player.consumable.potions";


	//Durable items
	public const string DURABLE_ITEM = "powerup.durable.{0}";

	/// <summary>
	/// Placeholders are the world number, then the field name: world 2 with "unlockBought" gives
	/// "worlds.world_2.unlockBought".
	/// </summary>
	public const string WORLD_INFO = "worlds.world_{0}.{1}";
	/// <summary>
	/// Takes three values: world, level, then field name.
	/// </summary>
	public const string LEVEL_INFO = "worlds.world_{0}.level_{1}.{2}";

	public const string LAST_LEVEL_PLAYED = "player.lastLevelPlayed";
	public const string ACHIEVEMENT = "achievements.{0}";

	public const string ADS = "settings.ads";
}

public class C2FLoadSaveManager {
	public static bool Contains(string key, bool useProfilePrefix = true) {
		return DaldeVelLoadSaveManager.Singleton.Contains(key, useProfilePrefix);
	}

	public static T GetElement<T>(string key, bool useProfilePrefix = true) {
		return DaldeVelLoadSaveManager.Singleton.GetElement<T>(key, useProfilePrefix);
	}

	public static void SetElement<T>(string key, T element, bool useProfilePrefix = true) {
		DaldeVelLoadSaveManager.Singleton.SetElement<T>(key, element, useProfilePrefix);
		PlayerPrefs.Save();
	}
	
	//Worlds
	public static WorldSaveInfo GetWorldInfo(int world) {
		// A field whose key is absent keeps whatever the WorldSaveInfo constructor set.
		WorldSaveInfo ret = new WorldSaveInfo();

		//UnlockBought
		if(Contains(string.Format(C2FLoadSaveManagerConstants.WORLD_INFO, world, "unlockBought"))) {
			ret.UnlockBought = GetElement<bool>(string.Format(C2FLoadSaveManagerConstants.WORLD_INFO, world, "unlockBought"));
		}

		return ret;
	}

	public static void SetWorldInfo(int world, WorldSaveInfo worldInfo) {
		//UnlockBought
		SetElement<bool>(string.Format(C2FLoadSaveManagerConstants.WORLD_INFO, world, "unlockBought"), worldInfo.UnlockBought);
	}
	
	//Coins
	public static int GetCoinAmount() {
		int amount = 0;
		
		if(Contains(C2FLoadSaveManagerConstants.COINS)) {
			amount = GetElement<int>(C2FLoadSaveManagerConstants.COINS);
        }
			
		return amount;
	}

	protected static void SetCoinAmount(int amount) {
		SetElement<int>(C2FLoadSaveManagerConstants.COINS, amount);
	}
	
	/// <summary>
	/// Returns false and leaves the balance alone for a negative amount or one above the balance;
	/// with 50 coins, spending 30 stores 20 and returns true, while spending 60 returns false.
	/// </summary>
	public static bool SpendCoinAmount(int amount) {
		bool hasSpent = false;
		if(amount >= 0) {
			int currentAmount = GetCoinAmount();
			if(currentAmount >= amount) {
				SetCoinAmount(currentAmount - amount);
				hasSpent = true;
			}
		}
		return hasSpent;
	}

	/// <summary>
	/// Negative amounts are ignored rather than subtracted; spending goes through SpendCoinAmount
	/// instead.
	/// </summary>
	public static void AddCoins(int amount) {
		if(amount >= 0) {
			SetCoinAmount(GetCoinAmount() + amount);
		}
	}
	
	//Consumable bombs
	protected static void SetConsumableBombAmount(int amount) {
		SetElement<int>(C2FLoadSaveManagerConstants.CONSUMABLE_BOMBS, amount);
	}
	
	public static int GetConsumableBombAmount() {
		int amount = 0;
		
		if(Contains(C2FLoadSaveManagerConstants.CONSUMABLE_BOMBS)) {
			amount = GetElement<int>(C2FLoadSaveManagerConstants.CONSUMABLE_BOMBS);
		}

		return amount;
	}
	
	/// <summary>
	/// Unlike AddCoins, this has no sign check, so a negative amount lowers the stored count with
	/// no floor.
	/// </summary>
	public static void AddConsumableBombAmount(int amount) {
		SetConsumableBombAmount(GetConsumableBombAmount() + amount);
	}
	
	//Consumable potions
	protected static void SetConsumablePotionAmount(int amount) {
		SetElement<int>(C2FLoadSaveManagerConstants.CONSUMABLE_POTIONS, amount);
	}
	
	public static int GetConsumablePotionAmount() {
		int amount = 0;
		
		if(Contains(C2FLoadSaveManagerConstants.CONSUMABLE_POTIONS)) {
			amount = GetElement<int>(C2FLoadSaveManagerConstants.CONSUMABLE_POTIONS);
		}
			
		return amount;
	}
	
	public static void AddConsumablePotionAmount(int amount) {
		SetConsumablePotionAmount(GetConsumablePotionAmount() + amount);
	}

	//Ads
	public static bool HasAds() {
		// Ads count as on until a stored setting says otherwise.
		bool hasAds = true;

		if(Contains(C2FLoadSaveManagerConstants.ADS)) {
			hasAds = GetElement<bool>(C2FLoadSaveManagerConstants.ADS);
		}

		return hasAds;
	}
	
	
	//---- Durable
	public static bool HasDurableItem(string itemId) {
		bool has = false;
		
		if(Contains(string.Format(C2FLoadSaveManagerConstants.DURABLE_ITEM, itemId))) {
			has = GetElement<bool>(string.Format(C2FLoadSaveManagerConstants.DURABLE_ITEM, itemId));
		}
		
		return has;
	}
	
	public static void BuyDurableItem(string itemId) {
		SetElement<bool>(string.Format(C2FLoadSaveManagerConstants.DURABLE_ITEM, itemId), true);
	}


	//Time Machine
	public static bool HasTimeMachine() {
		return HasDurableItem("TIME_MACHINE");
	}

	//Einstein Speed
	public static bool HasEinsteinSpeed() {
		return HasDurableItem("speed");
	}

	//Bomb Bags
	public static bool HasBombBag1() {
		return HasDurableItem("START_BOMB_1");
	}

	public static bool HasBombBag2() {
		return HasDurableItem("START_BOMB_2");
	}

	//Items spend
	public static void SpendConsumableBomb() {
		// Clamped at zero, so spending with none left stores 0 again instead of -1.
		SetConsumableBombAmount(Mathf.Max(GetConsumableBombAmount() - 1, 0));
	}

	public static void SpendConsumablePotion() {
		SetConsumablePotionAmount(Mathf.Max(GetConsumablePotionAmount() - 1, 0));
	}

}
