/*
 * Static front for all backend work: every call forwards to a single IServer, a ParseWrapper
 * created once by Init, which the static constructor runs on first use. It also offers a blocking
 * reachability test. A shared error handler logs Parse errors and resets download and promo states
 * after a failure.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
#pragma warning disable 168

public class Server
{
	private const string _SERVER_ADDRESS = "www.google.com";
	private static IServer _interface;
	
	static Server()
	{
		//	Instantiate the Thread Manager to make sure our dispatch queue is active and invoke ID is correct
		//	if others access the server first.
		Init();
	}
	
	public static void Init()
	{
		//	Instantiate the Thread Manager to make sure our dispatch queue is active and invoke ID is correct.
		ThreadManager.Init();

		// Repeat calls still re-run ThreadManager.Init but keep the existing wrapper.
		if(_interface != null)
		{
			return;
		}

		_interface = new ParseWrapper();
	}
	
	public static void FetchParseObject(string className, string field, string value, Action<Parse.ParseObject> callback)
	{
		_interface.FetchParseObject(className, field, value, callback);
	}
	
	public static void CountParseObject<T>(string className, string field, T value, Action<int> callback)
	{
		_interface.CountParseObject<T>(className, field, value, callback);
	}
	
	public static void SaveParseObject(Parse.ParseObject parseObject, Action callback = null)
	{
		// Without a callback the one-argument overload is used, so the wrapper is never handed a
		// null callback here.
		if(callback != null)
		{
			_interface.SaveParseObject(parseObject, callback);
		}
		else
		{
			_interface.SaveParseObject(parseObject);
		}
	}
	
	public static void SaveServerUser(Parse.ParseUser serverUser, Action callback = null)
	{
		_interface.SaveServerUser(serverUser, callback);
	}
	
	public static Parse.ParseUser FetchCurrentUser()
	{ 
		return _interface.FetchCurrentUser();
	}
	
	public static void LoginUser(string username, string password, Action callback)
	{
		_interface.LoginUser(username, password, callback);
	}
	
	public static void LogoutUser(Action callback = null)
	{
		_interface.LogoutUser(callback);
	}
	
	public static void SignUpUser(Parse.ParseUser parseUser, Action callback)
	{
		_interface.SignUpUser(parseUser, callback);
	}
	
	public static void RequestPasswordReset(string email)
	{
		_interface.RequestPasswordReset(email);
	}
	
	public static bool IsLinkedWithFacebook(Parse.ParseUser parseUser)
	{
		return _interface.IsLinkedWithFacebook(parseUser);
	}
	
	public static void SignUpWithFacebook(Action callback)
	{
		_interface.SignUpWithFacebook(callback);
	}
	
	public static void LinkFacebookWithUser(Parse.ParseUser parseUser, Action callback)
	{
		_interface.LinkFacebookWithUser(parseUser, callback);
	}
	
	public static void UnLinkFacebookWithUser(Parse.ParseUser parseUser, Action callback)
	{
		_interface.UnLinkFacebookWithUser(parseUser, callback);
	}

	public static void ServerCall(string functionName, IDictionary<string, object> dict, Action callback)
	{
		_interface.ServerCall(functionName, dict, callback);
	}
	
	/// <summary>
	/// The callback type picks the overload. PromoCode uses this one to receive the returned object
	/// for RedeemCode, and the Action overload for ConsumeCode.
	/// </summary>
	public static void ServerCall(string functionName, IDictionary<string, object> dict, Action<Parse.ParseObject> callback)
	{
		_interface.ServerCall(functionName, dict, callback);
	}
	
	public static bool IsReachable
	{
		get
		{
			try
			{
				//Timeout Wait Time
				int waitLimit = 0;

				//Get Host IP Address
				string hostIp = System.Net.Dns.GetHostEntry(_SERVER_ADDRESS).AddressList[0].ToString();


				Debug.Log("ServerHandler: Attempting to ping: " + hostIp);
				//Create a ping opject here
				Ping ping = new Ping(hostIp);

				// Blocks the calling thread, polling every 10 ms for at most 400 rounds, about
				// four seconds. The result is only whether the ping finished in that time, not its
				// round-trip time.
				for(; !ping.isDone && waitLimit < 400; ++waitLimit)
				{
					System.Threading.Thread.Sleep(10);
				}
				Debug.Log("ServerHandler: " + (ping.isDone ? "Server Is Reachable" : "Server Not Reachable"));

				return ping.isDone;
			}
			catch(Exception exception)
			{
				Debug.Log("ServerHandler: Exception: " + exception);
				// Any failure counts as unreachable, such as a name that can't be resolved or an
				// empty address list.
				return false;
			}
		}
	}
	
	public static void Exception(AggregateException exception, Action callback = null)
	{
		Debug.Log("Server: Exception received.");

		for(int i = 0; i < exception.InnerExceptions.Count; ++i)
		{
			// Each inner exception is treated as a ParseException. Messages are matched by
			// substring in the order below, and only the first match is logged.
			Parse.ParseException error = (Parse.ParseException)exception.InnerExceptions[i];
			
			Debug.Log("Parse Error message: " + error.Message);
			Debug.Log("Parse Error code: " + error.Code);

			if(error.Message.Contains("Could not resolve host: api.parse.com"))
			{
				Debug.Log("Could not resolve host - Application has lost internet connectivity.");
			}
			else if(error.Message.Contains("404 Not Found"))
			{
				Debug.Log("404 Not Found - Object not on the server?");
			}
			else if(error.Message.Contains("400 Bad Request"))
			{
				Debug.Log("400 Bad Request - Object not on the server?");
			}
			else if(error.Message.Contains("Invalid response from server"))
			{
				Debug.Log("Invalid response from server");
			}
			else
			{
				Debug.Log("Unknown error occurred.");
			}
		}
		if(AssetLibrary._downloadMessage != null)
		AssetLibrary._downloadMessage("Download Failed, Check Net Connection");

		// A pending promo redemption is moved to Invalid. Through the PromoCode setter, this
		// clears its timeout and shows the no-match message.
		if(PromoCode.ValidationResponse == PromoCode.ValidationResponseType.CheckActivity)
				PromoCode.ValidationResponse = PromoCode.ValidationResponseType.Invalid;
	}
}
