/*
 * An XML-serializable name and value pair of strings, shown in the debugger by both fields.
 */
namespace Syrinex.Direct.Utility
{
    using System;
    using System.Diagnostics;
    using System.Xml.Serialization;

    [Serializable()]
    [XmlType(Namespace = DirectNamespace.DirectUtil)]
    [DebuggerDisplay("Name = {Name}, Value = {Value}")]
    public class NameValuePair
    {
        #region Declarations
        /// <summary>
        /// Both fields start empty, so an instance made by the parameterless constructor, as
        /// XmlSerializer does, reads "" rather than null.
        /// </summary>
        private string _name = string.Empty;
        private string _value = string.Empty;
        #endregion Declarations

        #region Properties
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }
        #endregion Properties

        #region Constructors
        public NameValuePair()
        { }
        public NameValuePair(string name, string value)
        {
            // The setters do no checks, so null values passed here are stored as given.
            Name = name;
            Value = value;
        }
        #endregion Constructors
    }
}
