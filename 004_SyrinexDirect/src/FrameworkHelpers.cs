/*
 * Static helpers that read typed settings from a NameValueCollection and fall back to a default
 * when the key is absent or empty. They also offer small null and array checks and factory
 * shortcuts for pairs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.Specialized;

namespace Syrinex.Direct
{
	public class FrameworkHelpers
	{
		public static bool AnyNull(params object[] args)
		{
			// A bare AnyNull(null) binds null to args itself, so the call returns false rather
			// than true.
			if (args != null)
			{
				return args.Any(a => a == null);
			}

			return false;
		}

		public static bool TryParse(NameValueCollection col, string name, bool defaultValue)
		{
			bool val = defaultValue;

			// A missing key gives null, which Boolean.TryParse rejects, so absent and unparsable
			// values both return defaultValue; "True" and "false" parse regardless of case.
			if (!Boolean.TryParse(col[name], out val))
			{
				val = defaultValue;
			}

			return val;
		}

		public static int TryParse(NameValueCollection col, string name, int defaultValue)
		{
			int val = defaultValue;

			var sval = col[name];

			if (!string.IsNullOrEmpty(sval))
			{
				Int32.TryParse(sval, out val);
			}

			return val;
		}

		public static T TryParseEnum<T>(NameValueCollection col, string name, T defaultValue)
		{
			try
			{
				// Enum.Parse is case-sensitive here; a name it rejects throws, and the catch
				// returns defaultValue.
				if (!string.IsNullOrEmpty(col[name]))
				{
					return (T)System.Enum.Parse(typeof(T), col[name]);
				}
			}
			catch (Exception) { }

			return defaultValue;
		}

		public static string GetString(NameValueCollection col, string name, string defaultValue)
		{
			// An empty string counts as missing, so the default is returned for both.
			if (!string.IsNullOrEmpty(col[name]))
			{
				return col[name];
			}

			return defaultValue;
		}

		public class Path
		{
			public static string Combine(params string[] paths)
			{
				return "";
			}
		}

		public class Array
		{
			public static bool IsNullOrEmpty<T>(T[] array)
			{
				return (array == null || array.Length == 0);
			}
		}

		public class Enum
		{
			public static IEnumerable<T> GetTypes<T>()
			{
				// Aliased members share a value; each value is returned once.
				return System.Enum.GetNames(typeof(T)).Select(name => (T)System.Enum.Parse(typeof(T), name)).Distinct();
			}
		}

		public class KeyValuePair
		{
			public static KeyValuePair<TKey, TValue> New<TKey, TValue>(TKey key, TValue val)
			{
				return new KeyValuePair<TKey, TValue>(key, val);
			}
		}
	}

	public static class GenericPair
	{
		public static GenericPair<TKey, TValue> New<TKey, TValue>(TKey key, TValue val)
		{
			return new GenericPair<TKey, TValue>(key, val);
		}
	}
}
