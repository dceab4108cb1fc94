// Stand-in for the app store's billing: every purchase is answered unpaid; only a test's own call may make it answer paid.
using UnityEngine;

public static class Billing
{
    static bool paid;

    public static void answerPaidInTest(bool value) => paid = value;

    public static bool purchase(string productId)
    {
        Debug.Log("Billing " + productId + ": " + (paid ? "paid" : "unpaid"));
        return paid;
    }
}
