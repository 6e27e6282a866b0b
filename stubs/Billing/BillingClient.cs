// Stand-in for the app store's billing service: every purchase answers unpaid unless a test's own
// call has asked it to pay.
using System;
using UnityEngine;

namespace Billing
{
    public static class BillingClient
    {
        private static bool paying;

        public static void PayForTest()
        {
            paying = true;
        }

        public static void Purchase(string productId, Action<string, bool> onResult)
        {
            Debug.Log("[Billing] " + productId + (paying ? " paid" : " unpaid"));
            onResult(productId, paying);
        }

        internal static void Reset()
        {
            paying = false;
        }
    }
}
