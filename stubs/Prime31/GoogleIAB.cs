// Stand-in for Prime31's GoogleIAB plugin (Google Play billing is not part of this project): the
// system calls log what they would start, and a purchase is never paid: the platform answers
// that it failed, unless a test's own call has set purchasesSucceed.
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

[assembly: InternalsVisibleTo("Game.Tests")]

public static class GoogleIAB
{
	public static void init(string publicKey) { Debug.Log("GoogleIAB.init"); }

	public static void purchaseProduct(string sku)
	{
		Debug.Log("GoogleIAB.purchaseProduct: " + sku);
		if (GoogleIABManager.purchasesSucceed) GoogleIABManager.Succeeded(sku);
		else GoogleIABManager.Failed("unpaid");
	}
}

// The platform's answers to a purchase: the product bought, or why it failed.
public static class GoogleIABManager
{
	public static event Action<string> purchaseSucceededEvent;
	public static event Action<string> purchaseFailedEvent;
	internal static bool purchasesSucceed;

	internal static void Succeeded(string sku) { if (purchaseSucceededEvent != null) purchaseSucceededEvent(sku); }
	internal static void Failed(string error) { if (purchaseFailedEvent != null) purchaseFailedEvent(error); }
}
