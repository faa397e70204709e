/*
 * Extension guards that throw on an invalid argument and otherwise return it unchanged, so a check
 * can sit inline in an assignment.
 */
using System;

namespace Syrinex.Direct
{
	public static class ThrowHelper
	{
		public static string ThrowIfNullOrEmpty(this string argument, string name)
		{
			// An empty string also raises ArgumentNullException, not ArgumentException.
			if (string.IsNullOrEmpty(argument))
			{
				throw new ArgumentNullException(name);
			}

			return argument;
		}

		public static T ThrowIfNull<T>(this T argument, string name) where T : class
		{
			if (argument == null)
			{
				throw new ArgumentNullException(name);
			}

			return argument;
		}

		public static int ThrowIfNegative(this int argument, string name)
		{
			// Zero passes here; ThrowIfNonPositive below rejects it as well.
			if (argument < 0)
			{
				throw new ArgumentOutOfRangeException(name);
			}

			return argument;
		}

		public static int ThrowIfNonPositive(this int argument, string name)
		{
			if (argument <= 0)
			{
				throw new ArgumentOutOfRangeException(name);
			}

			return argument;
		}

		public static Guid ThrowIfEmpty(this Guid id, string argumenName)
		{
			if(id == Guid.Empty)
			{
				// Unlike the other guards, this one passes a message and uses ArgumentException.
				throw new ArgumentException("Argument cannot be Guid.Empty", argumenName);
			}

			return id;
		}
	}
}
