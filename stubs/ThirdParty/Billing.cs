// Stand-in for the platform's in-app billing service (Google Play / App Store): every purchase is answered unpaid on a later frame, unless a test sets Billing.Pays.
using System.Collections.Generic;

public static class Billing
{
	// Set only by a test: the player pays what he buys.
	public static bool Pays = false;

	static readonly List<string> s_Products = new List<string>();
	static readonly Queue<KeyValuePair<string, string>> s_Results = new Queue<KeyValuePair<string, string>>();

	// The products the app sells (ids registered in the store's console).
	public static void RequestProducts(string[] productIds)
	{
		s_Products.Clear();
		s_Products.AddRange(productIds);
	}

	public static void Purchase(string productId)
	{
		string error = !s_Products.Contains(productId) ? "unknown product " + productId : Pays ? null : "purchase not paid";
		s_Results.Enqueue(new KeyValuePair<string, string>(productId, error));
	}

	// The next answered purchase: its product and null when paid, else the error.
	public static bool NextResult(out string productId, out string error)
	{
		productId = null;
		error = null;
		if (s_Results.Count == 0) return false;
		KeyValuePair<string, string> result = s_Results.Dequeue();
		productId = result.Key;
		error = result.Value;
		return true;
	}
}
