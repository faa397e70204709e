/*
 * A named recognition result with a text value and a score; Passed comes from AnalysisResult.
 */
using System;
using System.Xml.Serialization;

namespace Syrinex.Direct.Utility
{
	[Serializable]
	[XmlType(Namespace = DirectNamespace.DirectUtil)]
	public class CarLarField : AnalysisResult, ICloneable
	{
		private string _name;
		private string _value;
		private double _score;

		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		public string Value
		{
			get { return _value; }
			set { _value = value; }
		}

		public double Score
		{
			get { return _score; }
			set { _score = value; }
		}

		public CarLarField()
		{
		}

		#region ICloneable Members

		/// <summary>
		/// Always creates a base CarLarField, so a subclass must override Clone to keep its own
		/// type, as CarLarAmount does.
		/// </summary>
		public virtual object Clone()
		{
			CarLarField clone = new CarLarField();
			clone.Name = this.Name;
			clone.Passed = this.Passed;
			clone.Score = this.Score;
			clone.Value = this.Value;
			return clone;
		}
		#endregion
	}
}
