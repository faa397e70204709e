/*
 * Holds an optional hard and soft count pair, where null means unset, with value equality, merging
 * from another limit, and cloning.
 */
namespace Syrinex.Direct
{
    using System;
    using System.Xml.Serialization;

    [Serializable]
    public class CountLimit : ICloneable
    {
        public CountLimit(int? hard, int? soft)
        {
            Hard = hard;
            Soft = soft;
        }

        /// <summary>
        /// Leaves Hard and Soft null and replaces the shared static Max on every call. The
        /// two-argument constructor it uses does not touch Max, so there is no recursion.
        /// </summary>
        public CountLimit()
        {
            int maxValue = 999999999;
            Max = new CountLimit(maxValue, maxValue);
        }

        public int? Hard { get { return _Hard; }
            set { _Hard = value; }
        }
        public int? Soft { get { return _Soft; }
            set { _Soft = value; }
        }

        public static CountLimit Max { get; private set; }
        public bool IsEmpty()
        {
            return (Hard == null) && (Soft == null);
        }

        public override bool Equals(object obj)
        {
            var otherLimit = obj as CountLimit;
            return otherLimit != null && Hard == otherLimit.Hard && Soft == otherLimit.Soft;
        }

        /// <summary>
        /// With copyNulls, a null on other becomes 0 here; without it, that side keeps its current
        /// value. Example: other (null, 5) into this (3, 4) gives (0, 5) or (3, 5).
        /// </summary>
        public void Copy(CountLimit other, bool copyNulls)
        {
            if (copyNulls)
            {
                Hard = other.Hard != null ? other.Hard : 0;
                Soft = other.Soft != null ? other.Soft : 0;
            }
            else
            {
                Hard = other.Hard != null ? other.Hard : Hard;
                Soft = other.Soft != null ? other.Soft : Soft;
            }
        }

        public object Clone()
        {
            CountLimit other = new CountLimit(Hard, Soft);
            return other;
        }

        private int? _Soft;
        private int? _Hard;
    }
}
