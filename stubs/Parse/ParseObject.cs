// Stand-in for Parse.ParseObject and ParseUser (the Parse SDK is not part of this project): a
// record of a class, its fields kept in memory. Get<T> converts a stored value as the SDK does
// (a list of numbers read as an IList<int>, say); a missing key throws KeyNotFoundException.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace Parse
{
	public class ParseObject
	{
		readonly Dictionary<string, object> fields = new Dictionary<string, object>();

		public ParseObject(string className) { ClassName = className; }

		public string ClassName { get; private set; }

		public object this[string key]
		{
			get { return Get<object>(key); }
			set { fields[key] = value; }
		}

		public T Get<T>(string key)
		{
			if (!fields.TryGetValue(key, out object value)) throw new KeyNotFoundException("Key " + key + " not found");
			return (T)ConvertTo(value, typeof(T));
		}

		static object ConvertTo(object value, Type type)
		{
			if (value == null || type.IsInstanceOfType(value)) return value;
			if (type.IsGenericType && value is IEnumerable items && !(value is string))
			{
				Type definition = type.GetGenericTypeDefinition();
				if (definition == typeof(IList<>) || definition == typeof(List<>) || definition == typeof(IEnumerable<>) || definition == typeof(ICollection<>))
				{
					Type element = type.GetGenericArguments()[0];
					IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(element));
					foreach (object item in items) list.Add(ConvertTo(item, element));
					return list;
				}
			}
			if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(type)) return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
			throw new InvalidCastException("Cannot convert " + value.GetType() + " to " + type);
		}
	}

	public class ParseUser : ParseObject
	{
		public ParseUser() : base("_User") { }
	}
}
