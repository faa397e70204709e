/*
 * Name, text value and declared kind of a single user-defined field, held as plain get/set state
 * for XmlSerializer and for lookups by FieldName in UserFieldCollection.
 */
using System;
using System.Xml.Serialization;

namespace Syrinex.Direct.Utility
{
    [Serializable]
    [XmlType(Namespace = DirectNamespace.DirectUtil)]
    public class UserField
    {
        private string _fieldName;
        private string _fieldValue;
        private DataType _fieldType;

        /// <summary>
        /// Leaves name and value null and FieldType at 0, which matches no named DataType member.
        /// </summary>
        public UserField()
        {
        }
        public UserField(string fieldName, string fieldValue, DataType fieldType)
        {
            _fieldName = fieldName;
            _fieldValue = fieldValue;
            _fieldType = fieldType;
        }

        public string FieldName
        {
            get { return _fieldName;}
            set { _fieldName = value; }
        }

        public string FieldValue
        {
            get { return _fieldValue; }
            set { _fieldValue = value; }
        }

        public DataType FieldType
        {
            get { return _fieldType;}
            set { _fieldType = value; }
        }

        /// <summary>
        /// The kind is recorded alongside FieldValue, which stays a string whatever kind is
        /// declared.
        /// </summary>
        public enum DataType
        {
            numeric = 1,
            alphaNumeric = 2,
            dateTime = 3
        };
    }
}
