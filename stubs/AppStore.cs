// Stand-in for the app store's billing service: a small price catalogue, purchases and restores that
// print one line each. It answers unpaid by default.
using System;
using System.Collections.Generic;

namespace AppStore
{
	public static class Store
	{
		// The store's own catalogue.
		private static readonly Dictionary<string, string> sPrices = new Dictionary<string, string>
		{
			{ "sudoku_hint_5", "$ 0.99" },
			{ "sudoku_hint_15", "$ 1.99" },
			{ "sudoku_hint_unlimit", "$ 4.99" },
			{ "sudoku_no_ads", "$ 1.99" }
		};

		private static readonly List<string> sProducts = new List<string>();
		private static readonly Dictionary<string, bool> sConsumable = new Dictionary<string, bool>();
		private static readonly HashSet<string> sOwned = new HashSet<string>();

		// Only an in-process SetPaying(true) call turns paying on; no setting, variable or file does.
		private static bool sPaying = false;

		public static void SetPaying(bool bPaying)
		{
			sPaying = bPaying;
		}

		public static void AddProduct(string productId, bool bConsumable)
		{
			if (!sProducts.Contains(productId))
				sProducts.Add(productId);
			sConsumable[productId] = bConsumable;
		}

		public static string GetPrice(string productId)
		{
			string price;
			if (productId != null && sPrices.TryGetValue(productId, out price))
				return price;
			return string.Empty;
		}

		public static void Purchase(string productId, Action<bool> onResult)
		{
			bool paid = sPaying;
			bool consumable;
			if (paid && sConsumable.TryGetValue(productId, out consumable) && !consumable)
				sOwned.Add(productId);

			Console.WriteLine("[store] purchase " + productId + ": " + (paid ? "paid" : "not paid"));
			if (onResult != null)
				onResult(paid);
		}

		public static void Restore(Action<string[]> onResult)
		{
			List<string> owned = new List<string>();
			if (sPaying)
			{
				foreach (string productId in sProducts)
				{
					if (sOwned.Contains(productId))
						owned.Add(productId);
				}
			}

			Console.WriteLine("[store] restore: " + owned.Count + " owned");
			if (onResult != null)
				onResult(owned.ToArray());
		}
	}
}
