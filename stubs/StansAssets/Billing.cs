// Stand-in for Google Play billing (the Stan's Assets AndroidInAppPurchaseManager): connecting and
// reading product details succeed with an empty inventory, and every purchase answers unpaid. Only a
// test's own code may put a paid purchase into Client.Inventory.Purchases.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GooglePurchaseTemplate
{
	public string SKU;
	public string OriginalJson;
}

public class GoogleInventory
{
	public List<GooglePurchaseTemplate> Purchases = new List<GooglePurchaseTemplate>();
}

public class BillingResult
{
	public BillingResult(bool isSuccess, GooglePurchaseTemplate purchase = null)
	{
		IsSuccess = isSuccess;
		Purchase = purchase;
	}

	public bool IsSuccess { get; private set; }
	public GooglePurchaseTemplate Purchase { get; private set; }
}

public class AndroidInAppPurchaseManager
{
	public static event Action<BillingResult> ActionProductPurchased = delegate { };
	public static event Action<BillingResult> ActionProductConsumed = delegate { };
	public static event Action<BillingResult> ActionBillingSetupFinished = delegate { };
	public static event Action<BillingResult> ActionRetrieveProducsFinished = delegate { };

	public static readonly AndroidInAppPurchaseManager Client = new AndroidInAppPurchaseManager();

	public GoogleInventory Inventory = new GoogleInventory();
	public List<string> products = new List<string>();

	public void AddProduct(string sku) { products.Add(sku); }

	public void Connect(string base64PublicKey)
	{
		Debug.Log("[Billing] connected");
		ActionBillingSetupFinished(new BillingResult(true));
	}

	public void RetrieveProducDetails()
	{
		ActionRetrieveProducsFinished(new BillingResult(true));
	}

	/// <summary>Answers unpaid: nothing is charged and nothing enters the inventory.</summary>
	public void Purchase(string sku)
	{
		Debug.Log("[Billing] purchase " + sku + " : unpaid");
		ActionProductPurchased(new BillingResult(false, new GooglePurchaseTemplate { SKU = sku }));
	}

	public void Consume(string sku)
	{
		GooglePurchaseTemplate purchase = Inventory.Purchases.Find(p => p.SKU == sku);
		Inventory.Purchases.Remove(purchase);
		ActionProductConsumed(new BillingResult(purchase != null, purchase));
	}
}
