/*
 * Holds CaptureItemType objects that can be read by position or by type name. Adds and name
 * lookups go through the SortBase helpers over the inner list. IndexOf, Remove and Contains use
 * the plain IList members instead. ToList copies the current contents into a new generic list.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using Syrinex.Direct.Utility;

namespace Syrinex.Direct.Collections
{
  public class CaptureItemTypeCollection : CollectionBase
  {
    public CaptureItemTypeCollection() { }

    public virtual CaptureItemType this[int index]
    {
      get { return ((CaptureItemType)(List[index])); }
      set { List[index] = value; }
    }

    public virtual CaptureItemType this[string typeName]
    {
      get { return ((CaptureItemType)(SortBase.Find(typeName, InnerList))); }
    }

    public virtual int Add(CaptureItemType key)
    {
      return SortBase.Add(key, InnerList);
    }

    public virtual int IndexOf(CaptureItemType key)
    {
      return List.IndexOf(key);
    }

    protected virtual void Insert(int index, CaptureKey key)
    {
      List.Insert(index, key);
    }

    public virtual void Remove(CaptureItemType key)
    {
      List.Remove(key);
    }

    public virtual bool Contains(CaptureItemType key)
    {
      // If value is not of type CaptureItemType, this will return false.
      return (List.Contains(key));
    }

    public List<CaptureItemType> ToList()
    {
      // The copy is a snapshot; types added or removed afterwards do not change it.
      List<CaptureItemType> mList = new List<CaptureItemType>();
      foreach (CaptureItemType itemType in this)
      {
        mList.Add(itemType);
      }
      return mList;
    }
  }
}
