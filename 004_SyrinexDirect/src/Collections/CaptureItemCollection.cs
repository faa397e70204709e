/*
 * Keeps an ordered list of capture items, identified by their Guid Id, and reports changes through
 * the IBindingList ListChanged event. Add and Insert write to the inner list directly. They first
 * refresh a local-file image provider, then hook the item's PropertyChanged so edits inside an
 * item are reported as ItemChanged; RemoveAt unhooks it again. Changes made through the
 * CollectionBase IList path run the overridden hooks, which also follow each item's Fields
 * dictionary. Mutations lock SyncRoot, while reads and searches do not.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using Syrinex.Direct.Utility;
using Syrinex.Direct.Imaging;

namespace Syrinex.Direct.Collections
{
  [Serializable]
  [TypeConverter(typeof(System.ComponentModel.ArrayConverter))]
  [DebuggerDisplay("Count = {Count}")]
  public class CaptureItemCollection : CollectionBase, IBindingList, IList, ICollection, IEnumerable
  {
    /// <summary>
    /// Lock object for the mutating members; events raised inside those locks run while it is held.
    /// </summary>
    public object SyncRoot = new object();
    [field: NonSerialized]
    public event ListChangedEventHandler ListChanged;

    public virtual CaptureItemBase this[int index]
    {
      get { return ((CaptureItemBase)(List[index])); }
      set
      {
        // Because the assignment goes through List, the CollectionBase set hooks also run and
        // OnSetComplete reports ItemChanged. The PropertyChanged subscription moves from the old
        // item to the new one only when they are different objects, so assigning the same item
        // back leaves a single subscription.
        lock (SyncRoot)
        {
          CaptureItemBase oldItem = (CaptureItemBase)List[index];
          List[index] = value;
          if (oldItem != value)
          {
            oldItem.PropertyChanged -= new PropertyChangedEventHandler(item_PropertyChanged);
            value.PropertyChanged += new PropertyChangedEventHandler(item_PropertyChanged);
          }
        }
      }
    }


    public virtual CaptureItemBase this[Guid id]
    {
      get
      {
        int ix = IndexOf(id);
        // A Guid that matches no item yields null, not an exception.
        return (ix < 0) ? (null) : (this[ix]);
      }
    }

    public virtual int Add(CaptureItemBase item)
    {
      //the image provider can be set after the run and the item
      //is created. update here no matter how its set.
      UpdateImageProvider(item);
      return InnerAdd(item);
    }

    public void AddRange(CaptureItemCollection items)
    {
      foreach (CaptureItemBase item in items)
      {
        Add(item);
      }
    }

    internal int InnerAdd(CaptureItemBase item)
    {
      int index;
      try
      {
        // Going through InnerList skips the CollectionBase insert hooks, so OnInsertComplete does
        // not run for these items and ItemAdded is raised here once instead.
        lock (SyncRoot)
        {
          index = InnerList.Add(item);
          item.PropertyChanged += new PropertyChangedEventHandler(item_PropertyChanged);
          OnListChanged(ListChangedType.ItemAdded, index, item);
        }
      }
      catch (Exception exc)
      {
        // The failure is logged and rethrown unchanged, so callers still see the original
        // exception.
        Auditor.LogError(exc);
        throw;
      }

      return index;
    }

    public virtual int IndexOf(CaptureItemBase item)
    {
      return IndexOf(item.Id);
    }

    public virtual int IndexOf(Guid itemId)
    {
      // Linear scan comparing Ids, so the cost grows with Count. The first match wins and -1 means
      // not found.
      for (int i = 0; i < Count; i++)
      {
        CaptureItemBase cur_item = this[i];
        if (cur_item.Id.Equals(itemId))
        {
          return i;
        }
      }
      return -1;
    }

    public virtual bool ContainsSequence(double sequence)
    {
      for (int i = 0; i < Count; i++)
      {
        CaptureItemBase cur_item = this[i];
        // Exact double equality: a sequence of 2.0 matches 2.0, but a computed 1.9999999 does not.
        if (cur_item.CaptureSequence == sequence)
        {
          return true;
        }
      }
      return false;
    }

    public virtual void Insert(int index, CaptureItemBase item)
    {
      lock (SyncRoot)
      {
        UpdateImageProvider(item);
        InnerList.Insert(index, item);
        item.PropertyChanged += new PropertyChangedEventHandler(item_PropertyChanged);
        OnListChanged(ListChangedType.ItemAdded, index, item);
      }
    }

    public virtual void Remove(CaptureItemBase item)
    {
      // Looks the item up with InnerList.IndexOf, which uses the item's own equality, whereas
      // Remove(Guid) matches by Id. A missing item gives -1 and nothing is removed.
      int index = InnerList.IndexOf(item);

      if ((index >= 0) &&
        (index < InnerList.Count))
      {
        RemoveAt(index);
      }
    }

    public virtual void Remove(Guid itemId)
    {
      int index = IndexOf(itemId);

      if ((index >= 0) &&
        (index < InnerList.Count))
      {
        RemoveAt(index);
      }
    }

    public virtual void RemoveAt(int index)
    {
      lock (SyncRoot)
      {
        // The item is read before removal because afterwards the index refers to the next item.
        // Its handler is then detached, and ItemDeleted carries the old index.
        CaptureItemBase item = this[index];

        InnerList.RemoveAt(index);

        item.PropertyChanged -= new PropertyChangedEventHandler(item_PropertyChanged);

        OnListChanged(ListChangedType.ItemDeleted, index, item);
      }
    }

    public virtual bool Contains(CaptureItemBase item)
    {
      return InnerList.Contains(item);
    }

    public virtual bool Contains(Guid id)
    {
      return (IndexOf(id) >= 0);
    }

    protected override void OnClearComplete()
    {
      // Raised after CollectionBase.Clear; Reset with index -1 tells binders to reload the whole
      // list.
      OnListChanged(ListChangedType.Reset, -1, null);
    }

    private void Fields_CollectionChanged(object sender,
      System.ComponentModel.CollectionChangeEventArgs e)
    {
      // A change in any watched Fields dictionary is reported as ItemChanged with index -1,
      // because this handler does not look up which item owns the dictionary.
      OnListChanged(ListChangedType.ItemChanged, -1, null);
    }

    protected override void OnInsertComplete(int index, object obj)
    {
      // Runs only for inserts made through List, not for Add or Insert above, which use InnerList.
      // It subscribes to the item's Fields changes, and OnRemoveComplete unsubscribes.
      CaptureItemBase item = (CaptureItemBase)obj;
      item.Fields.CollectionChanged += Fields_CollectionChanged;
      OnListChanged(ListChangedType.ItemAdded, index, item);
    }

    protected override void OnRemoveComplete(int index, object value)
    {
      CaptureItemBase item = (CaptureItemBase)value;
      item.Fields.CollectionChanged -= Fields_CollectionChanged;
      OnListChanged(ListChangedType.ItemDeleted, index, item);
    }

    protected override void OnSetComplete(int index, object oldValue, object newValue)
    {
      // Reference comparison. A change is reported as ItemChanged.
      if (oldValue != newValue)
      {
        OnListChanged(ListChangedType.ItemChanged, index, (CaptureItemBase)newValue);
      }

      base.OnSetComplete(index, oldValue, newValue);
    }

    private void UpdateImageProvider(CaptureItemBase item)
    {
      // Only a LocalFileImageProvider is told about the item's run; any other provider, or none,
      // is left as it is.
      if (item.ImageProvider is LocalFileImageProvider)
      {
        LocalFileImageProvider lfip = item.ImageProvider as LocalFileImageProvider;
        lfip.UpdateRun(item);
      }
    }
    #region Events

    protected virtual void OnListChanged(ListChangedType type, int newIdx, int oldIdx, CaptureItemBase item)
    {
      if (ListChanged != null)
      {
        Syrinex.Direct.Utility.CaptureListChangedEventArgs lea = new CaptureListChangedEventArgs(type, newIdx, oldIdx, item);
        ListChanged(this, lea);
      }
    }

    protected virtual void OnListChanged(ListChangedType type, int newIdx, CaptureItemBase item)
    {
      if (ListChanged != null)
      {
        Syrinex.Direct.Utility.CaptureListChangedEventArgs lea = new CaptureListChangedEventArgs(type, newIdx, item);

        // Exceptions thrown by listeners are logged and swallowed, so a failing subscriber cannot
        // abort the caller after the list has already changed. The four-argument overload above
        // has no such guard.
        try
        {
          ListChanged(this, lea);
        }
        catch (Exception exc)
        {
          Auditor.LogError(exc);
        }
      }
    }


    #endregion

    #region IBindingList Members

    /// <summary>
    /// AllowNew is false, so binders should not call this; it returns null rather than creating an
    /// item.
    /// </summary>
    object IBindingList.AddNew()
    {
      return null;
    }

    bool IBindingList.AllowEdit
    {
      get { return true; }
    }

    bool IBindingList.AllowNew
    {
      get { return false; }
    }

    bool IBindingList.AllowRemove
    {
      get { return true; }
    }

    bool IBindingList.SupportsChangeNotification
    {
      get { return true; }
    }

    /// <summary>
    /// Searching, sorting and indexes are reported as unsupported, and all of their members below
    /// throw NotSupportedException, so binders must check these flags first.
    /// </summary>
    bool IBindingList.SupportsSearching
    {
      get { return false; }
    }

    bool IBindingList.SupportsSorting
    {
      get { return false; }
    }

    public void AddIndex(PropertyDescriptor property)
    {
      throw new NotSupportedException();
    }

    void IBindingList.ApplySort(PropertyDescriptor property,
      ListSortDirection direction)
    {
      throw new NotSupportedException();
    }

    int IBindingList.Find(PropertyDescriptor property,
      object key)
    {
      throw new NotSupportedException();
    }

    void IBindingList.RemoveIndex(PropertyDescriptor property)
    {
      throw new NotSupportedException();
    }

    void IBindingList.RemoveSort()
    {
      throw new NotSupportedException();
    }

    bool IBindingList.IsSorted
    {
      get { throw new NotSupportedException(); }
    }

    ListSortDirection IBindingList.SortDirection
    {
      get { throw new NotSupportedException(); }
    }

    PropertyDescriptor IBindingList.SortProperty
    {
      get { throw new NotSupportedException(); }
    }

    #endregion

    private void item_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      DateTime s = DateTime.Now;

      if (sender is CaptureItemBase)
      {
        CaptureItemBase item = (CaptureItemBase)sender;
        // The index is found by Id. An item no longer in the list gives -1, and ItemChanged is
        // still raised with that index.
        int idx = IndexOf(item);

        OnListChanged(ListChangedType.ItemChanged, idx, item);
      }
    }


    /// <summary>
    /// Converts collection to a generic list type
    /// </summary>
    public List<CaptureItemBase> ToGenericList()
    {
      // Copies the items into a new list, so later changes to this collection do not show in it.
      List<CaptureItemBase> items = new List<CaptureItemBase>();

      foreach (CaptureItemBase i in this)
      {
        items.Add(i);
      }

      return items;
    }


    public CaptureItemCollection() { }
  }
}
