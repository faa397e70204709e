using System;
using System.Collections;
using System.Collections.Specialized;
using System.Xml;
using System.Xml.Serialization;
using Syrinex.EvvaDex;
using Syrinex.EvvaDex.ComponentModel;

namespace Syrinex.Direct.Collections
{
  /// <summary>
  /// Keyed field values for one capture item. Values are strings, and writes through the string
  /// indexer are checked against the key type's regular expression when constraints are enforced.
  /// </summary>
  [System.ComponentModel.TypeConverter(typeof(UntitledArrayConverter))]
  [Serializable]
  public class CaptureFieldDictionary : DictionaryBase,
    IXmlSerializable,
    ICloneable
  {
    private const string XmlRoot = "CaptureFieldDictionary";
    private const string XmlField = "field";
    private const string XmlFieldKey = "key";
    private const string XmlFieldValue = "value";

    /// <summary>
    /// Copied from the static default at construction, so later changes to
    /// DefaultEnforceConstraints do not affect existing instances.
    /// </summary>
    private bool _enforceConstraints;

    const string SpaceString = "_-_";
    /// <summary>
    /// A field holding exactly this value always passes IsValid, whatever the key or its
    /// expression.
    /// </summary>
    public const string RegexReject = "?";

    public event System.ComponentModel.CollectionChangeEventHandler CollectionChanged;

    public CaptureFieldDictionary()
    {
      _enforceConstraints = _defaultEnforceConstraints;
    }

    /// <summary>
    /// Process-wide default for new instances only.
    /// </summary>
    public static bool DefaultEnforceConstraints
    {
      get { return _defaultEnforceConstraints; }
      set { _defaultEnforceConstraints = value; }
    }
    public bool EnforceConstraints
    {
      get { return _enforceConstraints; }
      set { _enforceConstraints = value; }
    }

    /// <summary>
    /// The getter returns null for a missing key. The setter throws ArgumentException when IsValid
    /// fails, and the dictionary is left unchanged.
    /// </summary>
    public string this[string key]
    {
      get { return (string)Dictionary[key]; }
      set
      {
        if (!IsValid(key, value))
        {
          throw new ArgumentException(string.Format(
            "Invalid Value for key '{0}' restricted by regular expression", value), "value");
        }
        Dictionary[key] = value;
      }
    }

    /// <summary>
    /// Returns true when constraints are off, when no key list is loaded, for the reject value, or
    /// when the key has no type or no expression. Returns false only when the key is missing from
    /// AvailableKeys or the value fails the expression.
    /// </summary>
    public bool IsValid(string key, string val)
    {
      if (!_enforceConstraints)
      {
        return true;
      }

      if (AvailableKeys == null)
      {
        return true;
      }

      //always default to valid for special regex reject value
      //the '?' is valid for any field, even rejected fields
      //this prevents the '?' from preventing the rejection of
      //a default value for a tool
      if (val == CaptureFieldDictionary.RegexReject)
      {
        return true;
      }

      // An unknown key is rejected, but only when AvailableKeys is set.
      CaptureKey key1 = AvailableKeys[key];

      if (key1 == null)
      {
        return false;
      }

      if (key1.KeyTypeName != null &&
        key1.KeyTypeName != string.Empty)
      {
        // The key type is looked up by name and used without a null check, so a key naming an
        // unknown type would fail here.
        CaptureKeyType keyType =
          CaptureKeyType.AvailableKeyTypes[key1.KeyTypeName];
        if (keyType.RegularExpression != string.Empty &&
          keyType.RegularExpression != null)
        {
          return keyType.IsMatch(val);
        }
      }
      return true;
    }


    public ICollection Keys
    {
      get { return Dictionary.Keys; }
    }

    public ICollection Values
    {
      get { return Dictionary.Values; }
    }

    /// <summary>
    /// Copies the keys into a new array, so callers can sort or change it without touching the
    /// dictionary's own key collection.
    /// </summary>
    public string[] GetKeys()
    {
      //returning the array from Dictionary.Keys broke the caller's ability to resort the KeyCollection, I believe it uses this for storage

      string[] keys = new string[Dictionary.Keys.Count];
      Dictionary.Keys.CopyTo(keys, 0);
      return keys;
    }

    public string[] GetValues()
    {
      //returning the array from Dictionary.Values broke the caller's ability to resort the KeyCollection, I believe it uses this for storage

      string[] values = new string[Dictionary.Values.Count];
      Dictionary.Values.CopyTo(values, 0);
      return values;
    }

    /// <summary>
    /// Shared by all instances and used by IsValid. While it is null, no value is checked.
    /// </summary>
    public static CaptureKeyCollection _availableKeys = null;
    public static CaptureKeyCollection AvailableKeys
    {
      get { return _availableKeys; }
      set { _availableKeys = value; }
    }


    private static bool _defaultEnforceConstraints = true;

    /// <summary>
    /// Add, Remove and the XML and clone paths go straight to Dictionary and skip IsValid. Only the
    /// string indexer setter validates.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public void Add(string key, string value)
    {
      Dictionary.Add(key, value);
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    public bool Contains(string key)
    {
      return Dictionary.Contains(key);
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    public void Remove(string key)
    {
      Dictionary.Remove(key);
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    public StringDictionary ToStringDictionary()
    {
      StringDictionary d = new StringDictionary();
      foreach (string key in Dictionary.Keys)
      {
        // Reads through the indexer, so values come back as stored and are never validated here.
        d[key] = this[key];
      }
      return d;
    }

    #region ICaptureField Members

    protected virtual void OnCollectionChanged(System.ComponentModel.CollectionChangeEventArgs ev)
    {
      if (CollectionChanged != null)
      {
        CollectionChanged(this, ev);
      }
    }

    protected override void OnInsertComplete(object key, object value)
    {
      OnCollectionChanged(
        new System.ComponentModel.CollectionChangeEventArgs(
        System.ComponentModel.CollectionChangeAction.Add, key));
    }

    protected override void OnRemoveComplete(object key, object value)
    {
      OnCollectionChanged(
        new System.ComponentModel.CollectionChangeEventArgs(
        System.ComponentModel.CollectionChangeAction.Remove, key));
    }

    /// <summary>
    /// A value replacement is reported as Add, the same action used for an insert.
    /// </summary>
    protected override void OnSetComplete(object key, object oldValue, object newValue)
    {
      OnCollectionChanged(
        new System.ComponentModel.CollectionChangeEventArgs(
        System.ComponentModel.CollectionChangeAction.Add, key));
    }

    #endregion

    #region IXmlSerializable Members

    [System.Runtime.InteropServices.ComVisible(false)]
    public void WriteXml(XmlWriter writer)
    {
      // Works on a copy of the keys, so the dictionary is not enumerated while elements are
      // written.
      string[] keys = GetKeys();

      for (int i = 0; i < keys.Length; i++)
      {
        string key = keys[i];

        //it is possible to load settings defaults without
        //key values, key values are a UI construct only
        //therefore, we can save the settings without
        //worrying about it
        if (key == String.Empty)
        {
          continue;
        }

        //spaces are not allowed in xml element labels or attribute names
        //so we need to convert them to a different sequence here
        //and then restore them to their original on load
        string key_xml = key.Replace(" ", SpaceString);
        object obj = Dictionary[key];
        // A null value is written as an empty element and reads back as an empty string, not null.
        string val = (obj == null) ? string.Empty : obj.ToString();

        writer.WriteElementString(key_xml, val);
      }
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    private void ValidationCallback(object sender, System.Xml.Schema.ValidationEventArgs args)
    {
      System.Diagnostics.Trace.WriteLine(args.Message);
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    public System.Xml.Schema.XmlSchema GetSchema()
    {
      return null;
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    public void ReadXml(XmlReader reader)
    {
      //Test for a NULL tag, we need methods 
      //to serialize and deserialize NULL objects,
      //so we don't know what we have
      if ((reader.IsEmptyElement) ||
        (reader.NodeType == XmlNodeType.EndElement))
      {
        return;
      }

      reader.ReadStartElement();

      // Each child element becomes one field, keyed by its local name. The loop expects only
      // element children.
      while (reader.NodeType != XmlNodeType.EndElement)
      {
        string key = reader.LocalName;
        string val = reader.ReadElementString(key);

        //element labels and attribute names cannot use spaces
        //so we have to replace any spaces in the metadata.xml
        //back to spaces here
        key = key.Replace(SpaceString, " ");

        // Assigned without IsValid, so loaded values are never checked against the expressions.
        Dictionary[key] = val;
      }

      reader.ReadEndElement();
    }

    #endregion

    #region ICloneable Members

    /// <summary>
    /// A shallow copy of the entries only. EnforceConstraints comes from the current default, and
    /// CollectionChanged handlers are not copied.
    /// </summary>
    public object Clone()
    {
      CaptureFieldDictionary c = new CaptureFieldDictionary();

      foreach (string key in this.Keys)
      {
        c.Add(key, this[key]);
      }

      return c;
    }

    #endregion

  }
}
