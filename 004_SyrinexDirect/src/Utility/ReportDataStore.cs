/*
 * Gives report code a cursor over a DataSet: the caller sets TableIndex and RowIndex, then reads
 * columns of that row by name through GetFieldValue. The string constants are column names for
 * callers to pass in. Both indexes start at 0, which is the first row of the first table.
 */
using System.Data;

namespace Syrinex.Direct.Utility
{
    public abstract class ReportDataStore
    {
        // provide standard attributes for various Report Formats
        public const string InstitutionId = "InstitutionId";
        public const string InstitutionName = "InstitutionName";
        public const string DepositId = "DepositID";
        public const string RoutingNumber = "RoutingNumber";
        public const string Account = "Account";
        public const string OfxAmountType = "AmountType";
        public const string TransmissionDate = "TransmissionDate";
        public const string Amount = "Amount";
        public const string ItemId = "itemId";
        public const string Serial = "serial";
        public const string AccountType = "AccountType";
        public const string StartDate = "StartDate";
        public const string EndDate = "EndDate";
        public const string IntuitBrandingID = "IntuitBrandingID";
        public const string DefaultRoutingNumber = "DefaultRoutingNumber";

        private DataSet reportDS;
        private int _tblIndex;
        private int _rowIndex;

        public ReportDataStore(DataSet dataSource) 
        {
            reportDS = dataSource;
        }

        public int TableIndex
        {
            get { return _tblIndex; }
            set { _tblIndex = value; }
        }

        public int RowIndex
        {
            get { return _rowIndex; }
            set { _rowIndex = value; }
        }

        /// <summary>
        /// Reads the named column at the current table and row and converts it with ToString, so a
        /// DBNull cell yields an empty string. An index past the tables or rows, or a column name
        /// the table lacks, throws from the DataSet lookup instead of returning a value.
        /// </summary>
        public string GetFieldValue(string fieldName)
        {
            return reportDS.Tables[_tblIndex].Rows[_rowIndex][fieldName].ToString();
        }
    }
}
