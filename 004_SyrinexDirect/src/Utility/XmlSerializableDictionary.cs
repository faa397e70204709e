/*
 * Keeps string pairs in a Hashtable and exposes them to XmlSerializer as a list of Item elements
 * with key and value attributes. Reading ItemsXml merges the hashtable into a cached
 * ObservableCollection. During deserialization XmlSerializer gets that collection and adds each
 * item, and the CollectionChanged handler copies every added pair into the hashtable. Add, the
 * indexer and ContainsKey work on the hashtable alone, so the collection catches up only on the
 * next read of ItemsXml.
 */
using System;
using System.Collections;
using System.Xml;
using System.Xml.Serialization;
using System.ComponentModel;

using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;

namespace Syrinex.Direct.Utility
{
    /// <summary>
    /// Wraps an underlying <see cref="Hashtable"/> with XML serialization methods.
    /// </summary>
    [Serializable]
    public class XmlSerializableDictionary
    {
        [XmlElement("Item")]
        [Browsable(false)]
        public ObservableCollection<XmlKeyValue> ItemsXml
        {
            get 
            {
                // The handler is detached while merging so the Adds below do not write the same
                // pairs back into the hashtable. It is reattached afterwards so items that a
                // caller or XmlSerializer adds later still reach the hashtable.
                _ItemsXml.CollectionChanged -= ItemsXml_CollectionChanged;
                foreach (var kv in _Hashtable.OfType<DictionaryEntry>().Select(XmlKeyValue.From))
                {
                    // Only keys not already present are added, so repeated reads do not duplicate
                    // items; an existing item takes the current value from the hashtable.
                    var existing = _ItemsXml.FirstOrDefault(i => i.Key == kv.Key);
                    if (existing == null)
                    {
                        _ItemsXml.Add(kv);
                    }
                    else
                    {
                        existing.Value = kv.Value;
                    }
                }
                _ItemsXml.CollectionChanged += ItemsXml_CollectionChanged;
                return _ItemsXml; 
            }
        }
        /// <summary>
        /// Created once in the constructor and reused by every read, so a reference handed out
        /// earlier stays current.
        /// </summary>
        private ObservableCollection<XmlKeyValue> _ItemsXml;

        [Serializable]
        [Browsable(false)]
        public class XmlKeyValue
        {
            [XmlAttribute("key")]
            public String Key { get; set; }

            [XmlAttribute("value")]
            public String Value { get; set; }

            public static XmlKeyValue From(DictionaryEntry kv)
            {
                // A null value is kept as null.
                return new XmlKeyValue() { Key = kv.Key.ToString(), Value = kv.Value == null ? null : kv.Value.ToString() };
            }
        }

        /// <summary>
        /// The underlying hash table.
        /// </summary>
        Hashtable _Hashtable = new Hashtable();

        /// <summary>
        /// Public Constructor.
        /// </summary>
        public XmlSerializableDictionary()
        {
            _ItemsXml = new ObservableCollection<XmlKeyValue>();
            _ItemsXml.CollectionChanged += this.ItemsXml_CollectionChanged;
        }

        public void Add(String key, string value)
        {
            // Hashtable.Add throws on a duplicate or null key, unlike the indexer setter, which
            // overwrites.
            _Hashtable.Add(key, value);
        }

        public String this[String key]
        {
            // A missing key gives null rather than an exception.
            get { return (String)_Hashtable[key]; }
            set { _Hashtable[key] = value; }
        }

        public bool ContainsKey(String key)
        {
            return _Hashtable.Contains(key);
        }     

        private void ItemsXml_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    foreach (XmlKeyValue xkv in e.NewItems)
                    {
                        // Assignment rather than Add, so items a=1 then a=2 leave a=2 instead of
                        // throwing.
                        _Hashtable[xkv.Key] = xkv.Value;
                    }
                    break;
                case NotifyCollectionChangedAction.Remove:
                    break;
            }
        }
    }
}
