/*
 * Holds a recognized amount, starting as name "Amount", not passed, score 0 and empty value, and
 * converts its text to Currency.
 */
using System;
using System.Diagnostics;

namespace Syrinex.Direct.Utility
{
	[Serializable]
	[System.Xml.Serialization.XmlType(Namespace = DirectNamespace.DirectUtil)]
	[DebuggerDisplay("Value={Value} Passed={Passed} Score={Score}")]
	public class CarLarAmount : CarLarField
	{
		public CarLarAmount()
		{
			Name = "Amount";
			Passed = false;
			Score = 0;
			Value = string.Empty;
		}

		#region ICloneable Members

		public override object Clone()
		{
			CarLarAmount clone = new CarLarAmount();
			clone.Name = this.Name;
			clone.Passed = this.Passed;
			clone.Score = this.Score;
			clone.Value = this.Value;
			return clone;
		}

		#endregion ICloneable Members

		public Syrinex.EvvaDex.Currency ToCurrency()
		{
			if (!string.IsNullOrEmpty(Value))
			{
				string s = Value;
				// Each "?" becomes 0 before parsing, so "12?.5?" gives 120.50. Text that TryParse
				// rejects leaves d at 0, and an empty or null Value throws instead.
				s = s.Replace("?", "0");
				double d = 0;
				double.TryParse(s, out d);
				return new Syrinex.EvvaDex.Currency(d);
			}
			else
				throw new System.NullReferenceException("Amount not set");

		}
	}
}
