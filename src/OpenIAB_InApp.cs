using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// In-app purchases through OpenIAB. The callback of the last purchase and of the last consume
/// are kept until the store answers; _instance is set in Awake.
/// </summary>
public class OpenIAB_InApp : MonoBehaviour
{
	[Tooltip("Identifiants (sku) des produits en vente")]
	public List<string> skus = new List<string>();

	private static OpenIAB_InApp _instance;
	private static Action<string, bool> _purchaseCallback;
	private static Action<string, bool> _consumeCallback;

	void Awake ()
	{
		_instance = this;
		OpenIAB.purchaseSucceededEvent += OnPurchaseSucceeded;
		OpenIAB.purchaseFailedEvent += OnPurchaseFailed;
		OpenIAB.consumePurchaseSucceededEvent += OnConsumeSucceeded;
		OpenIAB.consumePurchaseFailedEvent += OnConsumeFailed;
	}

	public static List<string> GetSkus ()
	{
		return _instance.skus;
	}

	public static void PurchaseProduct (string sku, Action<string, bool> callback, bool subscription)
	{
		_purchaseCallback = callback;
		if (subscription)
			OpenIAB.purchaseSubscription(sku);
		else
			OpenIAB.purchaseProduct(sku);
	}

	/// <summary>
	/// A consumed product can be bought again.
	/// </summary>
	public static void ConsumeProduct (string sku, Action<string, bool> callback)
	{
		_consumeCallback = callback;
		OpenIAB.consumeProduct(sku);
	}

	private static void OnPurchaseSucceeded (string sku)
	{
		_purchaseCallback(sku, true);
	}

	private static void OnPurchaseFailed (string sku, string error)
	{
		Debug.Log("Purchase " + sku + " failed: " + error);
		_purchaseCallback(sku, false);
	}

	private static void OnConsumeSucceeded (string sku)
	{
		_consumeCallback(sku, true);
	}

	private static void OnConsumeFailed (string sku, string error)
	{
		Debug.Log("Consume " + sku + " failed: " + error);
		_consumeCallback(sku, false);
	}
}
