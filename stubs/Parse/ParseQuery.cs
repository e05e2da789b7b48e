// Stand-in for Parse.ParseQuery (the Parse SDK is not part of this project): the records of a
// class in the in-memory backend whose fields equal the values asked for.
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Parse
{
	public class ParseQuery<T> where T : ParseObject
	{
		readonly string className;
		readonly List<KeyValuePair<string, object>> equalTo = new List<KeyValuePair<string, object>>();

		public ParseQuery(string className) { this.className = className; }

		public ParseQuery<T> WhereEqualTo(string key, object value)
		{
			ParseQuery<T> query = new ParseQuery<T>(className);
			query.equalTo.AddRange(equalTo);
			query.equalTo.Add(new KeyValuePair<string, object>(key, value));
			return query;
		}


		public Task<int> CountAsync() { return Task.FromResult(Matches().Count); }

		public Task<T> FirstAsync()
		{
			List<T> found = Matches();
			if (found.Count == 0) return Task.FromException<T>(new ParseException(ParseException.ErrorCode.ObjectNotFound, "No results matched the query."));
			return Task.FromResult(found[0]);
		}

		List<T> Matches()
		{
			return ParseBackend.Find(className, record => equalTo.TrueForAll(pair => record.fields.TryGetValue(pair.Key, out object value) && Equals(value, pair.Value))).ConvertAll(record => (T)record);
		}
	}
}
