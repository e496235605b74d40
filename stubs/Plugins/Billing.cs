// Stand-in for the store's in-app billing: no store is reached; every purchase is answered unpaid unless a test has called PayNext
using UnityEngine;

public static class Billing
{
    static bool payNext;

    /// <summary>
    /// For a test only: the next purchase is answered paid.
    /// </summary>
    public static void PayNext()
    {
        payNext = true;
    }

    /// <summary>
    /// Answers at once: onResult(paid).
    /// </summary>
    public static void Purchase(string sku, System.Action<bool> onResult)
    {
        bool paid = payNext;
        payNext = false;
        Debug.Log("Billing: " + sku + (paid ? " paid" : " unpaid"));
        onResult(paid);
    }
}
