namespace Syrinex.Direct.Collections
{
  using System;
  using System.Collections;
  using System.Xml.Serialization;
  using Syrinex.Direct.Utility;

  /// <summary>
  /// Represents a strongly typed collection of <see cref="CaptureKeyType"/> objects that
  /// can be individually accessed by index.
  /// </summary>
  [Serializable]
  public class CaptureKeyTypeCollection : CollectionBase
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="CaptureKeyTypeCollection"/> class.
    /// </summary>
    public CaptureKeyTypeCollection()
    {
    }

    /// <summary>
    /// Gets or sets the <see cref="CaptureKeyType"/> at the specified index.
    /// </summary>
    public CaptureKeyType this[int index]
    {
      get { return ((CaptureKeyType)(List[index])); }
      // Sets by position with no re-sort, so a later name lookup may miss entries.
      set { List[index] = value; }
    }

    /// <summary>
    /// Gets the <see cref="CaptureKeyType"/> with the specified key name.
    /// </summary>
    public virtual CaptureKeyType this[string keyName]
    {
      // Returns null for an unknown name. CaptureFieldDictionary.IsValid uses the result without
      // checking for null.
      get { return ((CaptureKeyType)(SortBase.Find(keyName, InnerList))); }
    }

    /// <summary>
    /// Adds the specified key type.
    /// </summary>
    /// <param name="key">Type of the key.</param>
    public virtual int Add(CaptureKeyType key)
    {
      return SortBase.Add(key, InnerList);
    }


    /// <summary>
    /// Returns the index of the specified key type.
    /// </summary>
    /// <param name="key">Type of the key.</param>
    public virtual int IndexOf(CaptureKeyType key)
    {
      return List.IndexOf(key);
    }

    /// <summary>
    /// Insert the specified key.
    /// </summary>
    /// <param name="index">The index.</param>
    /// <param name="key">The key.</param>
    protected virtual void Insert(int index, CaptureKeyType key)
    {
      // Inserting at a position can break the sorted order.
      List.Insert(index, key);
    }

    /// <summary>
    /// Removes the specified key type.
    /// </summary>
    /// <param name="key">Type of the key.</param>
    public virtual void Remove(CaptureKeyType key)
    {
      List.Remove(key);
    }

    /// <summary>
    /// Determines whether the collection contains the specified key type.
    /// </summary>
    /// <param name="key">Type of the key.</param>
    /// <returns>
    /// 	<c>true</c> if the collection contains the key type; otherwise, <c>false</c>.
    /// </returns>
    public virtual bool Contains(CaptureKeyType key)
    {
      // If value is not of type KeyType, this will return false.
      return (List.Contains(key));
    }
    public CaptureKeyType[] ToArray()
    {
      // Returns a new array in the current stored order. It throws if the list holds a value that
      // is not a CaptureKeyType.
      return (CaptureKeyType[])this.InnerList.ToArray(typeof(CaptureKeyType));
    }
  }
}
