using System;
using System.Collections;
using System.Xml.Serialization;
using Syrinex.Direct.Utility;

namespace Syrinex.Direct.Collections
{
  /// <summary>
  /// Collection sorted by name through SortBase. CaptureFieldDictionary.AvailableKeys uses it to
  /// validate fields.
  /// </summary>
  [Serializable]
  public class CaptureKeyCollection : CollectionBase
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="CaptureKeyCollection"/> class.
    /// </summary>
    public CaptureKeyCollection()
    {
    }

    /// <summary>
    /// Gets or sets the <see cref="CaptureKey"/> at the specified index.
    /// </summary>
    public CaptureKey this[int index]
    {
      get { return ((CaptureKey)(List[index])); }
      // Sets by position with no re-sort, so a later name lookup may miss entries.
      set { List[index] = value; }
    }

    /// <summary>
    /// Gets the <see cref="CaptureKey"/> with the specified key name.
    /// </summary>
    public virtual CaptureKey this[string keyName]
    {
      // Returns null for an unknown name, which makes CaptureFieldDictionary.IsValid reject the
      // field.
      get { return ((CaptureKey)(SortBase.Find(keyName, InnerList))); }
    }

    /// <summary>
    /// Adds the specified key.
    /// </summary>
    /// <param name="key">The key.</param>
    public virtual int Add(CaptureKey key)
    {
        // Keeps the sort order that the name indexer relies on.
        return SortBase.Add(key, InnerList);
    }


    /// <summary>
    /// Returns the index of the specified key.
    /// </summary>
    /// <param name="key">The key.</param>
    public virtual int IndexOf(CaptureKey key)
    {
        return List.IndexOf(key);
    }

    /// <summary>
    /// Inserts the key at the specified index.
    /// </summary>
    /// <param name="index">The index.</param>
    /// <param name="key">The key.</param>
    protected virtual void Insert(int index, CaptureKey key)
    {
      // Inserting at a position can break the sorted order.
      List.Insert(index, key);
    }

    /// <summary>
    /// Removes the specified key.
    /// </summary>
    /// <param name="key">The key.</param>
    public virtual void Remove(CaptureKey key)
    {
        List.Remove(key);

    }

    /// <summary>
    /// Determines whether the collection contains the specified key.
    /// </summary>
    /// <param name="key">The key.</param>
    /// <returns>
    /// 	<c>true</c> if the collection contains the key; otherwise, <c>false</c>.
    /// </returns>
    public virtual bool Contains(CaptureKey key)
    {
      // If value is not of type CaptureKey, this will return false.
      return (List.Contains(key));
    }
  }
}
