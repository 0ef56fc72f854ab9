/*
 * Holds game-wide static data: product ID strings, world and star counts, the shop catalogue and
 * the titles for level results. The ID constants repeat the literal IDs written in shopItems, so a
 * change to one must be made in both places.
 */
using UnityEngine;

public static class GameConstant
{
	/// <summary>
	/// Each product ID matches the second argument of exactly one shopItems entry, so lookups by
	/// these constants find that entry.
	/// </summary>
	public const string POTION1_ID = "CONSUMABLE_POTION_1";
	public const string POTION2_ID = "CONSUMABLE_POTION_2";
	public const string POTION3_ID = "CONSUMABLE_POTION_3";
	public const string BOMB_CONS1_ID = "CONSUMABLE_BOMB_1";
	public const string BOMB_CONS2_ID = "CONSUMABLE_BOMB_2";
	public const string BOMB_CONS3_ID = "CONSUMABLE_BOMB_3";
	public const string BOMB_START1_ID = "START_BOMB_1";
	public const string BOMB_START2_ID = "START_BOMB_2";
	public const string TIME_MACHINE_ID = "TIME_MACHINE";
	/// <summary>
	/// Unlike the other IDs, this one is the lowercase "speed", and it must match its shopItems
	/// entry exactly.
	/// </summary>
	public const string EINSTEIN_SPEED_ID = "speed";
	public const string COINS1_ID = "COINS_1";
	public const string COINS2_ID = "COINS_2";
	public const string COINS3_ID = "COINS_3";
	public const string COINS4_ID = "COINS_4";
	public const string COINS5_ID = "COINS_5";
	/// <summary>
	/// Static fields initialise in text order, so levelsPerWorld and requiredStarsPerWorld must
	/// stay above worlds. If they were moved below it, the world entries would be built with 0 for
	/// both.
	/// </summary>
	public static int levelsPerWorld = 20;
	public static int requiredStarsPerWorld = 40;
	/// <summary>
	/// Two worlds, each given levelsPerWorld levels. The first passes 0 as its last argument and
	/// the second passes requiredStarsPerWorld.
	/// </summary>
	public static WorldInfo[] worlds = new WorldInfo[]
	{
		new WorldInfo("Pet Shop Escape", levelsPerWorld, 0),
		new WorldInfo("Candy Shop Heist", levelsPerWorld, requiredStarsPerWorld)
	};
	/// <summary>
	/// Entries share a first argument by family: 0 for potion packs, 1 for bomb packs and bags, and
	/// 2, 3 and 4 for the time machine, speed and coin packs. Consumables pass a last argument
	/// equal to the count in their title (1, 4, 8, 5, 19, 38); durable and iap entries pass 0, and
	/// iap entries also pass a price of 0.
	/// </summary>
	public static ShopItem[] shopItems = new ShopItem[]
	{
		new ShopItem(0, "CONSUMABLE_POTION_1", "Super Potion x1", "Want super powers to conquer every possible obstacle in your way? Buy this Super Potion and use your super powers anytime you want, granting you pure awesomeness for a whole level.", 9990f, "Potion1", "consumable", 1),
		new ShopItem(0, "CONSUMABLE_POTION_2", "Super Potion x4 Pack", "What's better than having super powers? Having super powers while saving your precious coins. Buy this 4x Potion Pack and get a discounted bulk price. More super powers for a super genious.", 29990f, "Potion2", "consumable", 4),
		new ShopItem(0, "CONSUMABLE_POTION_3", "Super Potion x8 Pack", "Save more while having super powers: Buy this 8x Potion Pack and get a super discounted bulk price. Even more super powers for a even smarter super genious.", 49990f, "Potion3", "consumable", 8),
		new ShopItem(1, "CONSUMABLE_BOMB_1", "Bomb Pack x5", "There's nothing better to clear obstacles than a good old fashioned explosion. Buy this bomb pack to destroy all those pesky obstacles in your way. Just drop a bomb in an empty spot and laugh while your obstacles go Booom. Bombs are harmless to Einstein, his delicious candy and also to world peace!", 9990f, "BombCons1", "consumable", 5),
		new ShopItem(1, "CONSUMABLE_BOMB_2", "Bomb Pack x19", "There's nothing better to clear obstacles than a good old fashioned explosion. Buy this bomb pack to destroy all those pesky obstacles in your way. Just drop a bomb in an empty spot and laugh while your obstacles go Booom. Bombs are harmless to Einstein, his delicious candy and also to world peace!", 29990f, "BombCons2", "consumable", 19),
		new ShopItem(1, "CONSUMABLE_BOMB_3", "Bomb Pack x38", "There's nothing better to clear obstacles than a good old fashioned explosion. Buy this bomb pack to destroy all those pesky obstacles in your way. Just drop a bomb in an empty spot and laugh while your obstacles go Booom. Bombs are harmless to Einstein, his delicious candy and also to world peace!", 49990f, "BombCons3", "consumable", 38),
		new ShopItem(1, "START_BOMB_1", "Carrying Bomb Bag x1", "For a cheap lasting price, this bomb bag will make available 1 bomb on every level you play. This is an eternal extra tool to help Einstein clear the obstacles and conquer every candy in the world.", 19990f, "BombStart1", "durable", 0),
		new ShopItem(1, "START_BOMB_2", "Big Carrying Bomb Bag x3", "For an even cheaper lasting price, this big bomb bag will make available 3 bomb on every level you play. This is an eternal extra tool to help Einstein clear the obstacles and conquer every candy in the world.", 49990f, "BombStart2", "durable", 0),
		new ShopItem(2, "TIME_MACHINE", "Time Machine", "Upgrade the Time Machine to use clean unlimited energy, allowing you to go back in time as many times as you desire, all the while keeping the world green.", 9990f, "TimeMachine1", "durable", 0),
		new ShopItem(3, "speed", "Swift Movement", "Think your brain is too fast for Einstein's feet? Upgrade his movement speed, allowing him to move twice as fast. Finish the maze even faster as the genius you are.", 9990f, "WalkSpeed1", "durable", 0),
		new ShopItem(4, "COINS_1", "10000 Coins", "Get 10000 Hut Coins to spend at the Candy Maze Store.", 0f, "Coins1", "iap", 0),
		new ShopItem(4, "COINS_2", "20000 Coins", "Get 20000 Hut Coins to spend at the Candy Maze Store.", 0f, "Coins2", "iap", 0),
		new ShopItem(4, "COINS_3", "30000 Coins", "Get 30000 Hut Coins to spend at the Candy Maze Store.", 0f, "Coins3", "iap", 0),
		new ShopItem(4, "COINS_4", "40000 Coins", "Get 40000 Hut Coins to spend at the Candy Maze Store.", 0f, "Coins4", "iap", 0),
		new ShopItem(4, "COINS_5", "50000 Coins", "Get 50000 Hut Coins to spend at the Candy Maze Store.", 0f, "Coins5", "iap", 0)
	};
	/// <summary>
	/// levelVictoryResultTitle has starsPerLevel + 1 entries, so any index from 0 to starsPerLevel
	/// stays in range.
	/// </summary>
	public static int starsPerLevel = 3;
	public static string[] levelVictoryResultTitle = new string[]
	{
		"Sneaky!",
		"Smart!",
		"Intelligent!",
		"Genious!"
	};
}
