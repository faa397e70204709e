/*
 * Converts ASP.NET settings properties and their values into XML-serializable data objects and
 * back, with wrappers for arrays of them. Parts that XmlSerializer cannot carry directly, namely
 * the attribute dictionary, the default value and the values themselves, are stored as
 * BinaryFormatter bytes in byte-array properties. CreateSettingsProperty and
 * CreateSettingsPropertyValue reverse the converting constructors, so the same types must be
 * loadable on both sides. UserProfilePropertyCollection wraps the per-user property rows that the
 * searchable profile provider returns.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;
using System.Configuration;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace Syrinex.Membership.Common
{
    [XmlType(Namespace = "http://schemas.profiles.example/security/profile")]
    public class SettingsPropertyData
    {
        /// <summary>
        /// Parameterless constructors on these types let XmlSerializer create instances during
        /// deserialization.
        /// </summary>
        public SettingsPropertyData()
        {
        }

        /// <summary>
        /// Captures every part of the property: attributes and default value as BinaryFormatter
        /// bytes, the rest as simple fields. Every attribute value and the default value must be
        /// serializable by BinaryFormatter, or Serialize throws SerializationException.
        /// </summary>
        public SettingsPropertyData(SettingsProperty property)
        {
            BinaryFormatter formatter = new BinaryFormatter();

            // Serialize the property's Attributes collection

            Hashtable attributeHash = new Hashtable(property.Attributes);
            // The attributes are copied into a Hashtable, the type CreateSettingsProperty expects
            // when it reads them back.
            MemoryStream attributeMemoryStream = new MemoryStream();
            formatter.Serialize(attributeMemoryStream, attributeHash);
            this._attributes = attributeMemoryStream.ToArray();

            // Serialize the property's DefaultValue object

            MemoryStream defaultValueMemoryStream = new MemoryStream();
            formatter.Serialize(defaultValueMemoryStream, property.DefaultValue);
            this._defaultValue = defaultValueMemoryStream.ToArray();

            
            this._isReadOnly = property.IsReadOnly;
            this._name = property.Name;
            // The assembly-qualified name lets Type.GetType find the type again from outside the
            // assembly that declared it.
            this._typeName = property.PropertyType.AssemblyQualifiedName;
            this._serializeAs = property.SerializeAs;
            this._throwOnErrorDeserializing = property.ThrowOnErrorDeserializing;
            this._throwOnErrorSerializing = property.ThrowOnErrorSerializing;
            
        }

        bool _throwOnErrorSerializing;
        public bool ThrowOnErrorSerializing 
        {
            get { return _throwOnErrorSerializing; }
            set { _throwOnErrorSerializing = value; }
        }

        bool _throwOnErrorDeserializing;
        public bool ThrowOnErrorDeserializing
        {
            get { return _throwOnErrorDeserializing; }
            set { _throwOnErrorDeserializing = value; }
        }

        /// <summary>
        /// ProviderSpecific remains the value for instances that XmlSerializer builds without this
        /// element, rather than from a SettingsProperty.
        /// </summary>
        SettingsSerializeAs _serializeAs = SettingsSerializeAs.ProviderSpecific;
        public SettingsSerializeAs SerializeAs
        {
            get { return _serializeAs; }
            set { _serializeAs = value; }
        }

        string _typeName = string.Empty;
        public string TypeName
        {
            get { return _typeName; }
            set { _typeName = value; }
        }

        string _name = string.Empty;
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        bool _isReadOnly;
        public bool IsReadOnly
        {
            get { return _isReadOnly; }
            set { _isReadOnly = value; }
        }

        /// <summary>
        /// Empty arrays are the defaults, and BinaryFormatter cannot deserialize them. Both this
        /// field and the attributes must hold data written by the converting constructor before
        /// CreateSettingsProperty is called.
        /// </summary>
        byte[] _defaultValue = new byte[0];
        public byte[] DefaultValue
        {
            get { return _defaultValue; }
            set { _defaultValue = value; }
        }

        byte[] _attributes = new byte[0];
        public byte[] Attributes
        {
            get { return _attributes; }
            set { _attributes = value; }
        }


        /// <summary>
        /// Rebuilds a SettingsProperty bound to provider from the stored data. Type.GetType is
        /// called with throwOnError false, so an unloadable TypeName passes a null type instead of
        /// throwing. The attribute bytes must deserialize to a Hashtable, whose entries are copied
        /// one by one into a new SettingsAttributeDictionary.
        /// </summary>
        public static SettingsProperty CreateSettingsProperty(SettingsProvider provider, SettingsPropertyData propertyData)
        {
            BinaryFormatter formatter = new BinaryFormatter();
            Object defaultValue = formatter.Deserialize(new MemoryStream(propertyData.DefaultValue));
            Hashtable attributeHash = formatter.Deserialize(new MemoryStream(propertyData.Attributes)) as Hashtable;
            SettingsAttributeDictionary attributes = new SettingsAttributeDictionary();
            
            foreach (DictionaryEntry o in attributeHash)
            {
                attributes.Add(o.Key, o.Value);
            }

            SettingsProperty newProperty = new SettingsProperty(propertyData.Name, Type.GetType(propertyData.TypeName, false), provider, propertyData.IsReadOnly, defaultValue, propertyData.SerializeAs, attributes, propertyData.ThrowOnErrorDeserializing, propertyData.ThrowOnErrorSerializing);
            return newProperty;
        }
    }

    /// <summary>
    /// Wraps an array of property descriptions so a whole set serializes as one XML object.
    /// </summary>
    [XmlType(Namespace = "http://schemas.profiles.example/security/profile")]
    public class SettingsPropertyDataCollection
    {
        public SettingsPropertyDataCollection()
        {
        }

        /// <summary>
        /// The array is stored as given, not copied.
        /// </summary>
        public SettingsPropertyDataCollection(SettingsPropertyData[] properties)
        {
            this._properties = properties;
        }

        SettingsPropertyData[] _properties;
        public SettingsPropertyData[] Properties
        {
            get { return _properties; }
            set { _properties = value; }
        }
    }

    [XmlType(Namespace = "http://schemas.profiles.example/security/profile")]
    public class SettingsPropertyValueData
    {
        public SettingsPropertyValueData()
        {
        }

        /// <summary>
        /// Stores the property description and both the serialized and the live value as
        /// BinaryFormatter bytes. A null value becomes an empty array, which
        /// CreateSettingsPropertyValue treats as absent, so a null is left unset on the way back.
        /// </summary>
        public SettingsPropertyValueData(SettingsPropertyValue propertyValue)
        {
            this._settingsPropertyData = new SettingsPropertyData(propertyValue.Property);

            BinaryFormatter formatter = new BinaryFormatter();

            MemoryStream serializedValueMemoryStream = new MemoryStream();
            if (propertyValue.SerializedValue != null)
            {
                formatter.Serialize(serializedValueMemoryStream, propertyValue.SerializedValue);
            }
            this._serializedValue = serializedValueMemoryStream.ToArray();

            MemoryStream propertyValueMemoryStream = new MemoryStream();
            if (propertyValue.PropertyValue != null)
            {
                formatter.Serialize(propertyValueMemoryStream, propertyValue.PropertyValue);
            }
            this._propertyValue = propertyValueMemoryStream.ToArray();

            this._deserialized = propertyValue.Deserialized;
            this._isDirty = propertyValue.IsDirty;
        }

        /// <summary>
        /// Reverses the converting constructor. It rebuilds the property, then restores
        /// SerializedValue, the two flags and PropertyValue in that order, skipping byte arrays
        /// that are null or empty.
        /// </summary>
        public static SettingsPropertyValue CreateSettingsPropertyValue(SettingsProvider provider, SettingsPropertyValueData propertyValueData)
        {
            SettingsProperty property = SettingsPropertyData.CreateSettingsProperty(provider, propertyValueData.SettingsPropertyData);
            SettingsPropertyValue value = new SettingsPropertyValue(property);

            BinaryFormatter formatter = new BinaryFormatter();
            if (propertyValueData.SerializedValue != null && propertyValueData.SerializedValue.Length > 0)
            {
                value.SerializedValue = formatter.Deserialize(new MemoryStream(propertyValueData.SerializedValue));
            }
            value.Deserialized = propertyValueData.Deserialized;
            value.IsDirty = propertyValueData.IsDirty;
            if (propertyValueData.PropertyValue != null && propertyValueData.PropertyValue.Length > 0)
            {
                value.PropertyValue = formatter.Deserialize(new MemoryStream(propertyValueData.PropertyValue));
            }
            return value;
        }

        SettingsPropertyData _settingsPropertyData;
        public SettingsPropertyData SettingsPropertyData 
        {
            get { return _settingsPropertyData; }
            set { _settingsPropertyData = value; }
        }

        byte[] _serializedValue;
        public byte[] SerializedValue
        {
            get { return _serializedValue; }
            set { _serializedValue = value; }
        }

        byte[] _propertyValue;
        public byte[] PropertyValue
        {
            get { return _propertyValue; }
            set { _propertyValue = value; }
        }

        bool _deserialized;
        public bool Deserialized
        {
            get { return _deserialized; }
            set { _deserialized = value; }
        }

        bool _isDirty;
        public bool IsDirty
        {
            get { return _isDirty; }
            set { _isDirty = value; }
        }
    }

    /// <summary>
    /// Wraps an array of property values so a whole set serializes as one XML object.
    /// </summary>
    [XmlType(Namespace = "http://schemas.profiles.example/security/profile")]
    public class SettingsPropertyValueDataCollection
    {
        public SettingsPropertyValueDataCollection()
        {
        }

        public SettingsPropertyValueDataCollection(SettingsPropertyValueData[] propertyValues)
        {
            this._propertyValues = propertyValues;
        }

        SettingsPropertyValueData[] _propertyValues;
        public SettingsPropertyValueData[] PropertyValues
        {
            get { return _propertyValues; }
            set { _propertyValues = value; }
        }
    }

    [XmlType(Namespace = "http://schemas.profiles.example/security/profile")]
    public class UserProfilePropertyCollection
    {
        public UserProfilePropertyCollection()
        {
        }
        /// <summary>
        /// The array is copied into a new list, and the Profiles getter and setter copy again, so
        /// callers never share the internal list. A null array throws ArgumentNullException.
        /// </summary>
        public UserProfilePropertyCollection(UserProfileProperty[] profiles)
        {
            this._profiles = new List<UserProfileProperty>(profiles);
        }

        List<UserProfileProperty> _profiles = new List<UserProfileProperty>();

        public UserProfileProperty[] Profiles
        {
            get { return this._profiles.ToArray(); }
            set { this._profiles = new List<UserProfileProperty>(value); }
        }
        int _totalRecords;
        /// <summary>
        /// Reports the current item count; having no setter, it is not written by XmlSerializer.
        /// </summary>
        public int TotalRecords {get { return this._profiles.Count;}}
    }
}
