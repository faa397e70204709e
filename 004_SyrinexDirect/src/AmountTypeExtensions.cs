using System;
using Syrinex.Direct.Properties;

namespace Syrinex.Direct
{
	/// <summary>
	/// Provides some simple extension methods for enums, but NOT for database lookups.
	/// </summary>
	public static class AmountTypeExtensions
	{
		/// <param name="amt"><see cref="AmountType"/></param>
		/// <returns>English Language String Required</returns>
		public static string ToResourcedString(this AmountType amt)
		{
			switch (amt)
			{
				case AmountType.None:
					return Resources.AmountType_None;
				case AmountType.Debit:
					return Resources.AmountType_Debit;
				case AmountType.Credit:
					return Resources.AmountType_Credit;
				case AmountType.Both:
					return Resources.AmountType_Both;
				// A value with no resource falls back to the enum name, or to its number if it is
				// undefined.
				default:
					return amt.ToString();
			}
		}
	}
}
