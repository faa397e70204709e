using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Syrinex.EvvaDex;
using Syrinex.Direct.Collections;
using Syrinex.Direct.Utility;

namespace Syrinex.Direct
{
    /// <summary>
    /// Class to encapsulation zero or more <see cref="CaptureItemBase">CaptureItemBase</see> objects
	/// that are physically related (i.e. The items exist together on a real-world deposit sheet).
    /// </summary>
    [Serializable]
    [XmlType(Namespace=DirectNamespace.Direct)]
    public class CaptureGroup : CaptureContainerBase, ICloneable
    {
        private CaptureGroupConstraint _constraint = null;
        private CaptureRun _parentRun = null;
        private CaptureGroup _parentGroup = null;
        private string _constraintName = string.Empty;
        private CaptureLevel _level;

        private bool _enforceConstraints = true;
		/// <summary>
		/// Represents an unassigned height for a CaptureGroup.
		/// </summary>
        public const int UnassignedGroupHeight = -1;
		private bool _isValidTransaction = true;

		/// <summary>
		/// Initializes a new instance of the <see cref="CaptureGroup"/> class.
		/// </summary>
		public CaptureGroup()
        {
            // Replaces the base collections with group-specific ones and subscribes to them, as
            // the base constructor did to the discarded ones.
            this.InnerItems = new TypedCaptureItemCollection(this);
            // The parent run starts null. ParentRun's setter later pushes the run into this
            // collection.
            this.InnerGroups = new CaptureRunGroupCollection(null, CaptureLevel.TransactionLevel);
            _parentRun = null;
            this.InnerItems.ListChanged += InnerItems_ListChanged;
            this.Groups.ListChanged += Groups_ListChanged;
        }

		public bool IsValidTransaction
		{
			get
			{
				return _isValidTransaction;
			}
			set
			{
				bool oldValue = _isValidTransaction;
				_isValidTransaction = value;
				// Raised on every set, even when the value does not change.
				this.OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("IsValidTransaction"));
			}
		}

        /// <summary>
        /// Returns a collection of all items contained within this object.
        /// </summary>
		[XmlArray("Items")]
        [XmlArrayItem(typeof(CaptureItemBase))]
        [XmlArrayItem(typeof(PhysicalItem))]
        [XmlArrayItem(typeof(VirtualItem))]
		public CaptureItemCollection Items
        {
            get { return this.InnerItems; }
        }

        /// <summary>
        /// Returns a value indicating if the
        /// group should enforce its constraints.  Typically
        /// this attribute is set to true to ensure that the
        /// constraints set on the group are not violated.
        /// However, in cases where a client needs to forcibly
        /// write captureItem objects to the group regardless
        /// of the constraints on the group, this value can
        /// be set to false to disable constraint checking.
        /// Default value is true.
        /// </summary>
        public bool EnforceConstraints
        {
            get { return this._enforceConstraints; }
            set { this._enforceConstraints = value; }
        }

        /// <summary>
        /// Returns the constraint placed on the group.  Contraints
        /// are used to determine what classes of items the group
        /// will accept on capture.
        /// </summary>
        /// <value>The constraint.</value>
        [XmlIgnore]
        public CaptureGroupConstraint Constraint
        {
            get { return _constraint; }
            set { _constraint = value; }
        }

        /// <summary>
        /// Returns the constraint name of the group.  Contraints
        /// are used to determine what classes of items the group
        /// will accept on capture.
        /// </summary>
		[System.ComponentModel.Browsable(false)]
        public string ConstraintName
        {
            get 
            {
                // A resolved constraint's name takes precedence over the stored name.
                if (this.Constraint != null)
                    return this.Constraint.Name;
                else
                    return _constraintName;
            }
            set 
            {
                // Runs before the field assignment. An unknown name throws, and in that case
                // _constraintName is left unchanged.
                this.SetConstraintByName(value);
                _constraintName = value;
            }
        }

		/// <summary>
		/// Gets or sets the level.
		/// </summary>
		/// <value>The level.</value>
		public CaptureLevel Level
		{
			get
			{
				return _level;
			}
			set
			{
				_level = value;
			}
		}

        /// <summary>
        /// Gets or sets the parent run.
        /// </summary>
        /// <value>The parent run.</value>
        [XmlIgnore]
        public CaptureRun ParentRun
        {
            get { return this._parentRun; }
            set 
            { 
                // Assumes Groups is still the CaptureRunGroupCollection made in the constructor.
                // If InnerGroups is replaced with another type, the cast throws.
                this._parentRun = value;
                ((CaptureRunGroupCollection)this.Groups).ParentRun = value;
            }
        }

        /// <summary>
        /// Sets the constraint by name.
        /// </summary>
        /// <param name="constraintName">Name of the constraint.</param>
        public void SetConstraintByName(string constraintName)
        {
            if (constraintName == String.Empty || constraintName == null)
            {
                this.Constraint = null;
            }
            else
            {
                // When no constraints are registered, every name resolves to no constraint, and so
                // no limits apply.
                if (CaptureGroupConstraint.AvailableConstraints != null
                    && CaptureGroupConstraint.AvailableConstraints.Count > 0)
                {
                    this.Constraint = (CaptureGroupConstraint)CaptureGroupConstraint.AvailableConstraints[constraintName];
                    if (this.Constraint == null)
                        throw new ArgumentException(string.Format("Constraint name '{0}' unknown.", constraintName), "constraintName");
                }
                else
                {
                    this.Constraint = null; 
                }
            }
        }

        #region ConstraintEntry methods

		/// <summary>
		/// Determines whether the specified item can be added based on this Group's constraint
		/// </summary>
		/// <param name="item">The item.</param>
		/// <returns>
		/// 	<c>true</c> if the specified item can be added; otherwise, <c>false</c>.
		/// </returns>
        public bool CanAdd(CaptureItemBase item)
        {
            return this.CanAdd(item.ItemTypeName);
        }

		/// <summary>
		/// Determines whether the specified item type name can be added based on this Group's constraint
		/// </summary>
		/// <param name="itemTypeName">Name of the item type.</param>
		/// <returns>
		/// 	<c>true</c> if the specified item type name can be added; otherwise, <c>false</c>.
		/// </returns>
        public bool CanAdd(string itemTypeName)
        {
            // Depends only on the type name and the current count of non-cancelled items of that
            // type. It ignores EnforceConstraints.
            if (this.GetValidationResults(itemTypeName) == ItemValidationResult.Valid)
                return true;
            else
                return false;
        }

        #endregion

		#region Inquirys
		/// <summary>
		/// Gets the total debits or credits, depending on the specified parameter recursing sub-groups.
		/// </summary>
		/// <param name="type">The type.</param>
		/// <returns></returns>
		public override Currency GetTotalByAmountType(AmountType type)
		{
			return this.GetTotalByAmountType(type, true);
		}

		/// <summary>
		/// Gets the total debits or credits, depending on the specified parameter.
		/// </summary>
		/// <param name="type">The type.</param>
		/// <param name="recurseSubGroups">if set to <c>true</c> [recurse sub groups].</param>
		/// <returns></returns>
		public Currency GetTotalByAmountType(AmountType type, bool recurseSubGroups)
		{
			Currency result = 0;

			// The static overload on the base class. It sums only the direct items, and subgroups
			// are added below.
			result = GetTotalByAmountType(type, this.InnerItems);
			
			if (recurseSubGroups)
			{
				foreach (CaptureGroup group in this.Groups)
				{
					result += group.GetTotalByAmountType(type, true);
				}
			}

			return result;
		}

        /// <summary>
        /// Gets the total by name recursing sub-groups.
        /// </summary>
        /// <param name="itemTypeName">Name of the item type.</param>
        /// <returns></returns>
        public override Currency GetTotalByItemTypeName(string itemTypeName) 
        {
            return this.GetTotalByItemTypeName(itemTypeName, true);
        }

		/// <summary>
		/// Gets the total by name, depending on the specified parameter recursing sub-groups.
		/// </summary>
		/// <param name="itemTypeName">Name of the item type.</param>
		/// <param name="recurseSubGroups">if set to <c>true</c> [recurse sub groups].</param>
		/// <returns></returns>
		public Currency GetTotalByItemTypeName(string itemTypeName, bool recurseSubGroups)
        {
            Currency result = 0;

            result = GetTotalByItemTypeName(itemTypeName, this.InnerItems);

            if (recurseSubGroups)
            {
                foreach (CaptureGroup group in this.Groups)
                {
                    result += group.GetTotalByItemTypeName(itemTypeName, true);
                }
            }

            return result;
        }

		/// <summary>
		/// Gets the count of items filtered by type.
		/// </summary>
		/// <param name="type">The type.</param>
		/// <returns></returns>
		public Int32 GetItemCountByAmountType(AmountType type)
		{
			Int32 result = 0;

			// Counts direct items only, with no recursion and including cancelled items.
			result = GetItemCountByAmountType(type, this.InnerItems);

			return result;
		}
        #endregion

		#region "internal methods"

		internal void ThrowIfItemTypeNameCannotBeAdded(string itemTypeName)
		{
			ItemValidationResult result = this.GetValidationResults(itemTypeName);

			if (result != ItemValidationResult.Valid)
			{
				// Reached only with a non-null Constraint, because GetValidationResults returns
				// Valid when it is null.
				string errMsg = string.Format("Item Type '{0}' cannot be added to Group '{1}'." +
											"ItemValidationResult = '{2}'",
											itemTypeName, this.Constraint.Name, result.ToString());
				throw new ArgumentException(errMsg, "ItemTypeName");
			}
		}

		#endregion
	
		#region "public methods"

		/// <summary>
		/// Gets the validation results based on the specified physical item.
		/// </summary>
		/// <param name="item">The item.</param>
		/// <returns></returns>
        public ItemValidationResult GetValidationResults(PhysicalItem item)
        {
            // A cancelled item always validates, whatever its type or count.
            if (item.Cancelled == true)
                return ItemValidationResult.Valid;
            else
                return this.GetValidationResults(item.ItemTypeName);
        }

		/// <summary>
		/// Gets the validation results based on the specified item type name.
		/// </summary>
		/// <param name="itemTypeName">Name of the item type.</param>
		/// <returns></returns>
        public ItemValidationResult GetValidationResults(string itemTypeName)
        {
            // The Unassigned and Error types are always accepted, so items can be captured before
            // they are classified.
            if (this.Constraint == null
                || itemTypeName == CaptureItemType.Unassigned.Name
                || itemTypeName == CaptureItemType.Error.Name)
                return ItemValidationResult.Valid;

            foreach (CaptureGroupItemConstraint constraintEntry in this.Constraint.CaptureGroupItemConstraints)
            {
                string entryTypeName = constraintEntry.ItemTypeName;
                // The name match is case-insensitive, but the count below uses an exact-case
                // match. An item stored under a different casing is not counted toward the limit.
                if (string.Compare(itemTypeName, entryTypeName, true) == 0)//found it
                {
                    int entryMaxCount = this.Constraint.CaptureGroupItemConstraints[entryTypeName];
                    if (entryMaxCount == CaptureGroupItemConstraint.Unlimited)
                    {
                        return ItemValidationResult.Valid;
                    }
                    else if (entryMaxCount == 0)
                    {
                        return ItemValidationResult.ZeroLimitForType;
                    }
                    else
                    {
                        // The limit is strict. Example: with a limit of 2 and two live items, this
                        // returns ExceedsLimitForType.
                        int currentCount = ((TypedCaptureItemCollection)this.Items).GetCount(itemTypeName);
                        if (currentCount < entryMaxCount)
                        {
                            return ItemValidationResult.Valid;
                        }
                        else
                        {
                            return ItemValidationResult.ExceedsLimitForType;
                        }
                    }
                }
            }

            //If we made it this far, we did not find it in the constraints
            return ItemValidationResult.TypeNotAllowed;

        }
        #endregion

		#region ICloneable Members

		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		/// <returns>
		/// A new object that is a copy of this instance.
		/// </returns>
		public object Clone()
		{
			// InitClone keeps the concrete type when a derived class overrides it.
			CaptureGroup result = InitClone();
			result.AmountLimitExceeded = this.AmountLimitExceeded;
			result.AutoSubmitted = this.AutoSubmitted;
			result.Cancelled = this.Cancelled;
			// Setting ConstraintName resolves the constraint by name and can throw. The next line
			// then assigns the original constraint object directly.
			result.ConstraintName = this.ConstraintName;
			result.Constraint = this.Constraint;
			result.Created = this.Created;
			result.DataProtectionEntropy = this.DataProtectionEntropy;
			result.EnableDataProtection = this.EnableDataProtection;
			result.EnforceConstraints = this.EnforceConstraints;
			result.Id = this.Id;
			result.Level = this.Level;
			result.Origin = this.Origin;
			// The clone starts detached, so adding items below does not copy them into any run.
			result.ParentRun = null; //Not sure it's right to clone this because of the InnerItems reference.
			result.Removed = this.Removed;
			foreach (CaptureItemBase item in this.Items)
			{
				// Items are deep-cloned. When constraints apply, they are re-checked on add, so
				// this can throw.
				result.Items.Add((CaptureItemBase)item.Clone());
			}
			foreach (CaptureGroup group in this.Groups)
			{
				// Subgroups are deep-cloned, so each tree has its own child groups.
				result.Groups.Add((CaptureGroup)group.Clone());
			}

			return result;
		}
		#endregion	

		#region "protected methods"
		/// <summary>
		/// Creates the empty instance that Clone() fills; derived classes override it to return their own type.
		/// </summary>
		/// <returns></returns>
		protected virtual CaptureGroup InitClone()
		{
			return new CaptureGroup();
		}
		#endregion

		#region TypedCaptureItemCollection

		private class TypedCaptureItemCollection : CaptureItemCollection
		{
			private CaptureGroup _group;

			public TypedCaptureItemCollection(CaptureGroup parent)
			{
				_group = parent;
			}

			public override CaptureItemBase this[int index]
			{
				get
				{
					return base[index];
				}
				set
				{
					// Replacing an item by index always marks the transaction for revalidation.
					_group.IsValidTransaction = false;
					base[index] = value;
				}
			}

			public override int Add(CaptureItemBase item)
			{
				// Constraints are skipped when enforcement is off or no constraint is set.
				if (false == _group.EnforceConstraints || null == _group.Constraint)
				{
					return this.AddCore(item);
				}

				// Enforce Constraints
				_group.ThrowIfItemTypeNameCannotBeAdded(item.ItemTypeName);

				return this.AddCore(item);
			}
			
			public override void Insert(int index, CaptureItemBase item)
			{
				if (false == _group.EnforceConstraints || null == _group.Constraint)
				{
					this.InsertCore(index, item);
				}
				else
				{
					_group.ThrowIfItemTypeNameCannotBeAdded(item.ItemTypeName);
					this.InsertCore(index, item);
				}
				
				// force validation of transactions
				_group.IsValidTransaction = false;
			}
			
			public override void Remove(CaptureItemBase item)
			{
				// Removed from the run too, so the group and run lists stay consistent.
				base.Remove(item);
				
				// can be null when serializing
				if (_group.ParentRun != null)
				{
					if (_group.ParentRun.InnerItems.Contains(item))
					{
						_group.ParentRun.InnerItems.Remove(item);
					}
				}
				
				// force validation of transactions
				_group.IsValidTransaction = false;
			}

			public int GetCount(string itemTypeName)
			{
				int count = 0;

				foreach (CaptureItemBase item in this.List)
				{
					// Cancelled items do not count toward type limits.
					if (item.Cancelled == false && item.ItemTypeName == itemTypeName)
					{
						count++;
					}
				}

				return count;
			}


			/// <summary>
			/// Froms the capture item collection.
			/// </summary>
			/// <param name="list">The list.</param>
			public void FromCaptureItemCollection(CaptureItemCollection list)
			{
				foreach (CaptureItemBase item in list)
				{
					this.Add(item);
				}
			}

			#region Private members

			/// <summary>
			/// Points the item at this group, appends it, and mirrors it into the parent run's
			/// items when one is attached and the item is not already there.
			/// </summary>
			private int AddCore(CaptureItemBase item)
			{
				// Set this groups reference on the item
				// only if it hasn't been set
				if (!object.ReferenceEquals(item.InnerGroup, _group))
				{
					item.InnerGroup = _group;
				}
				
				// If we have a parent run, add the item to the
				// run's collection of items
				int result = base.Add(item);
				if (_group.ParentRun != null)
				{
					if (!_group.ParentRun.InnerItems.Contains(item))
					{
						_group.ParentRun.InnerItems.InnerAdd(item);
					}
				}

				// Only downgrades the flag. Once it is false it stays false until someone sets it
				// back. The new item's amount type is compared with the one before it.
				if (this.Count > 1 && _group.IsValidTransaction == true)
				{
					//test the next item.  we already added it, but...
					_group.IsValidTransaction = !TransactionLogic.IsNewTransaction(item.AmountType, this[result-1].AmountType);
				}

				return result;

			}

			private void InsertCore(int index, CaptureItemBase item)
			{
				// Set this groups reference on the item
				// only if it hasn't been set
				if (!object.ReferenceEquals(item.InnerGroup, _group))
				{
					item.InnerGroup = _group;
				}
				
				// If we have a parent run, add the item to the
				// run's collection of items
				int itemInsertIndex = _group.ParentRun == null ? -1 : (index < this.Count ? _group.ParentRun.InnerItems.IndexOf(this[index]) : _group.ParentRun.InnerItems.Count);
				base.Insert(index, item);
				if (_group.ParentRun != null)
				{
					if (!_group.ParentRun.InnerItems.Contains(item))
					{
						_group.ParentRun.InnerItems.Insert(itemInsertIndex, item);
					}
				}
			}

			#endregion

		}




		#endregion

	}
}
