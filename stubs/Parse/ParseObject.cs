// Stand-in for Parse.ParseObject and ParseUser (the Parse SDK is not part of this project): a
// record of a class, its fields kept in memory (a missing key throws KeyNotFoundException); saving,
// signing up and logging in go to the in-memory backend (ParseBackend) and end as finished tasks.
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Parse
{
	public class ParseObject
	{
		internal Dictionary<string, object> fields = new Dictionary<string, object>();

		public ParseObject(string className) { ClassName = className; }

		public string ClassName { get; private set; }
		public string ObjectId { get; internal set; }

		public object this[string key]
		{
			get { return Get<object>(key); }
			set { fields[key] = value; }
		}

		public bool ContainsKey(string key) { return fields.ContainsKey(key); }

		public T Get<T>(string key)
		{
			if (!fields.TryGetValue(key, out object value)) throw new KeyNotFoundException("Key " + key + " not found");
			return (T)value;
		}

		public Task SaveAsync() { return ParseBackend.Save(this); }

		internal ParseObject Copy()
		{
			ParseObject copy = (ParseObject)MemberwiseClone();
			copy.fields = new Dictionary<string, object>(fields);
			return copy;
		}
	}

	public class ParseUser : ParseObject
	{
		public ParseUser() : base("_User") { }

		public static ParseUser CurrentUser { get; internal set; }

		public string Username { get { return Field("username"); } set { this["username"] = value; } }
		public string Email { get { return Field("email"); } set { this["email"] = value; } }
		public string Password { internal get { return Field("password"); } set { this["password"] = value; } }

		public Task SignUpAsync() { return ParseBackend.SignUp(this); }
		public static Task<ParseUser> LogInAsync(string username, string password) { return ParseBackend.LogIn(username, password); }
		public static void LogOut() { CurrentUser = null; }
		public static Task RequestPasswordResetAsync(string email) { return ParseBackend.RequestPasswordReset(email); }

		string Field(string key) { return ContainsKey(key) ? Get<string>(key) : null; }
	}
}
