// Stand-in for the Parse backend (its servers, not part of this project): the records of each
// class kept in memory, the users (user names are unique; logging in needs the password), and the
// game's two cloud functions: RedeemCode answers the record of the class named whose key field
// holds the value, unless it is consumed, and ConsumeCode consumes it, noting the device. The
// setting PARSE_PROMO_CODES adds Promo records, "CODE=id,id" apart by ";" (Code holds the code,
// RedeemIds the ids). A call that fails ends with a ParseException.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;

namespace Parse
{
	internal static class ParseBackend
	{
		static readonly Dictionary<string, List<ParseObject>> classes = ReadPromoCodes(Environment.GetEnvironmentVariable("PARSE_PROMO_CODES"));
		static int lastId;

		internal static Task Save(ParseObject record)
		{
			if (record.ObjectId == null) record.ObjectId = (++lastId).ToString("x8");
			List<ParseObject> records = Records(record.ClassName);
			records.RemoveAll(kept => kept.ObjectId == record.ObjectId);
			records.Add(record.Copy());
			return Task.CompletedTask;
		}

		internal static List<ParseObject> Find(string className, Predicate<ParseObject> match)
		{
			return Records(className).FindAll(match).ConvertAll(record => record.Copy());
		}

		internal static Task SignUp(ParseUser user)
		{
			if (Records("_User").Exists(kept => (string)kept.fields["username"] == user.Username))
				return Task.FromException(new ParseException(ParseException.ErrorCode.UsernameTaken, "Username " + user.Username + " already taken"));
			Save(user);
			ParseUser.CurrentUser = user;
			return Task.CompletedTask;
		}

		internal static Task<ParseUser> LogIn(string username, string password)
		{
			ParseObject kept = Records("_User").Find(record => (string)record.fields["username"] == username && (string)record.fields["password"] == password);
			if (kept == null) return Task.FromException<ParseUser>(new ParseException(ParseException.ErrorCode.ObjectNotFound, "invalid login parameters"));
			ParseUser user = new ParseUser { ObjectId = kept.ObjectId };
			user.fields = new Dictionary<string, object>(kept.fields);
			ParseUser.CurrentUser = user;
			return Task.FromResult(user);
		}

		internal static Task RequestPasswordReset(string email)
		{
			if (!Records("_User").Exists(record => record.fields.TryGetValue("email", out object kept) && (string)kept == email))
				return Task.FromException(new ParseException(ParseException.ErrorCode.ObjectNotFound, "no user found with email " + email));
			Debug.Log("Parse: password reset email sent to " + email);
			return Task.CompletedTask;
		}

		internal static Task<T> Call<T>(string name, IDictionary<string, object> parameters)
		{
			if (name != "RedeemCode" && name != "ConsumeCode")
				return Task.FromException<T>(new ParseException(ParseException.ErrorCode.OtherCause, "Invalid function: " + name));
			ParseObject record = Records((string)parameters["Class"]).Find(kept => Equals(kept.fields[(string)parameters["Key"]], parameters["Value"]) && !kept.ContainsKey("Consumed"));
			if (record == null) return Task.FromException<T>(new ParseException(ParseException.ErrorCode.ObjectNotFound, "404 Not Found"));
			if (name == "ConsumeCode")
			{
				record["Consumed"] = true;
				record["RedemptionDeviceId"] = parameters["RedemptionDeviceId"];
			}
			return Task.FromResult((T)(object)record.Copy());
		}

		static List<ParseObject> Records(string className)
		{
			if (!classes.TryGetValue(className, out List<ParseObject> records)) classes[className] = records = new List<ParseObject>();
			return records;
		}

		static Dictionary<string, List<ParseObject>> ReadPromoCodes(string setting)
		{
			List<ParseObject> promos = new List<ParseObject>();
			foreach (string entry in (setting ?? "").Split(';', StringSplitOptions.RemoveEmptyEntries))
			{
				string[] part = entry.Split('=');
				ParseObject promo = new ParseObject("Promo") { ObjectId = "promo" + promos.Count };
				promo["Code"] = part[0].Trim();
				promo["RedeemIds"] = new List<int>(Array.ConvertAll(part[1].Split(','), int.Parse));
				promos.Add(promo);
			}
			return new Dictionary<string, List<ParseObject>> { { "Promo", promos } };
		}
	}
}
