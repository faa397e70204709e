/*
 * Pairs a display name with a Guid for XML serialization as "name" and "id" attributes. Equality,
 * ordering and hashing all use the name alone, so two instances with different ids but the same
 * name are equal. Comparison works against any object's ToString, so a NameId can also equal a
 * plain string with the same text.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Syrinex.EvvaDex
{    
    [Serializable]
    public class NameId : IComparable
    {
        /// <summary>
        /// Shared instance with an empty name; IsEmpty checks only the name, so any instance with
        /// an empty name also reports empty.
        /// </summary>
        public readonly static NameId Empty = new NameId(string.Empty, Guid.Empty);
        
        private string _name = string.Empty;
        private Guid _id = Guid.Empty;

        public NameId()
        {         
        }

        public NameId(string name, Guid id)
        {            
            this._name = name;            
            this._id = id;
        }

        public override string ToString()
        {
            return _name;
        }

        public bool IsEmpty
        {
            get
            {
                return (_name.Length == 0);
            }
        }

        public static bool operator == (NameId name1, NameId name2)
        {
            // object.Equals handles the null cases before calling the instance Equals, so two
            // nulls are equal and one null is not.
            if (object.Equals(name1, (NameId)null) && object.Equals(name2, (NameId)null))
            {
                return true;
            }
            if (object.Equals(name1, (NameId)null) || object.Equals(name2, (NameId)null))
            {
                return false;
            }
            
            return name1.Equals(name2);
        }

        public static bool operator != (NameId name1, NameId name2)
        {
            return !(name1 == name2);
        }

        public static bool operator < (NameId name1, NameId name2)
        {
            // The null tests use the overloaded ==. A null left operand gives false, while a null
            // right operand makes CompareTo return 1, so < is false and > is true.
            if (name1 == null && name2 == null)
            {
                return false;
            }
            if (name1 == null)
            {
                return false;
            }
            else
            {
                return name1.CompareTo(name2) < 0;
            }
        }

        public static bool operator > (NameId name1, NameId name2)
        {
            if (name1 == null && name2 == null)
            {
                return false;
            }
            if (name1 == null)
            {
                return false;
            }
            else
            {
                return name1.CompareTo(name2) > 0;
            }
        }

        public override bool Equals(object obj)
        {
            // Because CompareTo uses obj.ToString(), a string "abc" equals a NameId named "abc",
            // and the Id never takes part.
            return (CompareTo(obj) == 0);
        }

        public override int GetHashCode()
        {
            return this._name.GetHashCode();
        }

        #region IComparable Members

        [XmlAttribute("name")]
        public string Name    
        {
            get { return _name; }
            set { _name = value; }
        }

        [XmlAttribute("id")]
        public Guid Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public int CompareTo(object obj)
        {
            if (obj == null)
            {
                return 1;
            }
            else
            {
                // Uses a culture-sensitive string comparison of the two names; null always sorts
                // below this instance.
                return string.Compare(_name, obj.ToString());
            }
        }

        #endregion
    }
}
