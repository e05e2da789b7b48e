/*
 * Each method starts a Parse task and attaches a continuation that hands the finished task to
 * Answer. ExecuteSynchronously runs that continuation where the task finished, which need not be
 * the main thread, so Answer only queues the real work through ThreadManager.Dispatch. LogoutUser
 * and the two lookups are the exceptions, finishing on the calling thread.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Parse;

/// <summary>
/// The backend calls made against Parse. Each call's answer comes back on the main thread
/// (ThreadManager): the callback with what it asked for, or the failure to Server.Exception.
/// </summary>
public class ParseWrapper : IServer
{
	public void FetchParseObject(string className, string field, string value, Action<Parse.ParseObject> callback)
	{
		Task<ParseObject> task = new ParseQuery<ParseObject>(className).WhereEqualTo(field, value).FirstAsync();
		// t.Result is read only inside the lambda, which Answer runs only when the task has not
		// faulted, so a failed query never reaches the callback.
		task.ContinueWith(t => Answer(t, () => callback(t.Result)), TaskContinuationOptions.ExecuteSynchronously);
	}

	public void CountParseObject<T>(string className, string field, T value, Action<int> callback)
	{
		Task<int> task = new ParseQuery<ParseObject>(className).WhereEqualTo(field, value).CountAsync();
		task.ContinueWith(t => Answer(t, () => callback(t.Result)), TaskContinuationOptions.ExecuteSynchronously);
	}

	public void SaveParseObject(Parse.ParseObject parseObject)
	{
		// A null callback makes Answer skip the success path, so a failed save still reaches
		// Server.Exception while a successful one is silent.
		SaveParseObject(parseObject, null);
	}

	public void SaveParseObject(Parse.ParseObject parseObject, Action callback)
	{
		parseObject.SaveAsync().ContinueWith(t => Answer(t, callback), TaskContinuationOptions.ExecuteSynchronously);
	}

	public void SaveServerUser(Parse.ParseUser serverUser, Action callback)
	{
		serverUser.SaveAsync().ContinueWith(t => Answer(t, callback), TaskContinuationOptions.ExecuteSynchronously);
	}

	public Parse.ParseUser FetchCurrentUser()
	{
		return ParseUser.CurrentUser;
	}

	public void LoginUser(string username, string password, Action callback)
	{
		ParseUser.LogInAsync(username, password).ContinueWith(t => Answer(t, callback), TaskContinuationOptions.ExecuteSynchronously);
	}

	public void LogoutUser(Action callback)
	{
		ParseUser.LogOut();
		// Logout is synchronous, so the callback runs at once on the calling thread rather than
		// through ThreadManager like the other answers.
		if(callback != null)
		{
			callback();
		}
	}

	public void SignUpUser(Parse.ParseUser parseUser, Action callback)
	{
		parseUser.SignUpAsync().ContinueWith(t => Answer(t, callback), TaskContinuationOptions.ExecuteSynchronously);
	}

	public void RequestPasswordReset(string email)
	{
		// There is no callback here: success goes unreported, and only a failure surfaces, through
		// Server.Exception.
		ParseUser.RequestPasswordResetAsync(email).ContinueWith(t => Answer(t, null), TaskContinuationOptions.ExecuteSynchronously);
	}

	public bool IsLinkedWithFacebook(Parse.ParseUser parseUser)
	{
		// A null user counts as not linked; the null test comes first, so
		// ParseFacebookUtils.IsLinked never receives null.
		return parseUser != null && ParseFacebookUtils.IsLinked(parseUser);
	}

	public void SignUpWithFacebook(Action callback)
	{
		ParseFacebookUtils.LogInAsync().ContinueWith(t => Answer(t, callback), TaskContinuationOptions.ExecuteSynchronously);
	}

	public void LinkFacebookWithUser(Parse.ParseUser parseUser, Action callback)
	{
		ParseFacebookUtils.LinkAsync(parseUser).ContinueWith(t => Answer(t, callback), TaskContinuationOptions.ExecuteSynchronously);
	}

	public void UnLinkFacebookWithUser(Parse.ParseUser parseUser, Action callback)
	{
		ParseFacebookUtils.UnlinkAsync(parseUser).ContinueWith(t => Answer(t, callback), TaskContinuationOptions.ExecuteSynchronously);
	}

	public void ServerCall(string functionName, IDictionary<string, object> dict, Action callback)
	{
		// The cloud function's result is requested as object and then dropped; only success or
		// failure reaches the caller.
		ParseCloud.CallFunctionAsync<object>(functionName, dict).ContinueWith(t => Answer(t, callback), TaskContinuationOptions.ExecuteSynchronously);
	}

	public void ServerCall(string functionName, IDictionary<string, object> dict, Action<Parse.ParseObject> callback)
	{
		Task<ParseObject> task = ParseCloud.CallFunctionAsync<ParseObject>(functionName, dict);
		// Unlike the overload above, this one types the cloud result as a ParseObject and passes
		// it to the callback.
		task.ContinueWith(t => Answer(t, () => callback(t.Result)), TaskContinuationOptions.ExecuteSynchronously);
	}

	//	A finished call answers on the main thread: a failed one goes to Server.Exception, else the callback (if any) runs.
	private static void Answer(Task task, Action callback)
	{
		ThreadManager.Dispatch(() =>
		{
			if(task.IsFaulted)
			{
				// task.Exception is the AggregateException wrapping the Parse error, not the Parse
				// exception itself.
				Server.Exception(task.Exception);
			}
			else if(callback != null)
			{
				callback();
			}
		});
	}
}
