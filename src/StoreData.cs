/*
 * Plain data holders. WorldInfo holds a world's name, level count and required star count, and
 * ShopItem holds one store entry's category, id, texts, price, prefab, type and consumable amount.
 */
using UnityEngine;

using DaldeVel.Manager;

public class WorldInfo
{
	public string name;
	public int requiredStars;
	public int levelAmount;
	
	/// <summary>
	/// Arguments come as name, levelAmount, requiredStars, which is not the field order.
	/// </summary>
	public WorldInfo(string name, int levelAmount, int requiredStars)
	{
		this.name = name;
		this.requiredStars = requiredStars;
		this.levelAmount = levelAmount;
	}
}

public class ShopItem
{
	public int categoryNumber;
	public string itemId;
	public string itemName;
	public string description;
	public float itemPrice;
	public string itemPrefab;
	public string itemType;
	public int consumableAmount;
	
	/// <summary>
	/// consumableAmount defaults to 0 when it is omitted.
	/// </summary>
	public ShopItem(int categoryNumber, string itemId, string itemName, string description, float itemPrice, string itemPrefab, string itemType, int consumableAmount = 0)
	{
		this.categoryNumber = categoryNumber;
		this.itemId = itemId;
		this.itemName = itemName;
		this.description = description;
		this.itemPrice = itemPrice;
		this.itemPrefab = itemPrefab;
		this.itemType = itemType;
		this.consumableAmount = consumableAmount;
	}
}
