using System;
using System.Collections.Generic;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;

namespace Syrinex.Ach.OptOut
{
    public class AchDataController
    {
        // Constants ////////////////////
        private const string AchDatabase = "SyrinexAch";
        /// <summary>
        /// Parameter names must match the stored procedure signatures exactly, including the
        /// leading @.
        /// </summary>
        private const string P_EntityId = "@EntityId";
        private const string P_RoutingNumber = "@RoutingNumber";
        private const string P_AccountNumber = "@AccountNumber";
        private const string P_Application = "@Application";
        private const string P_CanbeInherited = "@CanbeInherited";
        private const string P_ReturnStatus = "@ReturnStatus";
        /////////////////////////////////
        public static int AddAchOptOutAccount(AchOptOutAccount achOptOutAccount, bool canBeInherited)
        {
            // Every method opens the database by its configured name, so the connection string
            // must exist under this name in configuration.
            SqlDatabase db = DatabaseFactory.CreateDatabase(AchDatabase) as SqlDatabase;
            DbCommand cmd = db.GetStoredProcCommand("InsertAchOptOutAccount");
            db.AddInParameter(cmd, AchDataController.P_Application, SqlDbType.VarChar, achOptOutAccount.Application);
            db.AddInParameter(cmd, AchDataController.P_EntityId, SqlDbType.UniqueIdentifier, achOptOutAccount.EntityId);
            db.AddInParameter(cmd, AchDataController.P_AccountNumber, SqlDbType.VarChar, achOptOutAccount.AccountNumber);
            db.AddInParameter(cmd, AchDataController.P_RoutingNumber, SqlDbType.VarChar, achOptOutAccount.RoutingNumber);
            db.AddInParameter(cmd, AchDataController.P_CanbeInherited, SqlDbType.Bit, canBeInherited);
            // The procedure reports its outcome through this output parameter; the size is given
            // as 0 because an int needs no length.
            db.AddOutParameter(cmd, AchDataController.P_ReturnStatus, SqlDbType.Int, 0);
            db.ExecuteNonQuery(cmd);
            // The status is read only after ExecuteNonQuery returns, when the output value has
            // been filled in. A DBNull value turns into an empty string here, and Int32.Parse then
            // throws a FormatException.
            return Int32.Parse(cmd.Parameters[AchDataController.P_ReturnStatus].Value.ToString());
        }
        /// <summary>
        /// Remove an AchOptOutAccount from the database.
        /// </summary>
        /// <param name="achOptOutAccount">The AchOptOutAccount to be removed.</param>
        /// <returns>True once the removal has been executed against the database.</returns>
        public static bool RemoveAchOptOutAccount(AchOptOutAccount achOptOutAccount)
        {
            SqlDatabase db = DatabaseFactory.CreateDatabase(AchDatabase) as SqlDatabase;
            DbCommand cmd = db.GetStoredProcCommand("RemoveAchOptOutAccount");
            db.AddInParameter(cmd, AchDataController.P_EntityId, SqlDbType.UniqueIdentifier, achOptOutAccount.EntityId);
            db.AddInParameter(cmd, AchDataController.P_AccountNumber, SqlDbType.VarChar, achOptOutAccount.AccountNumber);
            db.AddInParameter(cmd, AchDataController.P_RoutingNumber, SqlDbType.VarChar, achOptOutAccount.RoutingNumber);
            db.ExecuteNonQuery(cmd);
            return true;
        }
        /// <summary>
        /// Gets all of the opt-out accounts for an EntityId.
        /// </summary>
        /// <param name="entityId">The EntityId to search.</param>
        /// <returns>The opt-out accounts of the EntityId.</returns>
        public static List<AchOptOutAccount> GetAchOptOutAccounts(Guid entityId)
        {
            List<AchOptOutAccount> accounts = new List<AchOptOutAccount>();
            SqlDatabase db = DatabaseFactory.CreateDatabase(AchDatabase) as SqlDatabase;
            DbCommand cmd = db.GetStoredProcCommand("GetAchOptOutAccounts");
            db.AddInParameter(cmd, AchDataController.P_EntityId, SqlDbType.UniqueIdentifier, entityId);

            using (IDataReader reader = db.ExecuteReader(cmd))
            {
                while (reader.Read())
                {
                    AchOptOutAccount achOptOutAccount = new AchOptOutAccount();
                    achOptOutAccount.EntityId = (Guid)reader[AchConstants.EntityId];
                    achOptOutAccount.Application = (string)reader[AchConstants.Application];
                    achOptOutAccount.RoutingNumber = (string)reader[AchConstants.RoutingNumber];
                    achOptOutAccount.AccountNumber = (string)reader[AchConstants.AccountNumber];
                    accounts.Add(achOptOutAccount);
                }
            }
            return accounts;
        }

        /// <summary>
        /// Searches the opt-out accounts of an EntityId by routing and account number.
        /// </summary>
        /// <param name="entityId">The EntityId to search.</param>
        /// <param name="routingNumber">The routing number to search for.</param>
        /// <param name="accountNumber">The account number to search for.</param>
        /// <returns>The opt-out accounts that were found.</returns>
        public static List<AchOptOutAccount> SearchAchOptOutAccounts(Guid entityId, string routingNumber, string accountNumber)
        {
            List<AchOptOutAccount> accounts = new List<AchOptOutAccount>();
            SqlDatabase db = DatabaseFactory.CreateDatabase(AchDatabase) as SqlDatabase;
            DbCommand cmd = db.GetStoredProcCommand("SearchAchOptOutAccounts");
            db.AddInParameter(cmd, P_EntityId, SqlDbType.UniqueIdentifier, entityId);
            db.AddInParameter(cmd, P_AccountNumber, SqlDbType.VarChar, accountNumber);
            db.AddInParameter(cmd, P_RoutingNumber, SqlDbType.VarChar, routingNumber);

            using (IDataReader reader = db.ExecuteReader(cmd))
            {
                while (reader.Read())
                {
                    AchOptOutAccount achOptOutAccount = new AchOptOutAccount();
                    achOptOutAccount.EntityId = (Guid)reader[AchConstants.EntityId];
                    achOptOutAccount.Application = (string)reader[AchConstants.Application];
                    achOptOutAccount.RoutingNumber = (string)reader[AchConstants.RoutingNumber];
                    achOptOutAccount.AccountNumber = (string)reader[AchConstants.AccountNumber];
                    accounts.Add(achOptOutAccount);
                }
            }
            return accounts;
        }
        /// <summary>
        /// Remove all AchOptOutAccounts of an EntityId from the database.
        /// </summary>
        /// <param name="entityId">The AchOptOutAccount EntityId to be removed.</param>
        /// <returns>True once the removal has been executed against the database.</returns>
        public static bool RemoveAchOptOutAccountsByEntityId(Guid entityId)
        {
            SqlDatabase db = DatabaseFactory.CreateDatabase(AchDatabase) as SqlDatabase;
            DbCommand cmd = db.GetStoredProcCommand("RemoveAchOptOutAccountsByEntityId");
            db.AddInParameter(cmd, P_EntityId, SqlDbType.UniqueIdentifier, entityId);
            db.ExecuteNonQuery(cmd);
            return true;
        }

        /// <summary>
        /// Given a comma separated list of EntityIds, return all records that match.
        /// </summary>
        /// <param name="entityIds">A comma separated list of EntityIds.</param>
        /// <returns>A list of AchOptOutAccounts that match the EntityIds.</returns>
        public static List<AchOptOutAccount> CheckOptOutStatus(string entityIds)
        {
            SqlDatabase db = DatabaseFactory.CreateDatabase(AchDatabase) as SqlDatabase;
            DbCommand cmd = db.GetStoredProcCommand("GetAchOptOutAccountsByEntityIds");

            // The parameter name is given inline because no other method uses it.
            db.AddInParameter(cmd, "@EntityIds", SqlDbType.Text, entityIds);

            List<AchOptOutAccount> achOptOutAccounts = new List<AchOptOutAccount>();

            using (IDataReader reader = db.ExecuteReader(cmd))
            {
                while (reader.Read())
                {
                    AchOptOutAccount record = new AchOptOutAccount();
                    record.EntityId = (Guid)reader[AchConstants.EntityId];
                    record.Application = (string)reader[AchConstants.Application];
                    record.RoutingNumber = (string)reader[AchConstants.RoutingNumber];
                    record.AccountNumber = (string)reader[AchConstants.AccountNumber];

                    achOptOutAccounts.Add(record);
                }
            }

            return achOptOutAccounts;
        }

        /// <summary>
        /// Given a set of items, check to see if any are opted out, returning only the positive results.
        /// </summary>
        /// <param name="itemXml">the xml representing the items.</param>
        /// <returns>The first table of results, or null when none is returned.</returns>
        public static DataTable GetOptOutStatusForItems(string itemXml)
        {
            SqlDatabase db = DatabaseFactory.CreateDatabase(AchDatabase) as SqlDatabase;
            DbCommand cmd = db.GetStoredProcCommand("GetOptOutStatusForItems");

            db.AddInParameter(cmd, "@ItemXml", SqlDbType.Xml, itemXml);
            db.AddInParameter(cmd, "@OnlyReturnPositiveResults", SqlDbType.Bit, true);

            DataSet dataSet =  db.ExecuteDataSet(cmd);
            // Callers have to handle null when the procedure returns no result set; an empty table
            // is returned as it is.
            if (dataSet.Tables.Count > 0)
            {
                return dataSet.Tables[0];
            }
            else { return null; }
        }
    }
}
