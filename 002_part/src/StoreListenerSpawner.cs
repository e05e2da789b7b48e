using UnityEngine;

public class StoreListenerSpawner : MonoBehaviour {
    public StoreListenerSpawner()
    {
    }
    /// <summary>
    /// Product identifiers for the coin and cash purchase tiers.
    /// </summary>
    public static string[] skus = new string[] { "coinration", "coinmagazine", "coincrate", "coinapc", "coinconvoy", "coindrop", "cashration", "cashmagazine", "cashcrate", "cashapc", "cashconvoy", "cashdrop" };
    public static string AndroidKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";

    /// <summary>
    /// Starts Google in-app billing with AndroidKey; call before any purchase.
    /// </summary>
    public static void InitialisePurchasing()
    {
        GoogleIAB.init(AndroidKey);
    }

    private static bool listening;

    // At start the billing is set up, and its answers are listened to once for the program
    public virtual void Awake()
    {
        InitialisePurchasing();
        if (!listening)
        {
            listening = true;
            GoogleIABManager.purchaseSucceededEvent += OnPurchaseSucceeded;
            GoogleIABManager.purchaseFailedEvent += OnPurchaseFailed;
        }
    }

    // Buys one of the coin or cash packs through the platform's billing
    public static void PurchaseProduct(string sku)
    {
        GoogleIAB.purchaseProduct(sku);
    }

    // The platform took the payment: the pack's coins or prize money are the player's
    private static void OnPurchaseSucceeded(string sku)
    {
        GlobalControl.SELFREFERENCE.RegisterTransactionItem(GlobalControl.TRANSACTIONITEMS[System.Array.IndexOf(skus, sku)]);
        MenuInterface.selfReference.UpdateTabBar(true, true);
    }

    // No payment: nothing is credited, and the player is told
    private static void OnPurchaseFailed(string error)
    {
        MenuInterface.selfReference.ShowGenericPopup("The purchase could not be completed: " + error, "PURCHASE FAILED");
    }


    public virtual void Main()
    {
    }
}
