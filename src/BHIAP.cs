using System;
using System.Collections.Generic;
using UnityEngine;
using DaldeVel.Manager;
using DaldeVel.Manager.Data;

/// <summary>
/// In-app purchases: the store's "iap" items are sold through the platform's billing service, whose answers arrive
/// later and are handed to the waiting purchase by Update.
/// </summary>
public class BHIAP
{
	private static BHIAP singleton;
	public static BHIAP Singleton
	{
		get
		{
			if (singleton == null)
			{
				singleton = new BHIAP();
			}
			return singleton;
		}
	}

	// Purchases waiting for the billing's answer, by product (store ID).
	private Dictionary<string, KeyValuePair<Action, Action<string>>> purchases = new Dictionary<string, KeyValuePair<Action, Action<string>>>();

	/// <summary>
	/// Registers the store's in-app items with the billing service.
	/// </summary>
	public void InitializeItems()
	{
		List<string> products = new List<string>();
		foreach (DaldeVelStoreItem item in DaldeVelStoreManager.Singleton.SectionItems)
		{
			if (item.Currency.Equals("iap"))
			{
				products.Add(item.StoreID);
			}
		}
		Billing.RequestProducts(products.ToArray());
	}

	/// <summary>
	/// Asks the billing service to sell the item; success when it is paid, fail with the billing's message otherwise.
	/// </summary>
	public void Purchase(DaldeVelStoreItem item, Action success, Action<string> fail)
	{
		purchases[item.StoreID] = new KeyValuePair<Action, Action<string>>(success, fail);
		Billing.Purchase(item.StoreID);
	}

	/// <summary>
	/// Called every frame by BHAPIBehaviour: ends the purchases the billing service has answered.
	/// </summary>
	public void Update()
	{
		string product;
		string error;
		while (Billing.NextResult(out product, out error))
		{
			KeyValuePair<Action, Action<string>> purchase = purchases[product];
			purchases.Remove(product);

			if (error == null)
			{
				purchase.Key();
			}
			else
			{
				Debug.Log("BHIAP purchase of " + product + " failed: " + error);
				purchase.Value(error);
			}
		}
	}
}
