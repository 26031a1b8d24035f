// Stand-in for the billing SDK. It reads the bundles from the game's inventory file
// (unibillInventory.json beside the game) and answers every purchase unpaid: nothing is ever charged
// or completed here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

public enum UnibillState { SUCCESS, SUCCESS_WITH_ERRORS, CRITICAL_ERROR }

public class PurchasableItem
{
	public string Id { get; private set; }
	public string name { get; private set; }
	public PurchasableItem(string id, string name) { Id = id; this.name = name; }
}

public class Unibiller
{
	public static event Action<UnibillState> onBillerReady;
	public static event Action<PurchasableItem> onPurchaseComplete;
	static readonly Dictionary<string, int> purchases = new Dictionary<string, int>();

	public static PurchasableItem[] AllPurchasableItems { get; private set; } = new PurchasableItem[0];

	internal static void Reset()
	{
		onBillerReady = null;
		onPurchaseComplete = null;
		purchases.Clear();
	}

	public static void Initialise()
	{
		UnibillState state = UnibillState.SUCCESS;
		try
		{
			string path = Path.Combine(AppContext.BaseDirectory, "unibillInventory.json");
			List<PurchasableItem> items = new List<PurchasableItem>();
			foreach (JsonElement e in JsonDocument.Parse(File.ReadAllText(path)).RootElement.GetProperty("items").EnumerateArray())
				items.Add(new PurchasableItem(e.GetProperty("id").GetString(), e.GetProperty("name").GetString()));
			AllPurchasableItems = items.ToArray();
		}
		catch (Exception e)
		{
			Debug.LogError("Billing inventory unreadable: " + e.Message);
			state = UnibillState.CRITICAL_ERROR;
		}
		if (onBillerReady != null) onBillerReady(state);
	}

	/// <summary>The store answers unpaid, so the purchase never completes.</summary>
	public static void initiatePurchase(PurchasableItem item)
	{
		Debug.Log("Purchase of " + item.Id + " not completed: unpaid");
	}

	public static int GetPurchaseCount(PurchasableItem item)
	{
		int count;
		return purchases.TryGetValue(item.Id, out count) ? count : 0;
	}
}
