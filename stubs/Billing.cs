// Stand-in for the app store's billing service. Every purchase answers unpaid; only a test's own call
// to AnswerPaid can make it answer paid, and Engine.Reset sets it back to unpaid.
using UnityEngine;

public static class Billing
{
    internal static bool paid;

    public static void AnswerPaid(bool value)
    {
        paid = value;
    }

    /// <summary>Asks the store to buy a product: true when it was paid.</summary>
    public static bool Purchase(string productId)
    {
        Debug.Log("Billing: " + productId + (paid ? " paid" : " not paid"));
        return paid;
    }
}
