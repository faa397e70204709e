#region Imported Namespaces

using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

#endregion

namespace Syrinex.Direct.Utility
{
    /// <summary>
    /// ExtendedPropertyChangedEventArgs class
    /// 
    /// Class extends the normal EventArgs with properties:
    /// 
    /// - CurrentValue and PreviousValue
    /// </summary>
    [ComVisible(false)]
    public abstract class ExtendedPropertyChangedEventArgs : PropertyChangedEventArgs
    {
        /// <summary>
        /// Both values stay null unless the three-argument constructor is used; there are no
        /// setters, so the values are fixed at construction.
        /// </summary>
        private object _previousValue;
        private object _currentValue;

        /// <summary>
        /// Parameterless (empty) constructor for PropertyChangedEventArgs class
        /// </summary>
        public ExtendedPropertyChangedEventArgs()
            : this(string.Empty)
        {
        }

        /// <summary>
        /// Constructor of PropertyChangedEventArgs class - use when serializing is required
        /// </summary>
        public ExtendedPropertyChangedEventArgs(string propertyName)
            : base(propertyName)
        {
        }

        /// <summary>
        /// previousVaue is stored as given; null means the property had no earlier value.
        /// </summary>
        public ExtendedPropertyChangedEventArgs(string propertyName, object previousVaue, object currentValue)
            : this(propertyName)
        {
            this._previousValue = previousVaue;
            this._currentValue = currentValue;
        }

        /// <summary>
        /// Current value after the PropertyChanged occurred
        /// </summary>
        public object CurrentValue
        {
            get { return this._currentValue; }
        }

        /// <summary>
        /// Previous value before the PropertyChanged occurred
        /// </summary>
        public object PreviousValue
        {
            get { return this._previousValue; }
        }
    }
}
