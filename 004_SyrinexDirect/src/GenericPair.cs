/*
 * Holds a settable key and value for XML serialization. It converts to and from KeyValuePair
 * through ToKeyValue, the KeyValuePair constructor and ToGenericPair.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Syrinex.Direct
{
	/// <summary>
	/// An object that holds a key value pair.  
	/// </summary>
	[Serializable]
	[XmlType(Namespace = DirectNamespace.Direct)]
	[DebuggerDisplay("Key = {Key}, Value = {Value}")]
	public class GenericPair<TKey, TValue>: ICloneable
	{
		public TKey Key { get; set; }

		public TValue Value { get; set; }

		/// <summary>
		/// The parameterless constructor lets XmlSerializer create the object before it sets Key
		/// and Value.
		/// </summary>
		public GenericPair()
		{ }

		public GenericPair(TKey key, TValue value)
		{
			this.Key = key;
			this.Value = value;
		}

		public GenericPair(KeyValuePair<TKey, TValue> kv)
			: this(kv.Key, kv.Value)
		{ }

		/// <summary>
		/// Constructs a KeyValuePair from the current instance.
		/// </summary>
		public KeyValuePair<TKey, TValue> ToKeyValue()
		{
			var pair = new KeyValuePair<TKey, TValue>(Key, Value);
			return pair;
		}

		public object Clone()
		{
			// Shallow copy: a reference-type Key or Value is shared with the original.
			return this.MemberwiseClone();
		}
	}

	public static class GenericPairExtensions
	{
		public static GenericPair<TKey, TValue> ToGenericPair<TKey, TValue>(this KeyValuePair<TKey, TValue> kv)
		{
			var g = new GenericPair<TKey, TValue>(kv);
			return g;
		}
	}
}
