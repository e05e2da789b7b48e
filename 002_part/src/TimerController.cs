using UnityEngine;

/// <summary>
/// The countdown overlay of a time-gated delivery (UI-Prefabs/TimerOverlay).
/// </summary>
[System.Serializable]
public class TimerController : MonoBehaviour
{
	// The overlay's time label
	public SpriteText countdownText;

	private StoreItem deliveryItem;
	private string deliveryKey;

	// Counts down to the item's delivery for the weapon the menu upgrades. A delivery not yet under
	// way starts now and takes interval minutes; the timegate gives the item when it is due
	public virtual void StartCountDown(StoreItem item, int interval)
	{
		MenuInterface menu = MenuInterface.selfReference;
		deliveryItem = item;
		deliveryKey = TimegateController.TimegateKey(item, menu.activeWeaponID);
		if(!Player.Instance.extraData.ContainsKey(deliveryKey))
		{
			Player.Instance.extraData[deliveryKey] = System.DateTime.UtcNow.AddMinutes(interval);
			Player.Save();
		}
		if(!menu.timegateController.isRunning)
			menu.timegateController.StartCheck();
		Update();
	}

	// The time left as minutes and seconds; once the item has arrived the overlay goes and the
	// screen shows the item as the player's if it is still the one selected
	public virtual void Update()
	{
		if(deliveryKey == null)
			return;
		if(!Player.Instance.extraData.ContainsKey(deliveryKey))
		{
			MenuInterface menu = MenuInterface.selfReference;
			deliveryKey = null;
			Destroy(gameObject);
			if(menu.activeTimegatePurchase == deliveryItem && menu.activeCountdown == gameObject)
			{
				menu.activeTimegatePurchase = null;
				menu.updateSimpleUpgradesInformation();
			}
			return;
		}
		System.TimeSpan left = (System.DateTime)Player.Instance.extraData[deliveryKey] - System.DateTime.UtcNow;
		if(left < System.TimeSpan.Zero)
			left = System.TimeSpan.Zero;
		countdownText.Text = (int)left.TotalMinutes + ":" + left.Seconds.ToString("00");
	}
}
