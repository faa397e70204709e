/*
 * Pairs a deposit count limit with an item count limit and maps them to XML. Each is written under
 * a newer element name, alongside a single-number older element and a computed NonEnforced flag. A
 * static Max, built by the static constructor with every limit at 999999999, is handed out only as
 * a deep clone. SetZeroAsMax uses it to lift zero limits to that ceiling, and Copy merges another
 * instance's values into this one's existing limit objects.
 */
namespace Syrinex.Direct {
    using System;
    using System.Xml.Serialization;
    
    [Serializable]
    [XmlType(Namespace=DirectNamespace.Direct)]
    [System.Diagnostics.DebuggerDisplay ("DepositCountLimit={DepositCountLimit} ItemCountLimit={ItemCountLimit}")]
    public class CountLimits : ICloneable
    {
        public CountLimits()
        : this(false)
        {
        }

        public CountLimits(bool useMax)
        {
            // Each limit gets its own object so that changing one never changes the other. With
            // useMax both sides take 999999999, the value of CountLimit.Max.
            DepositCountLimit = useMax ? new CountLimit(999999999, 999999999) : new CountLimit(0, 0);
            ItemCountLimit = useMax ? new CountLimit(999999999, 999999999) : new CountLimit(0, 0);
        }

        public bool IsEmpty()
        {
            return DepositCountLimit.IsEmpty() && ItemCountLimit.IsEmpty();
        }

        /// <summary>
        /// Only exact zeros are replaced; a null limit stays null, because null == 0 is false for
        /// int?.
        /// </summary>
        public void SetZeroAsMax()
        {
            if (DepositCountLimit.Hard == 0)
                DepositCountLimit.Hard = Max.DepositCountLimit.Hard;
            if (DepositCountLimit.Soft == 0)
                DepositCountLimit.Soft = Max.DepositCountLimit.Soft;

            if (ItemCountLimit.Hard == 0)
                ItemCountLimit.Hard = Max.ItemCountLimit.Hard;
            if (ItemCountLimit.Soft == 0)
                ItemCountLimit.Soft = Max.ItemCountLimit.Soft;
        }

        [XmlElement("NewCountLimit")]
        public CountLimit DepositCountLimit { get; set; }

        [XmlElement("NewItemLimit")]
        public CountLimit ItemCountLimit { get; set; }

        [XmlElement("DepositCountLimit")]
        public int OldDepositCountLimit
        {
            get
            {
                return ResolveOldLimit(DepositCountLimit);
            }
            set { }
        }

        [XmlElement("ItemCountLimit")]
        public int OldItemCountLimit
        {
            get
            {
                return ResolveOldLimit(ItemCountLimit);
            }
            set { }
        }
        
        [XmlElement("NonEnforced")]
        public bool NonEnforced
        {
            get
            {
                // True when either hard limit is above its soft limit; a comparison involving null
                // counts as false. The empty setter makes this output-only in XML.
                return DepositCountLimit.Hard > DepositCountLimit.Soft || ItemCountLimit.Hard > ItemCountLimit.Soft;
            }
            set { }
        }

        public static CountLimits Max
        {
            get
            {
                // Cloning lets callers change the returned limits without altering the shared
                // _Max.
                return (CountLimits)_Max.Clone();
            }
            private set
            {
                _Max = value;
            }
        }

        /// <summary>
        /// Throws NullReferenceException if other or either of its limits is null.
        /// </summary>
        public virtual void Copy(CountLimits other, bool copyNulls = false)
        {
            ItemCountLimit.Copy(other.ItemCountLimit, copyNulls);
            DepositCountLimit.Copy(other.DepositCountLimit, copyNulls);
        }

        static CountLimits()
        {
            Max = new CountLimits(true);
        }

        public object Clone()
        {
            // MemberwiseClone copies only the references, so both limits are replaced with clones
            // and the copy shares no CountLimit with the original.
            CountLimits other = (CountLimits)this.MemberwiseClone();
            other.ItemCountLimit = (CountLimit)this.ItemCountLimit.Clone();
            other.DepositCountLimit = (CountLimit)this.DepositCountLimit.Clone();
            return other;
        }

        private int ResolveOldLimit(CountLimit countLimit)
        {
            // Takes the smaller of Hard and Soft, treating null as int.MaxValue. Example: Hard 500
            // and Soft null gives 500, Hard 0 and Soft 10 gives 0, and both null gives
            // int.MaxValue.
            return ((countLimit.Hard ?? int.MaxValue) < (countLimit.Soft ?? int.MaxValue)) ? (countLimit.Hard ?? int.MaxValue) : (countLimit.Soft ?? int.MaxValue);
        }

        private static CountLimits _Max;
    }
    
}
