using System;
using System.Xml.Serialization;

namespace Syrinex.Direct.Utility
{
    /// <summary>
    /// Serves as the base name class for all entities having a Name.
    /// </summary>
    [Serializable]
    [XmlType(Namespace=DirectNamespace.DirectUtil)]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class NameBase : ISortable
    {
        #region Data
        /// <summary>
        /// The name starts as String.Empty and the setter turns null into an empty string, so Name
        /// is never null.
        /// </summary>
        private string _name = String.Empty;
        #endregion

        #region Construction
        public NameBase()
        {
        }

        public NameBase(string name)
            : this()
        {
            Name = name;
        }
        #endregion

        #region Properties
        public virtual string Name
        {
            get { return _name; }
            set
            {
                if(value != null)
                {
                    _name = value;
                }
                else
                {
                    _name = string.Empty;
                }
            }
        }

        /// <summary>
        /// IndexName reads the field directly, so a subclass that overrides Name does not change
        /// it.
        /// </summary>
        public string IndexName
        {
            get { return _name; }
        }
        #endregion

        #region NameBase overrides
        /// <summary>
        /// Equality ignores case and also matches plain strings, but any other argument type,
        /// including null, is not equal; GetHashCode is not overridden, so equal names
        /// can hash differently in hashed collections.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is NameBase)
            {
                NameBase nb = (NameBase)obj;
                return (string.Compare(this.Name, nb.Name, true) == 0);
            }
            else if (obj is string)
            {
                return (string.Compare(this.Name, (string)obj, true) == 0);
            }
            else
                return false;
        }
        #endregion
    }
}
