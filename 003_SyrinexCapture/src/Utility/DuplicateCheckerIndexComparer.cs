/*
 * Lets ArrayList.BinarySearch compare stored duplicate-check index entries with a MICR being
 * searched for. Each comparison reads the entry's MICR from the history files through
 * DuplicateCheckerHistory.GetString, using the entry's file id and offset, and compares it with
 * the target string.
 */
using System;
using System.Collections;

namespace Syrinex.Capture.Utility
{
	/// <summary>
	/// The comparer for duplicate check indexes
	/// </summary>
	[Serializable()]
	[System.Runtime.InteropServices.ComVisible(false)]
    public class DuplicateCheckerIndexComparer : IComparer
	{
        /// <summary>
        /// Shared history reader. Each Compare call seeks and reads one record through it, so a
        /// search costs one file read per probe.
        /// </summary>
        private DuplicateCheckerHistory _dupHistory;
	
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="dupHist">the duplicate check history</param>
		public DuplicateCheckerIndexComparer(DuplicateCheckerHistory dupHist)
		{
			_dupHistory = dupHist;
		}

        /// <summary>
        /// comparison method
        /// </summary>
        /// <param name="first">history index</param>
        /// <param name="second">search target string</param>
        /// <returns>comparison result(-1:target value is smaller/0:same/+1:target value is bigger)</returns>
		public int Compare(Object first, Object second)
		{
            int result;
            try
            {
                DupTrace.TraceStart("Compare()");

                // ArrayList.BinarySearch passes the list element first and the searched value
                // second, so first is an index entry and second is the MICR string.
                DuplicateCheckerIndex first0 = (DuplicateCheckerIndex)first;
                string slopindex1 = string.Empty;
                string slopindex2 = string.Empty;

                if (first == null)
                    throw new ArgumentNullException(" The first compare argument is null.");

                if (second == null)
                    throw new ArgumentNullException(" The second compare argument is null.");

                DupTrace.Trace("Compare() arguments: First=" + first0.ToString() + ", Second=" + second.ToString());

                slopindex1 = _dupHistory.GetString(first0.FileID, first0.FileAddress);
                slopindex2 = (string)second;

                // String.CompareTo is culture-sensitive, so the list must already be sorted under
                // the same comparison for the binary search to hold. A record that fails to read
                // comes back as "" and sorts before any non-empty MICR.
                result = slopindex1.CompareTo(slopindex2);

                DupTrace.TraceStop("Compare()");

            }
            catch(Exception ex)
            {
                DupTrace.TraceError("Exception during Compare(): " + ex.ToString());
                throw ex;
            }

            return result;
		}
    }
}
