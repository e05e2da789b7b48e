// Stand-in for Parse.ParseObject and ParseUser (the Parse SDK is not part of this project): a
// record of a class, its fields kept in memory; a missing key throws KeyNotFoundException.
using System.Collections.Generic;

namespace Parse
{
	public class ParseObject
	{
		readonly Dictionary<string, object> fields = new Dictionary<string, object>();

		public T Get<T>(string key)
		{
			if (!fields.TryGetValue(key, out object value)) throw new KeyNotFoundException("Key " + key + " not found");
			return (T)value;
		}
	}

	public class ParseUser : ParseObject
	{
	}
}
