/*
 * Validates and redeems promotional codes in three stages: a local checksum test, a local record
 * of codes already used, then server calls that return item ids and mark the code consumed. All
 * state is static. Each change to ValidationResponse pushes a message through _CodeResponse and
 * starts or ends a timeout that blocks new attempts.
 */
using System.Runtime.CompilerServices;
using CodeStage.AntiCheat.ObscuredTypes;
using Parse;
using UnityEngine;
using System.Collections.Generic;
using System;

using System.Collections;


public class PromoCode : MonoBehaviour
{
	private const int PRIME = 29;
	
	private static PromoCode _instance;
	/// <summary>
	/// Found in the scene on first use; the coroutines run on this instance.
	/// </summary>
	private static PromoCode Instance { get { return _instance ?? (_instance = FindObjectOfType<PromoCode>()); } }

	/// <summary>
	/// The letter O is left out, so a code containing it fails the table lookup. BuildTable gives A
	/// the value 1, P the value 15 and the digits 0 to 9 the values 26 to 35.
	/// </summary>
	private static string[] validCharacters = new string[] { "A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L", "M", "N", "P", "Q", "R", "S", "T", "U", "V", "W", "X", "Y", "Z", "0", "1", "2", "3", "4", "5", "6", "7", "8", "9" };
	private static bool showDialogue = true;
	private static Hashtable valueTable;
	public static Action<int[]> _ClaimItems{ get; set; }
	public static Action<string> _CodeResponse { get; set; }
	private static string codeToCheck;
	private static bool timeoutActive = false;
	private static float timeoutWait = 3f;
	public enum ValidationResponseType
	{
		None,
		Invalid,
		CheckActivity,
		Valid,
		Invalid_Format,
		Inactive,
		Claimed,
		CheckFormat,

	}
	private static ValidationResponseType validationResponse;
	public static ValidationResponseType ValidationResponse
	{
		get
		{
			return validationResponse;
		}
		set
		{
			validationResponse = value;
			// Only the two checking states start the timeout, and restarting by name stops an
			// earlier run first. Any other state clears timeoutActive, which ends a running
			// ManualTimeout on its next frame. _CodeResponse is invoked on every set, so it must
			// be assigned before the first change.
			if(value == ValidationResponseType.CheckActivity || value == ValidationResponseType.CheckFormat)
			{
				Instance.StopCoroutine("ManualTimeout");
				Instance.StartCoroutine("ManualTimeout");

			}
			else
			{
				timeoutActive = false;
			}
			_CodeResponse(ResponseMessage());
			
		}
	}
	private static string formattedCode
	{
		get; set;
	}
	static PromoCode()
	{
		BuildTable();
	}

	private static void BuildTable()
	{
		valueTable = new Hashtable();
		for(int i = 0; i < validCharacters.Length; i++)
		{
			valueTable.Add(validCharacters[i], i + 1);
		}
	}

	public static bool CheckCode(string code)
	{
		ValidationResponse = ValidationResponseType.CheckFormat;
		// Dashes, spaces and underscores are removed. What remains must be exactly 13 characters:
		// ten weighted characters and three check digits.
		string cleanCode = code.Replace("-", String.Empty).Replace(" ", String.Empty).Replace("_", String.Empty);
		string[] charArray = new string[cleanCode.Length];
		for(int i = 0; i < cleanCode.Length; i++)
		{
			charArray[i] = cleanCode[i].ToString();
		}
		if(charArray.Length != 13)
		{
			return false;
		}
		ulong intToCheck = 3;
		for(int charIndex = 0; charIndex < 10; charIndex ++)
		{
			object tableValue = valueTable[charArray[charIndex].ToUpper()];
			if(tableValue == null)
			{
				return false;
			}
			int charValue = (int)tableValue;
			// Each character value is weighted by PRIME and by its position plus 3. For example, A
			// at index 0 adds 1*29*3 = 87 to the starting 3.
			intToCheck += (ulong)charValue * PRIME * ((ulong)charIndex + 3UL);
		}
		UInt64 checkNumber = 0;
		UInt64 placeValue = 100;
		for(int charIndex = 10; charIndex < 13; charIndex ++)
		{
			int charValue;
			bool parseSuccess = Int32.TryParse(charArray[charIndex], out charValue);
			if(!parseSuccess)
			{
				return false;
			}
			// The three digits form a number from 0 to 999; for example, 1, 2, 3 gives 100+20+3 =
			// 123. The code passes when both sums agree modulo 999.
			checkNumber += (ulong)charValue * placeValue;
			placeValue = placeValue / 10;
		}
		if(Mathf.Abs(intToCheck%999) == Mathf.Abs(checkNumber%999))
		{
			FormatCode(cleanCode);
			return true;
		}
		else
		{
			return false;
		}
	}
	
	
	private static bool CheckUnclaimed(string code)
	{
		bool hasBeenUsed = ObscuredPrefs.GetBool("CodeUsed_" + code);
		if(hasBeenUsed)
		{
			ValidationResponse = ValidationResponseType.Claimed;
			return false;
		}
		return true;
	}

	private static void SetClaimed(string code)
	{
		Debug.Log(" Setting the code to used " + code);
		ObscuredPrefs.SetBool("CodeUsed_" + code, true);
	}
	
	private static void FormatCode(string code)
	{
		// Inserting at 9 before 4 keeps the first insert from shifting the second, so
		// ABCDEFGHJK123 becomes ABCD-EFGHJ-K123. This is the form CreatePromoRequest sends.
		formattedCode = code.Insert(9, "-");
		formattedCode = formattedCode.Insert(4, "-");
		formattedCode = formattedCode.ToUpper();
	}

	private static IDictionary<string, object> CreatePromoRequest(string code)
	{
		IDictionary<string, object> request = new Dictionary<string, object> 
		{{ "Class", "Promo"}, 
		 { "Key", "Code" }, 
		 { "Value", formattedCode },
		 { "RedemptionDeviceId", SystemInfo.deviceUniqueIdentifier }};
		
		return request;
	}
	
	public static void RedeemCode(string code)
	{
		// Attempts are ignored while a timeout runs or a server check is pending. A code that
		// fails the checksum is reported through InvalidFormat, which waits for the timeout
		// CheckCode started.
		if(!timeoutActive)
		{
			if(ValidationResponse != ValidationResponseType.CheckActivity)
			{
				if(CheckCode(code))
				{
					if(CheckUnclaimed(code))
					{
						IDictionary<string, object> request = CreatePromoRequest(code);
						ValidationResponse = ValidationResponseType.CheckActivity;
						Server.ServerCall("RedeemCode", request, ProcessResponse);
					}
				}
				else
				{
					Debug.LogWarning("Invalid Code Entered");
					Instance.StartCoroutine("InvalidFormat");
				}
			}
		}
	}

	private IEnumerator InvalidFormat()
	{
		while (timeoutActive)
		{
			yield return null;
		}
		ValidationResponse = ValidationResponseType.Invalid_Format;
	}
	
	public static void ProcessResponse(ParseObject parseObject)
	{
		string redeemedCode = parseObject.Get<string>("Code");
		// The code returned by the server is checked against the local record again before
		// anything is granted.
		if(PromoCode.CheckUnclaimed(redeemedCode))
		{
			// Items are granted only if a _ClaimItems handler is set. Only then is the code marked
			// used locally and consumed on the server, whose reply reaches ItemClaimed.
			IList<int> allIds = parseObject.Get<IList<int>>("RedeemIds");
			int[] allIdsArray = new int[allIds.Count];
			allIds.CopyTo(allIdsArray, 0);
			if(_ClaimItems != null)
			{
				_ClaimItems(allIdsArray);
			}
			else return;
			SetClaimed(redeemedCode);
			IDictionary<string, object> request = CreatePromoRequest(redeemedCode);
			Server.ServerCall("ConsumeCode", request, ItemClaimed);
		}
	}
	
	public static void ItemClaimed()
	{
		Debug.Log("Succesfully Claimed Items");
		ValidationResponse = ValidationResponseType.Valid;
	}
	
	public static string ResponseMessage()
	{
		string message = string.Empty;
		switch(ValidationResponse)
		{
		case ValidationResponseType.Invalid_Format:
			message = "Code Format is not valid.";
			break;
		case ValidationResponseType.Inactive:
			message = "Code is no longer available.";
			break;
		case ValidationResponseType.Invalid:
			message = "No matching code found.";
			break;
		case ValidationResponseType.Claimed:
			message = "Code has already been claimed.";
			break;
		case ValidationResponseType.CheckActivity:
		case ValidationResponseType.CheckFormat:
			message = "Checking Code Now, Please Wait...";
			break;
		case ValidationResponseType.Valid:
			message = "Code Successful.";
			break;
		case ValidationResponseType.None:
			message = string.Empty;
			break;
			
		}
		return message;
	}
	private IEnumerator ManualTimeout()
	{
		float timeOut = 0;
		// Counts frame time up to timeoutWait seconds, or stops sooner if a non-checking state
		// clears the flag.
		timeoutActive = true;
		while(timeoutActive && (timeOut <= timeoutWait))
		{
			timeOut +=  Time.deltaTime;
			yield return null;
		}
		timeoutActive = false;
	}
}
