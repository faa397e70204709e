/*
 * Holds CaptureMode objects addressable by index or by name. Adding and name lookup go through the
 * SortBase helpers over the inner list. IndexOf, Insert, Remove and Contains use the plain IList
 * members, so an absent mode gives -1 from IndexOf and false from Contains.
 */
using System;
using System.Collections;
using Syrinex.Direct.Utility;

namespace Syrinex.Direct.Collections
{
  [Serializable]
  public class CaptureModeCollection : CollectionBase
  {
    public CaptureModeCollection()
    {
    }

    public CaptureMode this[int index]
    {
      get { return ((CaptureMode)(List[index])); }
      set { List[index] = value; }
    }

    public virtual CaptureMode this[string keyName]
    {
      get { return ((CaptureMode)(SortBase.Find(keyName, InnerList))); }
    }

    public virtual int Add(CaptureMode key)
    {
      return SortBase.Add(key, InnerList);
    }

    public virtual int IndexOf(CaptureMode key)
    {
      return List.IndexOf(key);
    }

    protected virtual void Insert(int index, CaptureMode key)
    {
      List.Insert(index, key);
    }

    public virtual void Remove(CaptureMode key)
    {
      List.Remove(key);
    }

    public virtual bool Contains(CaptureMode key)
    {
      // If value is not of type CaptureMode, this will return false.
      return (List.Contains(key));
    }
  }
}
