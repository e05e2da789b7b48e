/*
 * Every call reports back through a callback except FetchCurrentUser and IsLinkedWithFacebook,
 * which answer at once, and the callback-less SaveParseObject and RequestPasswordReset, which give
 * no completion signal.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// The backend calls Server passes on; ParseWrapper makes them against Parse.
/// </summary>
public interface IServer
{
	void FetchParseObject(string className, string field, string value, Action<Parse.ParseObject> callback);
	void CountParseObject<T>(string className, string field, T value, Action<int> callback);
	void SaveParseObject(Parse.ParseObject parseObject);
	void SaveParseObject(Parse.ParseObject parseObject, Action callback);
	void SaveServerUser(Parse.ParseUser serverUser, Action callback);
	Parse.ParseUser FetchCurrentUser();
	void LoginUser(string username, string password, Action callback);
	void LogoutUser(Action callback);
	void SignUpUser(Parse.ParseUser parseUser, Action callback);
	void RequestPasswordReset(string email);
	bool IsLinkedWithFacebook(Parse.ParseUser parseUser);
	void SignUpWithFacebook(Action callback);
	void LinkFacebookWithUser(Parse.ParseUser parseUser, Action callback);
	void UnLinkFacebookWithUser(Parse.ParseUser parseUser, Action callback);
	/// <summary>
	/// Passing a bare null as the callback is ambiguous between the two ServerCall overloads; a
	/// typed null or a lambda with zero or one parameter picks one.
	/// </summary>
	void ServerCall(string functionName, IDictionary<string, object> dict, Action callback);
	void ServerCall(string functionName, IDictionary<string, object> dict, Action<Parse.ParseObject> callback);
}
