/*
 * Stores billing export configuration and merchant audit history in the database through stored
 * procedures, using Enterprise Library's SqlDatabase. Each data method gets a database from
 * GetDatabase, builds a stored-procedure command, binds typed parameters from an entity or id, and
 * runs it. The write methods take a DbTransaction, so callers group several writes and commit or
 * roll them back together. UpdateMerchantAuditHistories sends each audit entry to the add or
 * update path by its ObjectState. The list read marks entries Original, so a later save skips them
 * until their state changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.Common;
using System.Data.SqlTypes;

using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;

using Syrinex.Direct.Common;


using System.ServiceModel;
using System.ServiceModel.Configuration;

using System.Messaging;

namespace Syrinex.Direct.DepositGateway.Configuration
{
    /// <summary>
    /// This is the public class in our assembly.  This is like our "main" class.
    /// </summary>
    public partial class DGConfigAdminDataController
    {
        #region XAABillingExportConfiguration
        /// <summary>
        /// Inserts one billing export row; the caller creates the id, because it is passed in as a
        /// parameter and not read back. The command runs inside the caller's transaction, so
        /// nothing is permanent until that transaction commits.
        /// </summary>
        private static int AddXAABillingExportConfiguration(XAABillingExportConfiguration xaaBillingExportConfiguration, DbTransaction dbTransaction)
        {
            SqlDatabase db = GetDatabase();

            DbCommand dbCommand = db.GetStoredProcCommand(@"AddXAABillingExportConfiguration");
            
            db.AddInParameter(dbCommand, "@XAABillingExportConfigurationId", SqlDbType.UniqueIdentifier, xaaBillingExportConfiguration.XAABillingExportConfigurationId);
            db.AddInParameter(dbCommand, "@BillingOrganization", SqlDbType.NVarChar, xaaBillingExportConfiguration.BillingOrganization);
            // BillingStartDay is sent as NVarChar text, so whatever form the property holds
            // reaches the procedure as a string.
            db.AddInParameter(dbCommand, "@BillingStartDay", SqlDbType.NVarChar, xaaBillingExportConfiguration.BillingStartDay);
            db.AddInParameter(dbCommand, "@NewMerchantFeeServiceCode", SqlDbType.NVarChar, xaaBillingExportConfiguration.NewMerchantFeeServiceCode);
            db.AddInParameter(dbCommand, "@ActiveMerchantsServiceCode", SqlDbType.NVarChar, xaaBillingExportConfiguration.ActiveMerchantsServiceCode);
            db.AddInParameter(dbCommand, "@AccountsServiceCode", SqlDbType.NVarChar, xaaBillingExportConfiguration.AccountsServiceCode);
            db.AddInParameter(dbCommand, "@UsersServiceCode", SqlDbType.NVarChar, xaaBillingExportConfiguration.UsersServiceCode);
            db.AddInParameter(dbCommand, "@LocationsServiceCode", SqlDbType.NVarChar, xaaBillingExportConfiguration.LocationsServiceCode);
            db.AddInParameter(dbCommand, "@DepositsServiceCode", SqlDbType.NVarChar, xaaBillingExportConfiguration.DepositsServiceCode);
            db.AddInParameter(dbCommand, "@DebitItemsServiceCode", SqlDbType.NVarChar, xaaBillingExportConfiguration.DebitItemsServiceCode);
            
            db.AddInParameter(dbCommand, "@Source", SqlDbType.NVarChar, xaaBillingExportConfiguration.Source);

            // Returns the affected-row count that ExecuteNonQuery reports, which lets the caller
            // check whether the insert took effect.
            return db.ExecuteNonQuery(dbCommand, dbTransaction);
        }

        /// <summary>
        /// Binds the same parameter set as the add path, with the id as the row key. The returned
        /// row count lets a caller detect that no row matched the id.
        /// </summary>
        private static int UpdateXAABillingExportConfiguration(XAABillingExportConfiguration xaaBillingExportConfiguration, DbTransaction dbTransaction)
        {
            SqlDatabase db = GetDatabase();

            DbCommand dbCommand = db.GetStoredProcCommand(@"UpdateXAABillingExportConfiguration");
	
            db.AddInParameter(dbCommand, "@XAABillingExportConfigurationId", SqlDbType.UniqueIdentifier, xaaBillingExportConfiguration.XAABillingExportConfigurationId);
            db.AddInParameter(dbCommand, "@BillingOrganization", SqlDbType.NVarChar, xaaBillingExportConfiguration.BillingOrganization);
            db.AddInParameter(dbCommand, "@BillingStartDay", SqlDbType.NVarChar, xaaBillingExportConfiguration.BillingStartDay);
            db.AddInParameter(dbCommand, "@NewMerchantFeeServiceCode", SqlDbType.NVarChar, xaaBillingExportConfiguration.NewMerchantFeeServiceCode);
            db.AddInParameter(dbCommand, "@ActiveMerchantsServiceCode", SqlDbType.NVarChar, xaaBillingExportConfiguration.ActiveMerchantsServiceCode);
            db.AddInParameter(dbCommand, "@AccountsServiceCode", SqlDbType.NVarChar, xaaBillingExportConfiguration.AccountsServiceCode);
            db.AddInParameter(dbCommand, "@UsersServiceCode", SqlDbType.NVarChar, xaaBillingExportConfiguration.UsersServiceCode);
            db.AddInParameter(dbCommand, "@LocationsServiceCode", SqlDbType.NVarChar, xaaBillingExportConfiguration.LocationsServiceCode);
            db.AddInParameter(dbCommand, "@DepositsServiceCode", SqlDbType.NVarChar, xaaBillingExportConfiguration.DepositsServiceCode);
            db.AddInParameter(dbCommand, "@DebitItemsServiceCode", SqlDbType.NVarChar, xaaBillingExportConfiguration.DebitItemsServiceCode);

            db.AddInParameter(dbCommand, "@Source", SqlDbType.NVarChar, xaaBillingExportConfiguration.Source);

            return db.ExecuteNonQuery(dbCommand, dbTransaction);
        }

        /// <summary>
        /// Deletes by id only, within the caller's transaction. The affected-row count is
        /// discarded, so a missing id cannot be told apart from a successful delete.
        /// </summary>
        private static void RemoveXAABillingExportConfiguration(Guid xaaBillingExportConfigurationId, DbTransaction dbTransaction)
        {
            SqlDatabase db = GetDatabase();

            DbCommand dbCommand = db.GetStoredProcCommand(@"RemoveXAABillingExportConfiguration");

            db.AddInParameter(dbCommand, "@XAABillingExportConfigurationId", SqlDbType.UniqueIdentifier, xaaBillingExportConfigurationId);

            db.ExecuteNonQuery(dbCommand, dbTransaction);
        }
        #endregion

        #region MerchantAuditHistory
        /// <summary>
        /// Inserts one audit entry. No MerchantAuditHistoryId is bound, unlike the update path, so
        /// the procedure supplies the key. A null AuditDate or DateTime.MinValue would fall outside
        /// the SQL DateTime range, so it is replaced before binding.
        /// </summary>
        private static void AddMerchantAuditHistory(MerchantAuditHistory merchantAuditHistory, DbTransaction transaction)
        {
            SqlDatabase db = GetDatabase();

            DbCommand dbCommand = db.GetStoredProcCommand(@"AddMerchantAuditHistory");

            // Check audit datetime for MinValue and if so, switch to SqlDateTime MinValue equivalent, e.g. 1/1/1753 12:00:00 AM
            if (!merchantAuditHistory.AuditDate.HasValue || merchantAuditHistory.AuditDate.Value == DateTime.MinValue)
                merchantAuditHistory.AuditDate = (DateTime)SqlDateTime.MinValue;

            // The date substitution above writes back to the caller's object, so after this call
            // AuditDate holds a value even if it was null before.
            db.AddInParameter(dbCommand, "@MerchantId", SqlDbType.UniqueIdentifier, merchantAuditHistory.MerchantId);
            db.AddInParameter(dbCommand, "@AuditTypeId", SqlDbType.Int, merchantAuditHistory.AuditTypeId);
            db.AddInParameter(dbCommand, "@AuditReason", SqlDbType.NVarChar, merchantAuditHistory.AuditReason);
            db.AddInParameter(dbCommand, "@AuditUser", SqlDbType.NVarChar, merchantAuditHistory.AuditUser);
            db.AddInParameter(dbCommand, "@AuditDateTime", SqlDbType.DateTime, merchantAuditHistory.AuditDate);

            db.ExecuteNonQuery(dbCommand, transaction);
        }

        /// <summary>
        /// Walks the list in order within one transaction. New entries are inserted and Updated
        /// entries are rewritten. Entries in any other state, including Original ones from
        /// GetMerchantAuditHistoryByMerchantID, are skipped, and nothing here deletes audit rows.
        /// </summary>
        private static void UpdateMerchantAuditHistories(List<MerchantAuditHistory> merchantAuditHistoryList, DbTransaction transaction)
        {
            foreach (MerchantAuditHistory merchantAuditHistory in merchantAuditHistoryList)
            {
                switch (merchantAuditHistory.ObjectState)
                {
                    case ObjectState.New:
                        AddMerchantAuditHistory(merchantAuditHistory, transaction);
                        break;
                    case ObjectState.Updated:
                        UpdateMerchantAuditHistory(merchantAuditHistory, transaction);
                        break;
                }
            }
        }

        /// <summary>
        /// Rewrites the row keyed by MerchantAuditHistoryId. Unlike AddMerchantAuditHistory,
        /// AuditDate is bound as it stands, with no MinValue substitution.
        /// </summary>
        private static void UpdateMerchantAuditHistory(MerchantAuditHistory merchantAuditHistory, DbTransaction transaction)
        {
            SqlDatabase db = GetDatabase();

            DbCommand dbCommand = db.GetStoredProcCommand(@"UpdateMerchantAuditHistory");

            db.AddInParameter(dbCommand, "@MerchantAuditHistoryID", SqlDbType.UniqueIdentifier, merchantAuditHistory.MerchantAuditHistoryId);
            db.AddInParameter(dbCommand, "@MerchantId", SqlDbType.UniqueIdentifier, merchantAuditHistory.MerchantId);
            db.AddInParameter(dbCommand, "@AuditTypeId", SqlDbType.Int, merchantAuditHistory.AuditTypeId);
            db.AddInParameter(dbCommand, "@AuditReason", SqlDbType.NVarChar, merchantAuditHistory.AuditReason);
            db.AddInParameter(dbCommand, "@AuditUser", SqlDbType.NVarChar, merchantAuditHistory.AuditUser);
            db.AddInParameter(dbCommand, "@AuditDateTime", SqlDbType.DateTime, merchantAuditHistory.AuditDate);

            db.ExecuteNonQuery(dbCommand, transaction);
        }

        /// <summary>
        /// Reads all audit rows for one merchant outside any transaction. Each column is read with
        /// a direct cast, so a DBNull in any column throws InvalidCastException and the partly
        /// built list is lost.
        /// </summary>
        private static List<MerchantAuditHistory> GetMerchantAuditHistoryByMerchantID(Guid merchantId)
        {
            List<MerchantAuditHistory> merchantAuditHistories = new List<MerchantAuditHistory>();

            SqlDatabase db = GetDatabase();

            DbCommand dbCommand = db.GetStoredProcCommand(@"GetMerchantAuditHistoryListByMerchantID");

            db.AddInParameter(dbCommand, "@MerchantId", SqlDbType.UniqueIdentifier, merchantId);

            // The using block disposes the reader even if a cast throws midway.
            using (IDataReader dataReader = db.ExecuteReader(dbCommand))
            {
                while (dataReader.Read())
                {
                    // Original state keeps these entries out of UpdateMerchantAuditHistories until
                    // something marks them New or Updated.
                    MerchantAuditHistory merchantAuditHistory = new MerchantAuditHistory(ObjectState.Original);
                    merchantAuditHistory.MerchantAuditHistoryId = (Guid)dataReader["MerchantAuditHistoryId"];
                    merchantAuditHistory.MerchantId = (Guid)dataReader["MerchantId"];
                    merchantAuditHistory.MerchantDisplayName = (string)dataReader["MerchantDisplayName"];
                    merchantAuditHistory.AuditReason = (string)dataReader["AuditReason"];
                    merchantAuditHistory.AuditUser = (string)dataReader["AuditUser"];
                    merchantAuditHistory.AuditDate = (DateTime)dataReader["AuditDateTime"];
                    merchantAuditHistory.AuditTypeId = (int)dataReader["AuditTypeId"];
                    merchantAuditHistory.AuditTypeName = (string)dataReader["AuditTypeName"];
                    merchantAuditHistories.Add(merchantAuditHistory);
                }
            }
            return merchantAuditHistories;
        }
        #endregion

        #region Private Helper Methods
   
        /// <summary>
        /// Builds a one-line summary of the unsaved new audit entries on a merchant and returns an
        /// empty string when there are none. For example, three New entries on a merchant displayed
        /// as Main Street give "\n - 3 New audit entries added for Merchant 'Main Street'."; a
        /// single entry uses "entry" instead.
        /// </summary>
        private static string GetMerchantAuditHistoryModifiedDataText(Merchant merchant)
        {
            StringBuilder ModifyData = new StringBuilder();
            var x = merchant.MerchantAuditHistories;

            // Look for New Audits
            List<MerchantAuditHistory> merchantAuditHistories = merchant.MerchantAuditHistories.FindAll(delegate(MerchantAuditHistory a) { return a.ObjectState == ObjectState.New; });
            if (merchantAuditHistories.Count > 0)
            {
                ModifyData.Append(string.Format("\n - {0} New audit {1} added for Merchant '{2}'.", merchantAuditHistories.Count, merchantAuditHistories.Count == 1 ? "entry" : "entries", merchant.DisplayName));
            }
            return ModifyData.ToString();
        }

        /// <summary>
        /// Advances the reader by one row and maps only that row, returning null when no row is
        /// left. Fields read with ToString tolerate DBNull, unlike the casts in
        /// GetMerchantAuditHistoryByMerchantID. AuditDate and AuditTypeName are not set, and
        /// userName is not used.
        /// </summary>
        private static MerchantAuditHistory ReadMerchantAuditHistoryData(IDataReader dataReader, string userName)
        {
            MerchantAuditHistory merchantAuditHistory = null;
            if (dataReader.Read())
            {
                merchantAuditHistory = new MerchantAuditHistory();
                merchantAuditHistory.MerchantAuditHistoryId = (Guid)dataReader["MerchantAuditHistoryId"];
                merchantAuditHistory.MerchantId = (Guid)dataReader["MerchantId"];
                merchantAuditHistory.AuditTypeId = (int)dataReader["AuditTypeId"];
                merchantAuditHistory.AuditUser = dataReader["AuditUser"].ToString();
                merchantAuditHistory.AuditReason = dataReader["AuditReason"].ToString();
                merchantAuditHistory.MerchantDisplayName = dataReader["MerchantDisplayName"].ToString();
            }
            return merchantAuditHistory;
        }
		#endregion

        #region DataController methods

        public static bool IsQuestionHasUserResponse = false;

        /// <summary>
        /// Scans the reader's column names with a case-insensitive ordinal match and returns on the
        /// first hit. Callers can use this to test for optional columns before indexing by name,
        /// because indexing by a missing name throws.
        /// </summary>
        private static bool ColumnExists(IDataReader reader, string columnName)
        {
            for (int i = 0; i < reader.FieldCount; i++)
            {
                if (reader.GetName(i).Equals(columnName, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }


        #endregion

        public static string DatabaseSettingsName = string.Empty;

    }


}
