/*
 * Holds the deposit, item, daily and multi-day limits, each a hard/soft pair, and writes them to
 * XML under New* element names and also under older single-value names. A static Max instance,
 * built once with every value at its maximum, is handed out only as a fresh deep clone, and
 * SetZeroAsMax fills zero values from it. Copy and Clone work limit by limit through the limit
 * types.
 */
using System;
using System.Diagnostics;
using System.Xml.Serialization;
using Syrinex.EvvaDex;

namespace Syrinex.Direct
{
    [Serializable, XmlType(Namespace = DirectNamespace.Direct), DebuggerDisplay("DepositLimit={DepositLimit} ItemLimit={ItemLimit} DailyLimit={DailyLimit} MultiDayAmountLimit={MultiDayAmountLimit}")]
    public class AmountLimits : ICloneable
    {
        /// <summary>
        /// Built once by the static constructor and read only through Max, which clones it.
        /// </summary>
        private static AmountLimits _Max;
        
        static AmountLimits()
        {
            Max = new AmountLimits(true);
        }

        public AmountLimits()
            : this(false)
        {
        }

        /// <summary>
        /// With useMax each limit's Hard and Soft start at the maximum Currency value, with item
        /// limits at the capture-item precision and the rest at deposit precision. Otherwise the
        /// parameterless constructors are used, which for AmountLimit leave both values null.
        /// </summary>
        public AmountLimits(bool useMax)
        {
            DepositLimit = useMax ? new AmountLimit(Deposit.DefaultPrecision) : new AmountLimit();
            ItemLimit = useMax ? new AmountLimit(CaptureItemBase.DefaultPrecision) : new AmountLimit();
            DailyLimit = useMax ? new AmountLimit(Deposit.DefaultPrecision) : new AmountLimit();
            MultiDayAmountLimit = useMax ? new MultiDayAmountLimit(31,Deposit.DefaultPrecision) : new MultiDayAmountLimit();
        }

        public bool IsEmpty()
        {
            return DailyLimit.IsEmpty() && ItemLimit.IsEmpty() && DepositLimit.IsEmpty() && MultiDayAmountLimit.IsEmpty();
        }

        /// <summary>
        /// Each Hard or Soft equal to zero, and a missing multi-day Days, takes the matching value
        /// from Max. Every read of Max builds a new clone, so the assigned values share no limit
        /// objects with the stored maximum.
        /// </summary>
        public void SetZeroAsMax()
        {
            if (DepositLimit.Hard == 0)
            {
                DepositLimit.Hard = Max.DepositLimit.Hard;
            }
            if (DepositLimit.Soft == 0)
            {
                DepositLimit.Soft = Max.DepositLimit.Soft;
            }
            if (ItemLimit.Hard == 0)
            {
                ItemLimit.Hard = Max.ItemLimit.Hard;
            }
            if (ItemLimit.Soft == 0)
            {
                ItemLimit.Soft = Max.ItemLimit.Soft;
            }
            if (DailyLimit.Hard == 0)
            {
                DailyLimit.Hard = Max.DailyLimit.Hard;
            }
            if (DailyLimit.Soft == 0)
            {
                DailyLimit.Soft = Max.DailyLimit.Soft;
            }
            if (MultiDayAmountLimit.Hard == 0)
            {
                MultiDayAmountLimit.Hard = Max.MultiDayAmountLimit.Hard;
            }
            if (MultiDayAmountLimit.Soft == 0)
            {
                MultiDayAmountLimit.Soft = Max.MultiDayAmountLimit.Soft;
            }
            if (!MultiDayAmountLimit.Days.HasValue)
            {
                MultiDayAmountLimit.Days = Max.MultiDayAmountLimit.Days;
            }
            
        }

        [XmlElement("NewDepositLimit")]
        public AmountLimit DepositLimit { get; set; }

        [XmlElement("NewItemLimit")]
        public AmountLimit ItemLimit { get; set; }

        [XmlElement("NewDailyLimit")]
        public AmountLimit DailyLimit { get; set; }

        [XmlElement("NewMultiDayAmountLimit")]
        public MultiDayAmountLimit MultiDayAmountLimit { get; set; }

        /// <summary>
        /// Legacy element: the getter writes the lower of Hard and Soft, and the empty setter drops
        /// it on deserialization, so only the New* elements are read back.
        /// </summary>
        [XmlElement("DepositLimit")]
        public Currency OldDepositLimit
        {
            set { }
            get { return ResolveOldLimit(DepositLimit); }
        }

        [XmlElement("DailyLimit")]
        public Currency OldDailyLimit
        {
            set { }
            get { return ResolveOldLimit(DailyLimit); }
        }


        [XmlElement("MultiDayAmountLimit")]
        public Currency OldMultiDayAmountLimit
        {
            set { }
            get { return ResolveOldLimit(MultiDayAmountLimit); }
        }


        [XmlElement("ItemLimit")]
        public Currency OldItemLimit
        {
            set { }
            get { return ResolveOldLimit(ItemLimit); }
        }

        /// <summary>
        /// True when the deposit or item limit has Hard above Soft, e.g. Hard 1000 and Soft 800.
        /// Daily and multi-day limits are not checked, and the setter discards input.
        /// </summary>
        [XmlElement("NonEnforced")]
        public bool NonEnforced
        {
            set { }
            get { return DepositLimit.Hard > DepositLimit.Soft || ItemLimit.Hard > ItemLimit.Soft; }
        }

        public static AmountLimits Max
        {
            get { return (AmountLimits)_Max.Clone(); }
            private set { _Max = value; }
        }

        /// <summary>
        /// other and its four limits are dereferenced with no null check. With copyNulls false, a
        /// null in other leaves this object's value as it was.
        /// </summary>
        public virtual void Copy(AmountLimits other, bool copyNulls = false)
        {
            ItemLimit.Copy(other.ItemLimit, copyNulls);
            DailyLimit.Copy(other.DailyLimit, copyNulls);
            MultiDayAmountLimit.Copy(other.MultiDayAmountLimit, copyNulls);
            DepositLimit.Copy(other.DepositLimit, copyNulls);
        }

        /// <summary>
        /// MemberwiseClone copies only the limit references, so each one is replaced by its own
        /// clone to keep the copy from sharing limits with the source.
        /// </summary>
        public object Clone()
        {
            AmountLimits clone = (AmountLimits)MemberwiseClone();

            clone.ItemLimit = (AmountLimit)ItemLimit.Clone();
            clone.DailyLimit = (AmountLimit)DailyLimit.Clone();
            clone.MultiDayAmountLimit = (MultiDayAmountLimit)MultiDayAmountLimit.Clone();
            clone.DepositLimit = (AmountLimit)DepositLimit.Clone();

            return clone;
        }

        /// <summary>
        /// Returns the smaller of the pair, e.g. Hard 500 and Soft 300 gives 300. Equal values give
        /// Soft.
        /// </summary>
        private Currency ResolveOldLimit(AmountLimit amountLimit)
        {
            return amountLimit.Hard < amountLimit.Soft ? amountLimit.Hard : amountLimit.Soft;
        }
    }
}
