/*
 * Hard/soft pair of Currency amounts used for each limit in AmountLimits. Either value may be
 * null, and Copy and Clone carry nulls over or skip them as asked.
 */
using System;
using System.Diagnostics;
using System.Xml.Serialization;
using Syrinex.EvvaDex;

namespace Syrinex.Direct
{
    [Serializable, XmlType(Namespace = DirectNamespace.Direct), DebuggerDisplay("Hard={Hard}, Soft={Soft}")]
    public class AmountLimit : ICloneable
    {
        private Currency _Soft;
        private Currency _Hard;

        public AmountLimit()
        {
        }

        /// <summary>
        /// Sets both values to the Currency maximum at the given precision.
        /// </summary>
        public AmountLimit(int precision)
        {
            Hard = new Currency(0L, precision);
            Hard.Value = Hard.MaximumValue;
            Soft = new Currency(0L, precision);
            Soft.Value = Soft.MaximumValue;
        }

        public AmountLimit(Currency hard, Currency soft)
        {
            Hard = hard;
            Soft = soft;
        }

        /// <summary>
        /// Max uses the default Currency precision, and its Hard and Soft refer to the same
        /// Currency object.
        /// </summary>
        static AmountLimit()
        {
            Currency max = new Currency(0L);
            max.Value = max.MaximumValue;
            Max = new AmountLimit(max, max);
        }

        public Currency Hard
        {
            get { return _Hard; }
            set { _Hard = value; }
        }

        public Currency Soft
        {
            get { return _Soft; }
            set { _Soft = value; }
        }

        public static AmountLimit Max { get; private set; }


        /// <summary>
        /// Checks if both the soft and hard limits are none
        /// </summary>
        public bool IsEmpty()
        {
            return Hard == null && Soft == null;
        }

        /// <summary>
        /// Compares Hard and Soft with Currency's == operator. A null or non-AmountLimit argument
        /// gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            AmountLimit x = obj as AmountLimit;
            return x != null && (Hard == x.Hard && Soft == x.Soft);
        }

        /// <summary>
        /// With copyNulls true, other's values replace these, nulls included. Otherwise a null in
        /// other keeps the current value: e.g. other Hard null and Soft 50 with copyNulls false
        /// changes only Soft.
        /// </summary>
        public void Copy(AmountLimit other, bool copyNulls) 
        {
            if (copyNulls)
            {
                Hard = other.Hard != null ? (Currency)other.Hard.Clone() : null;
                Soft = other.Soft != null ? (Currency)other.Soft.Clone() : null;
            }
            else
            {
                Hard = other.Hard != null ? (Currency)other.Hard.Clone() : Hard;
                Soft = other.Soft != null ? (Currency)other.Soft.Clone() : Soft;
            }
        }

        public object Clone()
        {
            // Hard or Soft may be null; a null value stays null in the clone.
            AmountLimit clone = new AmountLimit(Hard != null ? (Currency)Hard.Clone() : null, Soft != null ? (Currency)Soft.Clone() : null);
            return clone;
        }
    }
}
