/*
 * Null-tolerant dictionary helpers: Add inserts or overwrites the key's value, Remove deletes only
 * an existing key, and both silently do nothing when the dictionary is null.
 */
using System.Collections.Generic;

namespace PelneTor.Atmosphere
{
	public static class DictionaryUtil
	{
		public static void Add<K, V>(Dictionary<K, V> dictionary, K key, V value)
		{
			if (dictionary != null)
			{
				if (dictionary.ContainsKey(key))
					dictionary[key] = value;
				else
					dictionary.Add(key, value);
			}
		}

		public static void Remove<K, V>(Dictionary<K, V> dictionary, K key)
		{
			if (dictionary != null)
			{
				if (dictionary.ContainsKey(key))
					dictionary.Remove(key);
			}
		}
	}
}
