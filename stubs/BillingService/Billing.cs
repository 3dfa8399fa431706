// Stand-in for the in-app billing service behind OpenIABManager: no store and no payment. It starts with the
// items it is given and answers every purchase unpaid, with its reason, unless a test's own call lets it take
// payment (acceptsPayment, visible to the tests alone).
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Tests")]

namespace BillingService
{
	public static class Billing
	{
		private static HashSet<string> items;
		internal static bool acceptsPayment;

		public static void Start(string[] skus, Action<string> onFailed)
		{
			if (skus.Length == 0)
			{
				onFailed("no items to sell");
				return;
			}
			items = new HashSet<string>(skus);
			Console.WriteLine("[billing] started with " + skus.Length + " items");
		}

		public static void Purchase(string sku, Action<string> onSuccess, Action<string> onFailure)
		{
			if (items == null)
			{
				onFailure("billing not started");
			}
			else if (!items.Contains(sku))
			{
				onFailure("unknown item " + sku);
			}
			else if (!acceptsPayment)
			{
				Console.WriteLine("[billing] " + sku + ": not paid");
				onFailure("payment not made");
			}
			else
			{
				Console.WriteLine("[billing] " + sku + " bought");
				onSuccess(sku);
			}
		}
	}
}
