// Stand-in for Parse.ParseCloud and ParseFacebookUtils (the Parse SDK is not part of this
// project): a cloud function runs in the in-memory backend (ParseBackend); Facebook, a sign-in
// service here, answers that nothing is linked: no user is linked with it and no Facebook account
// signs in or links.
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Parse
{
	public static class ParseCloud
	{
		public static Task<T> CallFunctionAsync<T>(string name, IDictionary<string, object> parameters)
		{
			return ParseBackend.Call<T>(name, parameters);
		}
	}

	public static class ParseFacebookUtils
	{
		public static bool IsLinked(ParseUser user) { return false; }
		public static Task<ParseUser> LogInAsync() { return Task.FromException<ParseUser>(NothingLinked()); }
		public static Task LinkAsync(ParseUser user) { return Task.FromException(NothingLinked()); }
		public static Task UnlinkAsync(ParseUser user) { return Task.FromException(NothingLinked()); }

		static ParseException NothingLinked() { return new ParseException(ParseException.ErrorCode.OtherCause, "No Facebook account is linked"); }
	}
}
