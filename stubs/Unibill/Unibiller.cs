// Stand-in for Unibill's Unibiller: products from Resources/unibillInventory; nothing is ever paid here.
// unibillInventory.json: {"items":[{"id":"com.example.gold1","price":"$0.99","currency":"gold","amount":1000}]}
// (price is the shown price string; buying credits amount to the currency's balance).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityEngine;

public class PurchasableItem
{
	public string Id { get; internal set; }
	public string localizedPriceString { get; internal set; }
	/// <summary>The store receipt of the last purchase; null until bought.</summary>
	public string receipt { get; internal set; }
	internal string currency;
	internal decimal amount;
}

public static class Unibiller
{
	static PurchasableItem[] items = new PurchasableItem[0];
	static readonly Dictionary<string, int> purchaseCounts = new Dictionary<string, int>();
	static readonly Dictionary<string, decimal> balances = new Dictionary<string, decimal>();

	public static event Action<bool> onTransactionsRestored;
	public static event Action<PurchasableItem> onPurchaseCancelled;
	public static event Action<PurchasableItem> onPurchaseFailed;
	public static event Action<PurchasableItem> onPurchaseComplete;

	static Unibiller()
	{
		Engine.Resetting += () =>
		{
			Initialised = false;
			items = new PurchasableItem[0];
			purchaseCounts.Clear();
			balances.Clear();
			onTransactionsRestored = null;
			onPurchaseCancelled = null;
			onPurchaseFailed = null;
			onPurchaseComplete = null;
		};
	}

	public static bool Initialised { get; private set; }

	public static PurchasableItem[] AllPurchasableItems { get { return items; } }

	/// <summary>Reads the product list; a missing inventory gives no products.</summary>
	public static void Initialise()
	{
		var list = new List<PurchasableItem>();
		TextAsset asset = Resources.Load<TextAsset>("unibillInventory");
		if (asset != null)
		{
			using (JsonDocument doc = JsonDocument.Parse(asset.text))
				foreach (JsonElement e in doc.RootElement.GetProperty("items").EnumerateArray())
				{
					JsonElement v;
					list.Add(new PurchasableItem
					{
						Id = e.GetProperty("id").GetString(),
						localizedPriceString = e.TryGetProperty("price", out v) ? v.GetString() : "",
						currency = e.TryGetProperty("currency", out v) ? v.GetString() : null,
						amount = e.TryGetProperty("amount", out v) ? v.GetDecimal() : 0m,
					});
				}
		}
		items = list.ToArray();
		Initialised = true;
	}

	public static PurchasableItem GetPurchasableItemById(string id)
	{
		return items.FirstOrDefault(i => i.Id == id);
	}

	/// <summary>No payment can be made here: the purchase fails.</summary>
	public static void initiatePurchase(PurchasableItem item, string developerPayload = "")
	{
		if (onPurchaseFailed != null) onPurchaseFailed(item);
	}

	/// <summary>Restores succeed and find nothing new; onTransactionsRestored(true).</summary>
	public static void restoreTransactions()
	{
		if (onTransactionsRestored != null) onTransactionsRestored(true);
	}

	public static int GetPurchaseCount(PurchasableItem item)
	{
		int count;
		return item != null && purchaseCounts.TryGetValue(item.Id, out count) ? count : 0;
	}

	public static decimal GetCurrencyBalance(string currencyId)
	{
		decimal balance;
		return balances.TryGetValue(currencyId, out balance) ? balance : 0m;
	}

	/// <summary>Takes amount from the currency's balance if it holds that much.</summary>
	public static bool DebitBalance(string currencyId, decimal amount)
	{
		decimal balance = GetCurrencyBalance(currencyId);
		if (amount < 0m || balance < amount) return false;
		balances[currencyId] = balance - amount;
		return true;
	}

	/// <summary>Test-only hook: marks the product bought with this receipt, credits its currency and raises onPurchaseComplete.</summary>
	public static void TestOnlyMarkBought(string productId, string receipt)
	{
		PurchasableItem item = GetPurchasableItemById(productId);
		if (item == null) throw new ArgumentException("Unknown product " + productId);
		item.receipt = receipt;
		purchaseCounts[item.Id] = GetPurchaseCount(item) + 1;
		if (item.currency != null) balances[item.currency] = GetCurrencyBalance(item.currency) + item.amount;
		if (onPurchaseComplete != null) onPurchaseComplete(item);
	}
}
