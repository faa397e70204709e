using System;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Syrinex.Direct
{
	/// <summary>
	/// Represents an MultiDayLimit for at device level.  Note, this class was derived from 
	/// the current implementation of the daily limit.  Chances are, this object will be
	/// modified to account for multiple Maximum days past current, e.g., 30 days.  Chances
	/// are that this class will change within the results.  Those default of this object should 
	/// be immeialty accepted.
	/// </summary>
	[Serializable]
	[XmlType(Namespace=DirectNamespace.Direct)]
	[DebuggerDisplay("Days={Days}")]
	public class MultiDayAmountLimit: AmountLimit
	{
		/// <summary>
		/// Null means no limit; IsEmpty depends on this.
		/// </summary>
		private int? _Days;

		public MultiDayAmountLimit()
		{
		}

		public MultiDayAmountLimit(int? days, int precision)
			: base(precision)
		{
			this.Days = days;
		}

		public MultiDayAmountLimit(int? days, EvvaDex.Currency hard, EvvaDex.Currency soft)
			: base(hard, soft)
		{
			this.Days = days;
		}

		public int? Days
		{
			get { return _Days; }
			set
			{
				_Days = value;
			}
		}

		/// <summary>
		/// Nothing shown ever sets this, so it stays at zero.
		/// </summary>
		public static int MaxDays
		{
			get;
			private set;
		}

		/// <summary>
		/// Determines whether or not the daily limit is empty (think... the same as having a value of 0).
		/// </summary>
		public bool IsEmpty()
		{
			return !this.Days.HasValue;
		}

		/// <summary>
		/// Equality compares Days only; the inherited amounts are ignored, and GetHashCode is not
		/// overridden to match.
		/// </summary>
		public override bool Equals(object obj)
		{
			var o = obj as MultiDayAmountLimit;

			if (o != null)
			{
				return
					(Days == o.Days);
			}

			return false;
		}

		/// <summary>
		/// Copies two daily limits.  The copyNulls while control how nulls are processed during the copy process.  
		/// If it is true, nulls will be copied also, if the value is false nulls will be skipped with only the not 
		/// null values being copied.
		/// </summary>
		public void Copy(MultiDayAmountLimit other, bool copyNulls)
		{
			base.Copy(other, copyNulls);
			
			if (copyNulls)
			{
				// The null-coalescing is redundant; this always copies Days as is, null included.
				Days = other.Days ?? (int?)null;
			}
			else
			{
				// A null Days in other keeps the current value, so only set values overwrite.
				Days = other.Days ?? Days;
			}
		}

		public object Clone()
		{
			// Hard and Soft are cloned so the copy does not share the currency objects; a null
			// Hard or Soft stays null in the clone.
			var clone = new MultiDayAmountLimit(Days, Hard != null ? (EvvaDex.Currency)Hard.Clone() : null, Soft != null ? (EvvaDex.Currency)Soft.Clone() : null);
			return clone;
		}
	}
}
