/*
 * Holds a limit for each capture item type as CaptureGroupItemConstraint entries, looked up by the
 * type's name. Name lookups and inserts go through the SortBase helpers over the inner list. The
 * type indexer updates an existing entry's Limit or, when none matches, creates and adds a new
 * one. Removal by type looks the entry up by name first and does nothing when there is no match.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using Syrinex.Direct.Utility;

namespace Syrinex.Direct.Collections
{
  [ComVisible(false)]
  public class CaptureGroupItemConstraintCollection : CollectionBase, ICaptureGroupItemConstraintCollection
  {
    public CaptureGroupItemConstraintCollection()
    {
    }

    public CaptureGroupItemConstraint this[int index]
    {
      get { return (CaptureGroupItemConstraint)(List[index]); }
      set
      {
        // After the replacement the whole list is re-sorted with SortBaseComparer, because the new
        // element may not belong at this position in the comparer's order.
        List[index] = value;
        EnsureListSorted();
      }
    }

    public virtual int this[CaptureItemType type]
    {
      get
      {
        return this[type.Name];
      }
      set
      {
        CaptureGroupItemConstraint item =
          (CaptureGroupItemConstraint)
          SortBase.Find(type.Name, InnerList);

        if (item == null)
        {
          item = new CaptureGroupItemConstraint();
          item.InnerItemType = type;
          SortBase.Add(item, InnerList);
        }
        // Limit is set after the entry is in the list, and the list holds this same object, so the
        // change is visible there. For example, setting this[type] = 5 for a type with no entry
        // adds a new entry with Limit 5.
        item.Limit = value;
      }
    }

    public virtual int this[string typeId]
    {
      get
      {
        CaptureGroupItemConstraint item =
          (CaptureGroupItemConstraint)
          SortBase.Find(typeId, InnerList);

        // A type name with no entry reads as a limit of 0 rather than failing.
        return (item == null) ? 0 : item.Limit;
      }
    }

    public virtual int Add(CaptureGroupItemConstraint itemLimit)
    {
      return SortBase.Add(itemLimit, InnerList);
    }

    public virtual int Add(CaptureItemType type, int limit)
    {
      CaptureGroupItemConstraint itemLimit = new CaptureGroupItemConstraint();
      itemLimit.InnerItemType = type;
      itemLimit.Limit = limit;
      return Add(itemLimit);
    }

    public virtual void Remove(CaptureItemType type)
    {
      CaptureGroupItemConstraint item =
        (CaptureGroupItemConstraint)SortBase.Find(type.Name, InnerList);

      if (item != null)
      {
        InnerList.Remove(item);
      }
    }

    public virtual void Remove(CaptureGroupItemConstraint blob)
    {
      InnerList.Remove(blob);
    }

    public virtual bool Contains(CaptureItemType type)
    {
      CaptureGroupItemConstraint item =
        (CaptureGroupItemConstraint)
        SortBase.Find(type.Name, InnerList);
      return (item != null);
    }

    public virtual bool Contains(CaptureGroupItemConstraint obj)
    {
      // If value is not in list, Contains() will return false.
      return (InnerList.Contains(obj));
    }

    private void EnsureListSorted()
    {
      InnerList.Sort(new SortBaseComparer());
    }
  }
}
