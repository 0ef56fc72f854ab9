// Stand-in for the company's game server (users and shop web services that BHClient calls): answers GetGuestID, GetShopInventory and LogPurchase on this machine through the WWW stand-in's handlers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

public static class GameServer
{
	// The addresses BHClient calls (BHClient.USER_SERVER_URL, STORE_SERVER_URL); answered here, nothing leaves the machine.
	public const string UsersUrl = "https://users.example/";
	public const string ShopUrl = "https://shop.example/";

	// Code of an answer, whose second digit BHClient checks (1 = done).
	const int Done = 110;

	static Hashtable s_Inventory;
	static int s_LastGuestId;

	// The shop offers the items of the catalogue file (a JSON object whose "items" are the items by index ID) at their
	// price and sale there.
	public static void Install(string catalogueFile)
	{
		Hashtable items = (Hashtable)((Hashtable)MiniJSON.jsonDecode(File.ReadAllText(catalogueFile)))["items"];
		s_Inventory = new Hashtable();
		foreach (DictionaryEntry item in items)
		{
			Hashtable offer = new Hashtable();
			offer["price"] = ((Hashtable)item.Value)["price"];
			offer["sale"] = ((Hashtable)item.Value)["sale"];
			s_Inventory[item.Key] = offer;
		}
		s_LastGuestId = 0;
		WWW.AddHandler(UsersUrl, Users);
		WWW.AddHandler(ShopUrl, Shop);
	}

	static string Users(string url, Dictionary<string, string> form)
	{
		Hashtable request = Read(form);
		Hashtable answer = new Hashtable();
		switch (url.Substring(UsersUrl.Length))
		{
			case "GetGuestID":
				answer["messageReturnCode"] = Done;
				answer["identifier"] = ++s_LastGuestId;
				Debug.Log("GameServer: guest " + s_LastGuestId + " of game " + request["gameID"]);
				break;
			default:
				return null;
		}
		return Write(answer);
	}

	static string Shop(string url, Dictionary<string, string> form)
	{
		Hashtable request = Read(form);
		Hashtable answer = new Hashtable();
		switch (url.Substring(ShopUrl.Length))
		{
			case "GetShopInventory":
				answer["messageReturnCode"] = Done;
				answer["shopInventory"] = s_Inventory;
				break;
			case "LogPurchase":
				Hashtable item = (Hashtable)request["item"];
				answer["messageReturnCode"] = Done;
				Debug.Log("GameServer: user " + request["userID"] + " bought " + item["itemID"] + " for " + item["price"] + " " + item["currency"] + (true.Equals(item["promo"]) ? " (sale)" : ""));
				break;
			default:
				return null;
		}
		return Write(answer);
	}

	// The request's "data" field: Base64 of JSON text (BHSecurity).
	static Hashtable Read(Dictionary<string, string> form)
	{
		return (Hashtable)MiniJSON.jsonDecode(Encoding.UTF8.GetString(Convert.FromBase64String(form["data"])));
	}

	static string Write(Hashtable answer)
	{
		return Convert.ToBase64String(Encoding.UTF8.GetBytes(MiniJSON.jsonEncode(answer)));
	}
}
