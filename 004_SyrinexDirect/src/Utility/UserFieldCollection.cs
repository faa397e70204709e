/*
 * Ordered list of UserField entries backed by the InnerList of ReadOnlyCollectionBase, filled from
 * an existing IList or through Add, and read by position or by field name.
 */
using System;
using System.Collections;
using System.Xml.Serialization;

namespace Syrinex.Direct.Utility
{
    [Serializable]
    [XmlType(Namespace = DirectNamespace.DirectUtil)]
    public class UserFieldCollection : ReadOnlyCollectionBase
    {

        public UserFieldCollection()
        {
			
        }

        /// <summary>
        /// Copies the source list's element references without type checks, so a non-UserField
        /// element only fails with InvalidCastException when an indexer reads it.
        /// </summary>
        public UserFieldCollection(IList sourceList)
        {
            InnerList.AddRange(sourceList);
        }


        public UserField this[int index]
        {
            get
            {
                return (UserField) InnerList[index];
            }
        }

        public void Add(UserField field)
        {
            InnerList.Add(field);
        }


        /// <summary>
        /// Linear scan with case-sensitive string equality that returns the first match, so later
        /// fields with the same name cannot be reached by name; returns null when none matches.
        /// </summary>
        public UserField this[string index]
        {
            get
            {
                for(int n =0; n<InnerList.Count;n++)
                {
                    if(((UserField)InnerList[n]).FieldName == index)
                        return (UserField)InnerList[n];
                }
                return null;
            }
        }

        /// <summary>
        /// UserField does not override Equals, so IndexOf and Contains match by reference, not by
        /// name or value.
        /// </summary>
        public int IndexOf(UserField value)
        {
            return (InnerList.IndexOf(value));
        }

        public Boolean Contains(UserField value)
        {
            return (InnerList.Contains(value));
        }

        public void CopyTo(UserField[] array, int index)
        {
            InnerList.CopyTo(array, index);
        }
    }
}
