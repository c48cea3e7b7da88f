// Stand-in for the platform app store / billing service that the game hands a purchase to
// (GameSDK.Pay for a top-up, IAP.UnityPurchaseProUpgrade for an in-app product). There is no
// store here, so a purchase is unpaid: Purchase answers with an empty receipt and nothing is
// charged or credited. Only a test's own call may set Paid; then Purchase issues a receipt, and
// Verify (the check a game server makes) accepts exactly the receipts issued in this process.
using System;
using System.Collections.Generic;

public static class AppStore
{
    /// <summary>
    /// Whether purchases are paid. False unless a test sets it; nothing else does.
    /// </summary>
    public static bool Paid = false;

    private static readonly object m_Lock = new object();
    private static readonly HashSet<string> m_aReceipt = new HashSet<string>();

    /// <summary>
    /// Buys sProduct (a product id or an amount). Returns the receipt "sProduct:token" when paid,
    /// otherwise an empty string.
    /// </summary>
    public static string Purchase(string sProduct)
    {
        if (!Paid)
        {
            return string.Empty;
        }
        string sReceipt = sProduct + ":" + Guid.NewGuid().ToString("N");
        lock (m_Lock)
        {
            m_aReceipt.Add(sReceipt);
        }
        return sReceipt;
    }

    /// <summary>
    /// True only for a receipt Purchase issued in this process.
    /// </summary>
    public static bool Verify(string sReceipt)
    {
        if (string.IsNullOrEmpty(sReceipt))
        {
            return false;
        }
        lock (m_Lock)
        {
            return m_aReceipt.Contains(sReceipt);
        }
    }
}
