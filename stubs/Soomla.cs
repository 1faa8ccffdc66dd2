// Stand-in for the Soomla store, the billing service: every purchase answers unpaid and nothing is
// given; a restore restores nothing. It logs and keeps what it was asked.
using System.Collections.Generic;
using UnityEngine;

namespace Soomla.Store
{
	public class VirtualItem
	{
		public readonly string ItemId;

		public VirtualItem(string itemId) { ItemId = itemId; }
	}

	public class StoreInventory
	{
		public static readonly List<string> refused = new List<string>();

		public static void BuyItem(string itemId)
		{
			Debug.Log("Billing stand-in: " + itemId + " is not paid for; nothing is given");
			refused.Add(itemId);
		}
	}

	public class SoomlaStore
	{
		public static int restoreRequests;

		public static void RestoreTransactions()
		{
			Debug.Log("Billing stand-in: no purchases to restore");
			restoreRequests++;
		}
	}
}
