using System;
using System.Collections.Generic;

/// <summary>
/// The backend calls made against Parse.
/// </summary>
public class ParseWrapper : IServer
{
	public void FetchParseObject(string className, string field, string value, Action<Parse.ParseObject> callback)
	{
		throw new System.NotImplementedException("online");
	}

	public void CountParseObject<T>(string className, string field, T value, Action<int> callback)
	{
		throw new System.NotImplementedException("online");
	}

	public void SaveParseObject(Parse.ParseObject parseObject)
	{
		throw new System.NotImplementedException("online");
	}

	public void SaveParseObject(Parse.ParseObject parseObject, Action callback)
	{
		throw new System.NotImplementedException("online");
	}

	public void SaveServerUser(Parse.ParseUser serverUser, Action callback)
	{
		throw new System.NotImplementedException("online");
	}

	public Parse.ParseUser FetchCurrentUser()
	{
		throw new System.NotImplementedException("online");
	}

	public void LoginUser(string username, string password, Action callback)
	{
		throw new System.NotImplementedException("online");
	}

	public void LogoutUser(Action callback)
	{
		throw new System.NotImplementedException("online");
	}

	public void SignUpUser(Parse.ParseUser parseUser, Action callback)
	{
		throw new System.NotImplementedException("online");
	}

	public void RequestPasswordReset(string email)
	{
		throw new System.NotImplementedException("online");
	}

	public bool IsLinkedWithFacebook(Parse.ParseUser parseUser)
	{
		throw new System.NotImplementedException("online");
	}

	public void SignUpWithFacebook(Action callback)
	{
		throw new System.NotImplementedException("online");
	}

	public void LinkFacebookWithUser(Parse.ParseUser parseUser, Action callback)
	{
		throw new System.NotImplementedException("online");
	}

	public void UnLinkFacebookWithUser(Parse.ParseUser parseUser, Action callback)
	{
		throw new System.NotImplementedException("online");
	}

	public void ServerCall(string functionName, IDictionary<string, object> dict, Action callback)
	{
		throw new System.NotImplementedException("online");
	}

	public void ServerCall(string functionName, IDictionary<string, object> dict, Action<Parse.ParseObject> callback)
	{
		throw new System.NotImplementedException("online");
	}
}
