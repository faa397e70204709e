using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using Syrinex.EvvaDex;
using Syrinex.Direct.Collections;
using Syrinex.Direct.Utility;

namespace Syrinex.Direct
{
	/// <summary>
	/// Base class for <see cref="Document">Document</see> and <see cref="CaptureGroup">CaptureGroup</see> classes.
	/// </summary>
	[Serializable]
	[System.Runtime.InteropServices.ComVisible(false)]
    [XmlType(Namespace = DirectNamespace.Direct)]
    public abstract class CaptureContainerBase : CaptureComponentBase
    {
        private CaptureItemCollection _items;
        private CaptureLevelGroupCollection _groups;
		private DateTime _creationTime = DateTime.Now;

		/// <summary>
		/// Gets the total of the items with the given item type name.
		/// </summary>
		/// <param name="itemTypeName">Name of the item type.</param>
		/// <returns></returns>
		public abstract Currency GetTotalByItemTypeName(string itemTypeName);

		/// <summary>
		/// Gets the total of the items with the given amount type.
		/// </summary>
		/// <param name="type">The type.</param>
		/// <returns></returns>
		public abstract Currency GetTotalByAmountType(AmountType type);

		/// <summary>
		/// Occurs when an item is added.
		/// </summary>
		public event ListChangedEventHandler ItemAdded;

		/// <summary>
		/// Occurs when an item is removed.
		/// </summary>
		public event ListChangedEventHandler ItemRemoved;

		/// <summary>
		/// Occurs when an item is updated.
		/// </summary>
		public event ListChangedEventHandler ItemUpdated;

		/// <summary>
		/// Occurs when a group is added.
		/// </summary>
		public event ListChangedEventHandler GroupAdded;

		/// <summary>
		/// Occurs when a group is removed.
		/// </summary>
		public event ListChangedEventHandler GroupRemoved;

		/// <summary>
		/// Occurs when a group is updated.
		/// </summary>
		public event ListChangedEventHandler GroupUpdated;

		/// <summary>
		/// Initializes a new instance of the <see cref="CaptureContainerBase"/> class.
		/// </summary>
		public CaptureContainerBase()
        {
            _items = new CaptureItemCollection();
			// Top-level groups are created at transaction level. Groups is backed by the same
			// field as InnerGroups.
			_groups = new CaptureLevelGroupCollection(CaptureLevel.TransactionLevel);

			// Subscribed once here against the initial collections. A derived class that replaces
			// InnerItems or InnerGroups, as CaptureGroup's and CaptureRun's constructors do,
			// subscribes to the new ones itself.
			this.InnerItems.ListChanged += InnerItems_ListChanged;
			this.Groups.ListChanged += Groups_ListChanged;

        }

		/// <summary>
		/// Returns a collection of all groups contained within this object.
		/// </summary>
		[XmlArray("Groups")]
		[XmlArrayItem(typeof(Block))]
		[XmlArrayItem(typeof(Batch))]
		[XmlArrayItem(typeof(Transaction))]
        [XmlArrayItem(typeof(CaptureGroup))]
		public virtual CaptureLevelGroupCollection Groups
        {
            // This getter is virtual, but the constructor subscribes through it. An override that
            // returns another collection would receive the ListChanged handler in place of
            // _groups.
            get { return _groups; }
        }

		/// <summary>
		/// Gets the total credits.
		/// </summary>
		/// <value>The total credits.</value>
		[XmlIgnore]
		public Currency TotalCredits
		{
			get
			{
				return this.GetTotalCredits();
			}

		}

		/// <summary>
		/// Gets the total debits.
		/// </summary>
		/// <value>The total debits.</value>
		[XmlIgnore]
		public Currency TotalDebits
		{
			get
			{
				return this.GetTotalDebits();
			}
		
		}

		/// <summary>
        /// Gets or Sets the collection of items (Documents only).
        /// </summary>
        [XmlIgnore]
		public CaptureItemCollection InnerItems
        {
            get { return _items; }
			set { _items = value; }
        }

		/// <summary>
		/// Gets or Sets the collection of groups
		/// </summary>
		[XmlIgnore]
		public CaptureLevelGroupCollection InnerGroups
		{
			get { return _groups; }
			set { _groups = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether this instance is cancelled.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if cancelled; otherwise, <c>false</c>.
		/// </value>
		public override bool Cancelled
		{
			get
			{
				return base.Cancelled;
			}

			set
			{
				// Cancelling cascades down to the direct items. Un-cancelling (value false) leaves
				// the items as they are, so a cancel followed by an un-cancel does not restore
				// them.
				if (value)
				{
					foreach (CaptureItemBase item in this.InnerItems)
					{
						if (!(item.Cancelled))
						{
							item.Cancelled = true;
						}
					}
				}

				base.Cancelled = value;
			}
		}

		/// <summary>
		/// Creates a new Group and adds it to this instance.
		/// </summary>
		/// <returns>the newly created group</returns>
		public virtual CaptureGroup AddChildGroup()
    {
        CaptureGroup group = new CaptureGroup();
        this.Groups.Add(group);
        return group;
    }

    /// <summary>
    /// Matches by Id, not by reference, so a clone that shares the Id counts as contained. A null
    /// group throws.
    /// </summary>
    public virtual bool Contains(CaptureGroup group, bool recurseSubGroups)
    {
        if (this.GetGroup(group.Id, recurseSubGroups) != null)
            return true;
        else
            return false;
    }

    public virtual bool Contains(CaptureGroup group)
    {
        return this.Contains(group, true);
    }

    /// <summary>
    /// Depth-first search. A direct child is checked before its own subgroups, and the first match
    /// in Groups order is returned. Returns null when nothing matches.
    /// </summary>
    public virtual CaptureGroup GetGroup(Guid id, bool recurseSubGroups)
    {
        foreach (CaptureGroup group in this.Groups)
        {
            if (group.Id == id)
                return group;

            if (recurseSubGroups)
            {
                CaptureGroup result = group.GetGroup(id, recurseSubGroups);
                if (result != null)
                    return result;
            }
        }

        return null;
    }

	/// <summary>
	/// Gets the balance.
	/// </summary>
	/// <returns></returns>
	public Currency GetBalance()
    {
		// Items of type Both are counted in both credits and debits, so they cancel out. Example:
		// credits 100 and Both 20 give 120, debits 120 give 140, and the balance is -20.
		return this.GetTotalCredits() - this.GetTotalDebits();
    }

	/// <summary>
	/// Gets the total credits.
	/// </summary>
	/// <returns></returns>
	public Currency GetTotalCredits()
	{
		// Both is added here and again in GetTotalDebits, so it cannot tip the balance on its own.
		Currency sum = this.GetTotalByAmountType(AmountType.Credit) + this.GetTotalByAmountType(AmountType.Both);
		return sum;
	}

	/// <summary>
	/// Gets the total debits.
	/// </summary>
	/// <returns></returns>
	public Currency GetTotalDebits()
	{
		Currency sum = this.GetTotalByAmountType(AmountType.Debit) + this.GetTotalByAmountType(AmountType.Both);
		return sum;
	}

	/// <summary>
	/// Determines whether this instance is balanced.
	/// </summary>
	/// <returns>
	/// 	<c>true</c> if this instance is balanced; otherwise, <c>false</c>.
	/// </returns>
	public bool IsBalanced()
    {
		//if our total creditvalue is 0, no matter how we are "balanced", the user didn't SCAN any checks.
		//thus, consider us unbalanced
		if (this.GetTotalCredits().Value == 0)
			return false;

        // Reached only when the credits are non-zero. The container is balanced when the credits
        // exactly equal the debits.
        return (this.GetBalance().Value == 0);
    }

	/// <summary>
	/// Gets a value indicating whether this Container has any items
	/// that indicate the user needs to make corrections (that has not been cancelled).
	/// </summary>
	/// <value>
	/// <c>true</c> if corrections are need; otherwise, <c>false</c>.
	/// </value>
	public bool NeedsCorrection()
	{
		//Reject Type with an amount of 0 is where we get into problems
		//(previously, the only Reject type was $0, and that had caused more troubles already).

		//iterate of physical items
		foreach (CaptureItemBase item in this.InnerItems)
		{
			if (item is PhysicalItem && !item.Cancelled)
			{
				PhysicalItem physicalItem = (PhysicalItem)item;

				// A missing analysis counts as needing correction, the same as a failed or pending
				// one. Cancelled items are skipped.
				if (physicalItem.Analysis == null || physicalItem.Analysis.Status == AnalysisStatus.Failed || physicalItem.Analysis.Status == AnalysisStatus.Pending)
				{
					return true;
				}
				else if (physicalItem.Amount == 0)
				{
					// A zero amount also needs correction. Virtual items are never checked.
					return true;
				}
			}
		}
		
		return false;
	}

	/// <summary>
	/// Determines whether this instance is empty.
	/// </summary>
	/// <returns>
	/// 	<c>true</c> if this instance is empty; otherwise, <c>false</c>.
	/// </returns>
	public bool IsEmpty()
	{
		// Looks only at direct items. A container whose items all sit in subgroups still reports
		// empty.
		return (this.InnerItems.Count == 0);
	}

	#region "static methods"

	/// <summary>
	/// Gets the total by name.
	/// </summary>
	/// <param name="itemTypeName">Name of the item type.</param>
	/// <param name="items">The items.</param>
	/// <returns></returns>
	public static Currency GetTotalByItemTypeName(string itemTypeName, CaptureItemCollection items)
	{
		// Matching uses ordinal, case-sensitive equality. Items of every kind are summed,
		// including cancelled ones.
		Currency sum = 0;

		foreach (CaptureItemBase item in items)
		{
			if (item.ItemTypeName == itemTypeName)
				sum += item.Amount;
		}

		return sum;
	}

	/// <summary>
	/// Gets the total by amount type.
	/// </summary>
	/// <param name="type">The type.</param>
	/// <param name="items">The items.</param>
	/// <returns></returns>
	public static Currency GetTotalByAmountType(AmountType type, CaptureItemCollection items)
	{
		Currency sum = 0;

		foreach (CaptureItemBase item in items)
		{
			if (item.AmountType == type)
				sum += item.Amount;
		}

		return sum;
	}

	/// <summary>
	/// Gets the first credit encountered.
	/// </summary>
	/// <returns></returns>
	public CaptureItemBase GetFirstCredit()
	{
		foreach (CaptureItemBase item in this.InnerItems)
		{
			if (item.AmountType == AmountType.Credit)
				return item;
		}

		return null;
	}

	/// <summary>
	/// Indicates whether a physical item of type credit is contained
	/// within this containter.
	/// </summary>
	/// <returns></returns>
	public bool HasPhysicalCredit()
	{
		foreach (CaptureItemBase item in this.InnerItems)
		{
			if (item is PhysicalItem && item.AmountType == AmountType.Credit)
				return true;
		}

		return false;
	}

	/// <summary>
	/// Gets the item count for the given amount type.
	/// </summary>
	/// <param name="type">The type.</param>
	/// <param name="items">The items.</param>
	/// <returns></returns>
	public static Int32 GetItemCountByAmountType(AmountType type, CaptureItemCollection items)
	{
		Int32 count = 0;

		foreach (CaptureItemBase item in items)
		{
			if (item.AmountType == type)
			{
				count++;
			}
		}

		return count;
	}


	/// <summary>
	/// Finds ALL items within the container whose type is contained within
	/// the provided collection and locks them.
	/// </summary>
	/// <param name="itemTypeList">The item type list.</param>
	public void LockItemTypes(List<string> itemTypeList)
	{
		// An item whose type name is not in the list keeps its current lock state. Nothing is ever
		// unlocked here.
		for (int x= 0; x< _items.Count; x++)
		{
			if (itemTypeList.Contains(_items[x].ItemTypeName))
				_items[x].IsLocked = true;
		}
	}



	#endregion
	
	#region "protected methods"
    protected virtual void OnItemListChanged(ListChangedEventArgs args)
    {
		ListChangedEventHandler handler = null;

		switch (args.ListChangedType)
		{
			case ListChangedType.ItemAdded:
				// NewIndex is read before the handler is raised, so the item must already be in
				// the list. Each add attaches a PropertyChanged handler, and no delete path
				// detaches it.
				CaptureItemBase newItem = this.InnerItems[args.NewIndex];
				newItem.PropertyChanged += new PropertyChangedEventHandler(item_PropertyChanged);
				handler = ItemAdded;
				break;
			case ListChangedType.ItemDeleted:
				handler = ItemRemoved;
				break;
			case ListChangedType.ItemChanged:
				handler = ItemUpdated;
				break;
		}

		if (handler != null)
			handler(this, args);
    }
    protected virtual void OnGroupListChanged(ListChangedEventArgs args)
    {
        ListChangedEventHandler handler = null;

		switch (args.ListChangedType)
		{
			case ListChangedType.ItemAdded:
				// Same pattern as items. It wires a group's property changes into GroupUpdated.
				CaptureGroup newGroup = this.Groups[args.NewIndex];
				newGroup.PropertyChanged += new PropertyChangedEventHandler(group_PropertyChanged);
				handler = GroupAdded;
				break;
			case ListChangedType.ItemDeleted:
				handler = GroupRemoved;
				break;
			case ListChangedType.ItemChanged:
				handler = GroupUpdated;
				break;
		}

		if (handler != null)
			handler(this, args);		
    }

    #endregion

	#region "private methods"

	private enum TotalCompareMode
	{
		AmountType,
		ItemTypeName
	}
	
	/// <summary>
	/// Boxes both sides and compares them with Equals. AmountType values match by enum value, and
	/// names match ordinally and case-sensitively. A null ItemTypeName would throw here.
	/// </summary>
	private static Currency GetTotalForItems(object comparer, TotalCompareMode mode, CaptureItemCollection items)
	{
		Currency total = 0;
		object compareMode;

		foreach (CaptureItemBase item in items)
		{
			if (mode == TotalCompareMode.AmountType)
			{
				compareMode = item.AmountType;
			}
			else
			{
				compareMode = item.ItemTypeName;
			}

			if (compareMode.Equals(comparer))
			{
				total += item.Amount; 
			}
		}

		return total;

	}

	public static Currency GetTotalForItems(AmountType amountType, CaptureItemCollection items)
	{
		return GetTotalForItems(amountType, TotalCompareMode.AmountType, items);
	}

	public static Currency GetTotalForItems(string itemTypeName, CaptureItemCollection items)
	{
		return GetTotalForItems(itemTypeName, TotalCompareMode.ItemTypeName, items);
	}

	#endregion

	#region "event handlers"

	protected void InnerItems_ListChanged(object sender, ListChangedEventArgs e)
    {
        OnItemListChanged(e);
    }

    protected void Groups_ListChanged(object sender, ListChangedEventArgs e)
    {
		
        OnGroupListChanged(e);
    }

	private void item_PropertyChanged(object sender, PropertyChangedEventArgs e)
	{
		DateTime start = DateTime.Now;
		Auditor.LogMessageVerbose("Enter CaptureContainerBase.item_PropertyChanged");

		//the item that changed
		if (sender is CaptureItemBase)
		{
			CaptureItemBase item = (CaptureItemBase)sender;
			// A sender that is no longer in the list gives index -1. That happens for a removed
			// item whose handler is still attached, and the event is dropped.
			int index = this.InnerItems.IndexOf(item);

			if (index < 0)
			{
				//there's something wrong if this happens,
				//guard against in case somebody calls this method erroneously
				return;
			}

			this.OnItemListChanged(new CaptureListChangedEventArgs(ListChangedType.ItemChanged, index, index, item));
		}

		Auditor.LogMessageVerbose("Exit CaptureContainerBase.item_PropertyChanged (ms) :" + (DateTime.Now - start).TotalMilliseconds);

	}

	private void group_PropertyChanged(object sender, PropertyChangedEventArgs e)
	{
		// The cast throws if the sender is not a CaptureGroup.
		int index = this.Groups.IndexOf((CaptureGroup)sender);

		if (index < 0)
		{
			return;
		}

		this.OnGroupListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, index, index));
	}

	#endregion
}
}
