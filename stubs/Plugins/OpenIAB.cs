// Stand-in for the OpenIAB in-app billing plug-in: no store and no payment. Every purchase is
// answered unpaid, unless a test's own call sets testPaid; consuming needs a bought product.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class OpenIAB
{
	// Set by a test only (never by the game or the example): purchases are then answered paid.
	public static bool testPaid;

	// Products bought and not consumed yet.
	public static List<string> owned = new List<string>();

	public static event Action<string> purchaseSucceededEvent;
	public static event Action<string, string> purchaseFailedEvent;
	public static event Action<string> consumePurchaseSucceededEvent;
	public static event Action<string, string> consumePurchaseFailedEvent;

	public static void purchaseProduct(string sku)
	{
		Purchase(sku, "product");
	}

	public static void purchaseSubscription(string sku)
	{
		Purchase(sku, "subscription");
	}

	private static void Purchase(string sku, string kind)
	{
		Debug.Log("OpenIAB: purchase " + kind + " " + sku + (testPaid ? ": paid" : ": not paid"));
		if (testPaid)
		{
			owned.Add(sku);
			if (purchaseSucceededEvent != null)
				purchaseSucceededEvent(sku);
		}
		else if (purchaseFailedEvent != null)
			purchaseFailedEvent(sku, "not paid");
	}

	public static void consumeProduct(string sku)
	{
		Debug.Log("OpenIAB: consume " + sku);
		if (owned.Remove(sku))
		{
			if (consumePurchaseSucceededEvent != null)
				consumePurchaseSucceededEvent(sku);
		}
		else if (consumePurchaseFailedEvent != null)
			consumePurchaseFailedEvent(sku, "not owned");
	}
}
