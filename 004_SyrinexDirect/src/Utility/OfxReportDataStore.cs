using System;
using System.Data;

namespace Syrinex.Direct.Utility
{
	/// <summary>
	/// Class to get the data from the OFX Report DataSet
	/// </summary>
	public class OfxReportDataStore : ReportDataStore
	{
		public DataSet reportDS;
        private int _tblIndex;
        private int _rowIndex;

		/// <summary>
		/// The same DataSet is kept here and passed to the base, so both read the same tables.
		/// </summary>
		public OfxReportDataStore(DataSet dataSource) : base(dataSource)
		{
			reportDS = dataSource; 
		}

        /// <summary>
        /// Gets or sets the index of the Table.
        /// </summary>
        public new int TableIndex
        {
            get { return _tblIndex; }
            set
            {
                // The base index and the local copy are set together, because GetAccountType reads
                // the local copy and GetFieldValue works through the base.
                base.TableIndex = value;
                _tblIndex = value;
            }
        }

        /// <summary>
        /// Gets or sets the index of the Row.
        /// </summary>
        public new int RowIndex
        {
            get { return _rowIndex; }
            set
            {
                base.RowIndex = value;
                _rowIndex = value;
            }
        }

	    public string GetAccountType()
		{
            // This indexes the DataSet directly and throws if the table or row index is out of
            // range; a DBNull value becomes an empty string.
            return reportDS.Tables[_tblIndex].Rows[_rowIndex][AccountType].ToString();
        }
		
	    public string GetAmount()
		{ 
			string strTemp = "";
			strTemp = GetFieldValue(Amount);
			// Removing the commas that group thousands gives a string that parses as a number, for
			// example "1,234.50" becomes "1234.50".
			strTemp = strTemp.Replace(",", "");
			return strTemp;
		}
	
	}
}
