// Stand-in for the store's billing plug-in: no store is reached. It answers unpaid: nothing is
// bought and nothing restored, unless a test's own call has added a product id to Bought.
using System;
using System.Collections.Generic;
using System.Linq;

namespace VoxelBusters.NativePlugins
{
	public static class Billing
	{
		public static readonly HashSet<string> Bought = new HashSet<string>();

		/// <summary>
		/// Answers with the product id and whether it has been bought.
		/// </summary>
		public static void BuyProduct(string productId, Action<string, bool> onFinished)
		{
			onFinished(productId, Bought.Contains(productId));
		}

		/// <summary>
		/// Answers with the ids of the products bought before.
		/// </summary>
		public static void RestorePurchases(Action<string[]> onFinished)
		{
			onFinished(Bought.ToArray());
		}
	}
}
