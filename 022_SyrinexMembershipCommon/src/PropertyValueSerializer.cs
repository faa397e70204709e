/*
 * Turns a profile property value into the form it is stored in, depending on the property's
 * SerializeAs setting: a string, XML text or SqlBinary bytes.
 */
using System;
using System.Configuration;
using System.Data.SqlTypes;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;

namespace Syrinex.Membership.Common
{
    public class PropertyValueSerializer
    {
        public PropertyValueSerializer()
        {

        }
        public static object GetSerializedPropertyValue(SettingsProperty property, object rawValue)
        {
            SettingsSerializeAs serializeAs = property.SerializeAs;

            // ProviderSpecific is resolved here: primitive types and string become String, and
            // anything else becomes Xml. An int property goes to String, while DateTime, not being
            // primitive, goes to Xml.
            if (property.SerializeAs == SettingsSerializeAs.ProviderSpecific)
            {
                if (property.PropertyType.IsPrimitive || property.PropertyType == typeof(string))
                {
                    serializeAs = SettingsSerializeAs.String;
                }
                else
                {
                    serializeAs = SettingsSerializeAs.Xml;
                }
            }

            switch (serializeAs)
            {
                case SettingsSerializeAs.String:
                    // Strings pass through unchanged. Other IConvertible values use their
                    // parameterless ToString, which follows the current culture for numbers and
                    // dates. Null is neither a string nor IConvertible, so it throws.
                    if (rawValue is string)
                    {
                        return rawValue;
                    }
                    else if (rawValue is IConvertible)
                    {
                        return ((IConvertible)rawValue).ToString();
                    }
                    else
                    {
                        throw new InvalidOperationException("Cannot convert to string.  SerializeAs property must be to a convertible type");
                    }

                case SettingsSerializeAs.Binary:
                    {
                        // The bytes of the BinaryFormatter stream are wrapped in SqlBinary;
                        // rawValue must be serializable for this to succeed.
                        BinaryFormatter bf = new BinaryFormatter();
                        MemoryStream ms = new MemoryStream();

                        bf.Serialize(ms, rawValue);

                        return new SqlBinary(ms.ToArray());
                    }

                case SettingsSerializeAs.Xml:
                    {
                        // The serializer is built for the declared property type, and the XML text
                        // is returned as a string.
                        XmlSerializer xs = new XmlSerializer(property.PropertyType);

                        StringWriter sw = new StringWriter();

                        xs.Serialize(sw, rawValue);

                        return sw.ToString();
                    }

                default:
                    throw new InvalidProgramException("Unknown Property Serialization Value");
            }
        }
    }
}
