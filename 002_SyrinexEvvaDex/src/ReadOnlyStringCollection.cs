namespace Syrinex.EvvaDex
{
    // System
    using System;
    using System.Collections;

    /// <summary>
    /// A read-only view whose items are copied from the source list once, at construction; later
    /// changes to that list are not seen.
    /// </summary>
    public class ReadOnlyStringCollection : ReadOnlyCollectionBase
    {        
        #region "constructors"
        /// <summary>
        /// Initializes a new instance of the <see cref="ReadOnlyStringCollection"/> class.
        /// </summary>
        public ReadOnlyStringCollection() {}

        /// <summary>
        /// Initializes a new instance of the <see cref="ReadOnlyStringCollection"/> class.
        /// </summary>
        /// <param name="sourceList">The source list.</param>
        public ReadOnlyStringCollection(IList sourceList)
        {
            
            // AddRange throws when sourceList is null.
            InnerList.AddRange(sourceList);
        }


        #endregion

        #region Indexer

        /// <summary>
        /// Gets the <see cref="System.String"/> at the specified index.
        /// </summary>
        /// <param name="index">The index.</param>
        public string this[int index]
        {
            // Items are stored as objects and converted on read, so a null item throws here.
            get { return InnerList[index].ToString(); }
        }
        #endregion

        #region Functions

        /// <summary>
        /// Determines whether the specified value is contains.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>
        /// 	<c>true</c> if the specified value is contains; otherwise, <c>false</c>.
        /// </returns>
        public bool Contains(string value)
        {
            // Matching uses Equals on the stored objects, so only items that are strings can equal
            // the value.
            return InnerList.Contains(value);
        }

        /// <summary>
        /// Indexes the of.
        /// </summary>
        /// <param name="value">The value.</param>
        public int IndexOf(string value)
        {
            return InnerList.IndexOf(value);
        }


        /// <summary>
        /// Copies to.
        /// </summary>
        /// <param name="array">The array.</param>
        /// <param name="index">The index.</param>
        public void CopyTo(string[] array, int index)
        {
            InnerList.CopyTo(array, index);
        }


        #endregion

    }
}
