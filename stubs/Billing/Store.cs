// Stand-in for the app store's billing service (in-app purchases): nothing is paid for, so a restore
// finds nothing; only a test's own call may record a paid product.
using System;
using System.Collections.Generic;

namespace Billing
{
    public static class Store
    {
        static readonly List<string> Paid = new List<string>();

        /// <summary>Records a product as paid for (tests only); null forgets them all.</summary>
        public static void SetPaid(string productId)
        {
            if (productId == null) Paid.Clear();
            else Paid.Add(productId);
        }

        /// <summary>Answers the products paid for on this account.</summary>
        public static void RestoreTransactions(Action<string[]> callback)
        {
            StandIn.Engine.Trace("billing", "restore: " + (Paid.Count == 0 ? "no purchases" : string.Join(", ", Paid)));
            callback(Paid.ToArray());
        }
    }
}
