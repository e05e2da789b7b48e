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


    public virtual void Main()
    {
    }
}
