using System;

namespace Syrinex.Capture.Utility
{
    /// <summary>
    /// duplicate check index member
    /// </summary>
    [Serializable()]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DuplicateCheckerIndex
    {
        /// <summary>
        /// Links to neighbouring entries. They take no part in Equals, and ToString reports only
        /// whether they are set.
        /// </summary>
        private DuplicateCheckerIndex _nextOldest = null;
        private DuplicateCheckerIndex _previous = null;

        /// <summary>
        /// comparison method between an instance and another object
        /// </summary>
        /// <param name="obj">the comparison value</param>
        /// <returns>bool equal or not equal</returns>
        public override bool Equals(object obj)
        {
            // Equality is file id plus address only. A null obj throws NullReferenceException and
            // an object of another type throws InvalidCastException.
            DuplicateCheckerIndex index = (DuplicateCheckerIndex)obj;
            if(index.FileID != FileID) return false;
            if(index.FileAddress != FileAddress) return false;
            return true;
        }

        /// <summary>
        /// get hash code
        /// </summary>
        /// <returns>hash code</returns>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// formatted string output
        /// </summary>
        /// <returns>formatted string</returns>
        public override string ToString()
        {
            bool hasNext = false;
            bool hasPrevious = false;

            if (NextOldest != null)
                hasNext = true;

            if (Previous != null)
                hasPrevious = true;

            // Links are shown only as present or absent, so printing one entry never walks the
            // chain.
            return "FileId [" + _fileID + "] FileAddress [" 
                              + _fileAddress + "] Has next oldest [" 
                              + hasNext.ToString() + "] with previous [" 
                              + hasPrevious.ToString() + "]";
        }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="fileAddress">file offset address</param>
        /// <param name="fileID">file id of the history details</param>
        public DuplicateCheckerIndex(long fileAddress, byte fileID)
        {
            _fileAddress = fileAddress;
            _fileID = fileID;
            _nextOldest = null;
            _previous = null;
        }

        /// <summary>
        /// file offset address
        /// </summary>
        public long FileAddress
        {
            get { return _fileAddress; }
            // The address can be changed after construction, but FileID is fixed by the
            // constructor.
            set { _fileAddress = value; }
        }

        /// <summary>
        /// history file identifier
        /// </summary>
        public byte FileID
        {
            get { return _fileID; }
        }

        /// <summary>
        /// next oldest
        /// </summary>
        public DuplicateCheckerIndex NextOldest
        {
            get { return _nextOldest; }
            set { _nextOldest = value; }
        }

        /// <summary>
        /// previous
        /// </summary>
        public DuplicateCheckerIndex Previous
        {
            get { return _previous; }
            set { _previous = value; }
        }

        /// <summary>
        /// These defaults are always overwritten by the constructor; 255 is outside the two valid
        /// history file ids.
        /// </summary>
        private long _fileAddress = -1;

        private byte _fileID = Byte.MaxValue;
    }
}
