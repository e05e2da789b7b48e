using UnityEngine;
using System.Collections;

public partial class GlobalControl : MonoBehaviour
{
	//Wait until the menu is free, then show the special offer
	public IEnumerator ShowSpecialOffer(CustomPushData pushData)
	{
		string offerMessage = pushData.message;

		while(!(CURRENTGAMEMODE == GameMode.Menu && !popUpActive && !loginInitialisation))
			yield return new WaitForSeconds(2.5f);

		yield return new WaitForSeconds(0.25f);

		menuInterface.ShowDialoguePopup(SHOPGIRLNAME, offerMessage, "SPECIAL OFFER", "Press Okay to Exit", false, "OKAY", "", "", "", "shopgirl");
	}

	//Wait until the menu is free, then issue the items of the support ticket once
	public IEnumerator ProcessSupportTicket(CustomPushData pushData)
	{
		if(debugDisplay) Debug.Log(" Support Ticket Received, waiting to issue");

		while(!(CURRENTGAMEMODE == GameMode.Menu && !popUpActive && !loginInitialisation))
			yield return new WaitForSeconds(2.5f);

		if(debugDisplay) Debug.Log(" Processing Suppor Ticket");

		if(!Player.Instance.extraData.ContainsKey(pushData.name))
		{
			Player.Instance.extraData[pushData.name] = 1;
			menuInterface.ShowDialoguePopup(SHOPGIRLNAME, pushData.message, "SUPPORT TICKET PROCESSED", "Okay", false, "OKAY", "", "", "", "shopgirl");

			if(pushData.ids != null)
			{
				foreach(int ticketID in pushData.ids)
				{
					if(ticketID <= TRANSACTIONITEMS.Length && ticketID >= 1)
					{
						int itemIndex = ticketID - 1;
						if(debugDisplay) Debug.Log(" Ticket processed for " + itemIndex);

						TransactionItem transactionItem = TRANSACTIONITEMS[itemIndex];
						if(transactionItem != null)
							RegisterTransactionItem(transactionItem);
					}
				}
			}
		}
	}
}
