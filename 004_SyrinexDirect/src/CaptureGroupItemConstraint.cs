using System;

using Syrinex.Direct.Utility;

namespace Syrinex.Direct
{
    /// <summary>
    /// Encapsulates the constraints placed on an item type
    /// by a CaptureGroupConstraint.  An instance of this 
    /// class is limited to only one item type (i.e. there's
    /// only one entry of this type in the 
    /// CaptureGroupConstraint.CaptureGroupItemConstraints 
    /// hashtable).
    /// </summary>
    [Serializable()]
    public class CaptureGroupItemConstraint : ISortable
    {
        private CaptureItemType _itemType = null;
        /// <summary>
        /// A limit of -1 means unlimited, 0 forbids the type, and any positive value is a strict
        /// maximum count.
        /// </summary>
        public const int Unlimited = -1;
        private string _itemTypeName = string.Empty;
        private int _limit = CaptureGroupItemConstraint.Unlimited;

		public CaptureGroupItemConstraint() {}

        /// <summary>
        /// Returns the name of the item this constraint applies to.
        /// </summary>
        /// <remarks>
        /// This property is the primary identifier in the 
        /// CaptureGroupConstraint.CaptureGroupItemConstraints
        /// hashtable.
        /// </remarks>
        public string ItemTypeName
        {
            get
            {
                return _itemTypeName;
            }
            set
            {
                // Validated only when item types are registered. Otherwise any name is accepted as
                // given.
                if (CaptureItemType.AvailableItemTypes != null)
                {
                    _itemType =
                        CaptureItemType.GetAvailableTypeByName(value);
                    // An unknown name throws and leaves _itemTypeName unchanged.
                    if (_itemType == null)
                        throw new ArgumentException("Invalid ItemTypeName", "value");
                }
                _itemTypeName = value;
            }
        }

		/// <summary>
		/// Gets or sets the type of the inner item.
		/// </summary>
		/// <value>The type of the inner item.</value>
        internal CaptureItemType InnerItemType
        {
            get { return this._itemType; }
            set 
            {
                this._itemType = value;
                if (this._itemType != null)
                    this._itemTypeName = this._itemType.Name;
            }
        }

        /// <summary>
        /// Returns the maximum number of this item type that
        /// any object that imposes the enclosing 
        /// CaptureGroupConstraint must adhere to.
        /// A value of CaptureGroupItemConstraint.Unlimited
        /// (-1) is used to denote that there is no limit
        /// on the item type.
        /// </summary>
        public int Limit
        {
            get { return _limit; }
            set { _limit = value; }
        }

		/// <summary>
		/// Gets the name of the index.
		/// </summary>
		/// <value>The name of the index.</value>
        public string IndexName
        {
            get { return _itemTypeName; }
        }


		/// <summary>
		/// Determines whether the specified <see cref="object"/> is equal to this instance.
		/// </summary>
		/// <param name="obj">The <see cref="object"/> to compare with this instance.</param>
		/// <returns>
		/// 	<c>true</c> if the specified <see cref="object"/> is equal to this instance; otherwise, <c>false</c>.
		/// </returns>
		public override bool Equals(object obj)
		{
			if (!(obj is CaptureGroupItemConstraint))
			{
				return false;
			}

			CaptureGroupItemConstraint cge = (CaptureGroupItemConstraint)obj;

			// Equality and hashing go by type name only, and the comparison is ordinal and
			// case-sensitive. The limit is ignored.
			return this.IndexName.Equals(cge.IndexName);
		}

		/// <summary>
		/// Serves as a hash function for a particular type.
		/// </summary>
		/// <returns>
		/// A hash code for the current <see cref="object"/>.
		/// </returns>
		public override int GetHashCode()
		{
			return this.IndexName.GetHashCode();
		}
    }
}
