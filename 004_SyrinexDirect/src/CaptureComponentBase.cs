/*
 * Serves as the abstract base for capture objects that keep a dictionary of dynamic fields beside
 * their ordinary public properties and report changes through PropertyChanged. Named values are
 * read and written through GetFieldValue and SetFieldValue. These try the field dictionary first
 * and then fall back to the object's reflected properties, converting strings to the property's
 * type when writing. Every notification passes through OnPropertyChanged, which drops it while
 * ThrowEvents is false, so SuspendEvents and ResumeEvents can bracket a batch of updates. The
 * constructor links the dictionary's CollectionChanged event to a "DynamicField" notification.
 */
using System;
using System.Reflection;
using System.Linq;
using System.ComponentModel;
using System.Collections.Generic;
using System.Xml.Serialization;
using Syrinex.Direct;
using Syrinex.Direct.Collections;

namespace Syrinex.Direct
{
    [Serializable]
    [System.Runtime.InteropServices.ComVisible(false)]
    [XmlType(Namespace = DirectNamespace.Direct)]
    [XmlInclude(typeof(CaptureItemBase))]
    [System.Diagnostics.DebuggerDisplay("Id = {Id}")]
    public abstract class CaptureComponentBase : Syrinex.Direct.Utility.IGuidContainer, INotifyPropertyChanged
    {
        #region Events
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion
        #region Private
        /// <summary>
        /// Protected, so derived classes can replace or edit the dictionary directly without going
        /// through the Fields setter.
        /// </summary>
        protected Syrinex.Direct.Collections.CaptureFieldDictionary fields;

        private bool _cancelled;
        private bool _removed;
        private bool _autoSubmitted;
        private bool _amountlimitExceeded;
        private Guid _id = Guid.NewGuid();
        private DateTime _creationTime = DateTime.Now;
        private DirectClientApplication _origin = DirectClientApplication.CaptureApi;
        private bool _enableDataProtection;
        /// <summary>
        /// Starts true, so notifications flow until SuspendEvents is called.
        /// </summary>
        private bool _throwEvents = true;
        private string _dataProtectionEntropy = "";
        #endregion

        #region Properties

        public bool EnableDataProtection
        {
            get { return _enableDataProtection; }
            set { _enableDataProtection = value; }
        }

        public string DataProtectionEntropy
        {
            get { return _dataProtectionEntropy; }
            set { _dataProtectionEntropy = value; }
        }

        public bool ThrowEvents
        {
            get { return _throwEvents; }
            set { _throwEvents = value; }
        }

        /// <summary>
        /// Like the other notifying setters, this raises the event on every assignment, even when
        /// the new value equals the old one.
        /// </summary>
        public Guid Id
        {
            get { return _id; }
            set 
            { 
                _id = value;
                OnPropertyChanged(new PropertyChangedEventArgs("Id"));
            }
        }

        public override string ToString()
        {
            return "Id = " + Id.ToString();
        }

        public DateTime Created
        {
            get { return _creationTime; }
            set 
            { 
                _creationTime = value;
                OnPropertyChanged(new PropertyChangedEventArgs("Created"));
            }
        }

        public virtual bool Cancelled
        {
            get { return _cancelled; }
            set 
            { 
                _cancelled = value;
                OnPropertyChanged(new PropertyChangedEventArgs("Cancelled"));
            }
        }

        public virtual bool Removed
        {
            get { return _removed; }
            set
            {
                _removed = value;
                OnPropertyChanged(new PropertyChangedEventArgs("Removed"));
            }
        }

        public virtual bool AutoSubmitted
        {
            get { return _autoSubmitted; }
            set
            {
                _autoSubmitted = value;
                OnPropertyChanged(new PropertyChangedEventArgs("AutoSubmitted"));
            }
        }

        public DirectClientApplication Origin
        {
            get { return _origin; }
            set 
            { 
                _origin = value;
                OnPropertyChanged(new PropertyChangedEventArgs("Origin"));
            }
        }
        
        /// <summary>
        /// The "Fields" notification is raised before the new dictionary is stored, so a handler
        /// that reads Fields during the event still sees the old one. This setter attaches no
        /// CollectionChanged handler to the new value.
        /// </summary>
        public Syrinex.Direct.Collections.CaptureFieldDictionary Fields
        {
            get { return fields; }
            set
            {
                Syrinex.Direct.Collections.CaptureFieldDictionary existing = fields;
                OnPropertyChanged(new PropertyChangedEventArgs("Fields"));
                fields = value;
            }
        }
        /// <summary>
        /// Unlike Id or Cancelled, this setter raises no PropertyChanged notification, and neither
        /// do EnableDataProtection, DataProtectionEntropy or ThrowEvents.
        /// </summary>
        public bool AmountLimitExceeded
        {
            get { return _amountlimitExceeded; }
            set { _amountlimitExceeded = value; }
        }

        #endregion

        #region Constructors
        /// <summary>
        /// Only the dictionary created here gets the CollectionChanged subscription.
        /// </summary>
        public CaptureComponentBase()
        {
            Fields = new Syrinex.Direct.Collections.CaptureFieldDictionary();
            Fields.CollectionChanged += new CollectionChangeEventHandler(Fields_CollectionChanged);
        }
        #endregion

        #region Methods
        private PropertyInfo[] GetProperties()
        {
            System.Type t = this.GetType();
            return t.GetProperties();
        }

        #region FieldValues
        /// <summary>
        /// A name goes to the dictionary if it is already a key or is listed in
        /// CaptureFieldDictionary.AvailableKeys. Otherwise the name must match a public property
        /// exactly, including case, and the PropertyInfo is checked by ThrowHelper.ThrowIfNull
        /// before being converted and set.
        /// </summary>
        public void SetFieldValue(string fieldName, string value)
        {
            if (Fields.Contains(fieldName) || Syrinex.Direct.Collections.CaptureFieldDictionary.AvailableKeys[fieldName] != null)
                Fields[fieldName] = value;
            else
                SetProperty(ThrowHelper.ThrowIfNull(GetType().GetProperty(fieldName), "property"), value);
        }

        /// <summary>
        /// Returns string.Empty when neither a field nor a property matches.
        /// </summary>
        public string GetFieldValue(string fieldName)
        {
            string value = string.Empty;
            bool found = false;

            if (Fields.Contains(fieldName))
            {
                value = Fields[fieldName].ToString();
                found = true;
            }

            else if (Fields.Contains(fieldName.ToUpper()))
            {
                value = Fields[fieldName.ToUpper()].ToString();
                found = true;
            }

            else if (Fields.Contains(fieldName.ToLower()))
            {
                value = Fields[fieldName.ToLower()].ToString();
                found = true;
            }

            // This also runs when a field was found but its text is empty, so a same-named
            // property can supply the value. The property scan has no break, so if several
            // properties match case-insensitively, the last one wins.
            if (value.Equals(string.Empty))
            {
                System.Type t = this.GetType();
                PropertyInfo[] props = t.GetProperties();
                string fUpper = fieldName.ToUpper();

                foreach (PropertyInfo prop in props)
                {
                    if (prop.Name.ToUpper().Equals(fUpper))
                    {
                        value = GetPropertyValue(prop);
                        found = true;
                    }
                }
            }

            // The comparison is case-sensitive, so only the exact spelling "DepositDescription"
            // gets the "N/A" substitute.
            if (fieldName.Equals("DepositDescription"))
            {
                if (value == "")
                {
                    value = "N/A";
                    found = true;
                }
            }

            // This catches mixed-case keys that the exact, upper and lower probes miss. For
            // example, the key "DepositDate" asked for as "depositdate" fails all three probes. If
            // no property matches either, this loop finds the key and returns its value.
            if (!found)
            {
                List<string> keys = new List<string>(Fields.GetKeys());
                foreach (string key in keys)
                {
                    if (key.Equals(fieldName, StringComparison.InvariantCultureIgnoreCase))
                    {
                        value = Fields[key].ToString();
                        break;
                    }
                }
            }
            
            return value;
        }
        
        /// <summary>
        /// A null property value becomes string.Empty. Exceptions thrown by the getter propagate to
        /// the caller.
        /// </summary>
        internal string GetPropertyValue(PropertyInfo prop)
        {
            try
            {
                object val = prop.GetValue(this, null);
                if (val != null)
                {
                    return val.ToString();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return string.Empty;
        }

        /// <summary>
        /// Refuses read-only properties with an ArgumentException that names the property.
        /// </summary>
        private void SetProperty(PropertyInfo prop, string value)
        {
            if (!prop.CanWrite)
                throw new ArgumentException("Read-Only Field. Cannot be edited.", prop.Name);

            // Parsing is chosen by the property's exact type and uses the current culture. For
            // example, "42" becomes an Int32 42 and "True" becomes a bool true. A float is parsed
            // as a double and then narrowed. An enum is parsed by member name or number, such as
            // "CaptureApi" for Origin. Malformed text throws from the parser. Types not listed
            // here reach SetValue with null.
            object valueConverted = null;
            if (prop.PropertyType == typeof(string))
                valueConverted = value;
            else if (prop.PropertyType == typeof(Int16))
                valueConverted = Int16.Parse(value);
            else if (prop.PropertyType == typeof(Int32))
                valueConverted = Int32.Parse(value);
            else if (prop.PropertyType == typeof(Int64))
                valueConverted = Int64.Parse(value);
            else if (prop.PropertyType == typeof(float))
                valueConverted = (float)Double.Parse(value);
            else if (prop.PropertyType == typeof(double))
                valueConverted = (double)Double.Parse(value);
            else if (prop.PropertyType == typeof(bool))
                valueConverted = Boolean.Parse(value);
            else if (prop.PropertyType == typeof(decimal))
                valueConverted = Decimal.Parse(value);
            else if (prop.PropertyType == typeof(Guid))
                valueConverted = new Guid(value);
            else if (prop.PropertyType.IsEnum)
                valueConverted = Enum.Parse(prop.PropertyType, value);

            prop.SetValue(this, valueConverted, null);
        }

        #endregion
        #region Events

        /// <summary>
        /// Notifications raised while events are suspended are discarded, not queued.
        /// </summary>
        public void SuspendEvents()
        {
            ThrowEvents = false;
        }

        /// <summary>
        /// When throwNow is true, a single "EventsResumed" notification is raised instead of the
        /// changes that were dropped while events were suspended.
        /// </summary>
        public void ResumeEvents(bool throwNow)
        {
            ThrowEvents = true;
            if (throwNow)
                OnPropertyChanged(new PropertyChangedEventArgs("EventsResumed"));
        }

        /// <summary>
        /// Defaults to raising "EventsResumed" immediately.
        /// </summary>
        public void ResumeEvents()
        {
            ResumeEvents(true);
        }

        /// <summary>
        /// Derived classes can override this method to change the gating. Handlers run
        /// synchronously on the thread that made the change.
        /// </summary>
        protected virtual void OnPropertyChanged(PropertyChangedEventArgs args)
        {
            if(ThrowEvents)
            {
                if(PropertyChanged != null)
                {
                    this.PropertyChanged(this, args);
                }
            }
        }

        /// <summary>
        /// Every change to the dictionary is reported under the single name "DynamicField", not
        /// under the affected key.
        /// </summary>
        void Fields_CollectionChanged(object sender, CollectionChangeEventArgs e)
        {
            OnPropertyChanged(new PropertyChangedEventArgs("DynamicField"));
        }

        #endregion
        #endregion
    }
}
