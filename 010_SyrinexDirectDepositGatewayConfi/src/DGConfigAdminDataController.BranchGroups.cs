/*
 * Reads and writes branch group configuration, plus lookups for branches, merchant locations and
 * merchant user geolocations, all through stored procedures on a database obtained from
 * GetDatabase. Read methods turn reader rows into result objects, and GetBranchGroup also copies
 * the owning institution's settings into the group's inherited fields. Add and update map
 * Guid.Empty references to database NULL, then run the procedure and a change-log insert in one
 * transaction that is committed or rolled back together. UpdateBranchGroup calls
 * CheckBranchGroupTimeStamp before writing and returns early on any status other than Success.
 * RemoveBranchGroup loads the group first so its name can go into the log entry.
 */
using Syrinex.Direct.DepositGateway.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;



namespace Syrinex.Direct.DepositGateway.Configuration
{
    public partial class DGConfigAdminDataController
    {

        /// <summary>
        /// Returns one UserGeolocation per row that the procedure yields for the merchant; when no
        /// rows come back, the list is empty rather than null.
        /// </summary>
        public static List<UserGeolocation> GetMerchantUsersGeolocationByMerchant(Guid merchantId)
        {
            var result = new List<UserGeolocation>();
            var db = GetDatabase();

            using (DbCommand dbCommand = db.GetStoredProcCommand("GetMerchantUsersGeolocationByMerchant"))
            {
                // The merchant id is the only filter passed, so which users and rows appear is
                // decided entirely by the stored procedure.
                db.AddInParameter(dbCommand, "@MerchantId", SqlDbType.UniqueIdentifier, merchantId);

                using (IDataReader dr = db.ExecuteReader(dbCommand))
                {
                    while (dr.Read())
                    {
                        var userGeolocation = new UserGeolocation();
                        // These direct casts expect non-null columns of matching type; a DBNull in
                        // any of the three columns makes the cast throw InvalidCastException,
                        // which stops the whole read.
                        userGeolocation.MerchantUser = (string)dr["MerchantUser"];
                        userGeolocation.Geolocation = (string)dr["Geolocation"];
                        userGeolocation.IsDefault = (bool)dr["IsDefault"];

                        // Rows are appended in reader order, so the list keeps whatever ordering
                        // the procedure returns.
                        result.Add(userGeolocation);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Passes the location id and the LastModifiedDate the caller currently holds to the check
        /// procedure, and returns the status the procedure writes to its output parameter.
        /// </summary>
        public static CRUDOperationStatus CheckMerchantLocationTimeStamp(MerchantLocation merchantLocation)
        {
            var db = GetDatabase();

            using (DbCommand dbCommand = db.GetStoredProcCommand("CheckMerchantLocationTimeStamp"))
            {
                db.AddInParameter(dbCommand, "@MerchantLocationId", SqlDbType.UniqueIdentifier, merchantLocation.MerchantLocationId);
                db.AddInParameter(dbCommand, "@LastModifiedDate", SqlDbType.DateTime, merchantLocation.LastModifiedDate);
                // The output parameter is declared with a size argument of 8 and is read back only
                // after the command has executed.
                db.AddOutParameter(dbCommand, "@ReturnValue", SqlDbType.Int, 8);

                // Runs on its own connection without a transaction; the procedure's answer comes
                // only through @ReturnValue, not through a row count.
                db.ExecuteNonQuery(dbCommand);

                // Unboxes the integer output straight into CRUDOperationStatus, so the procedure
                // must return a number that matches one of the enum's values; a NULL output would
                // make this cast throw.
                CRUDOperationStatus dbOperationStatus = (CRUDOperationStatus)db.GetParameterValue(dbCommand, "@ReturnValue");

                return (dbOperationStatus);

            }
        }


        /// <summary>
        /// Lists the branch groups of one institution as lightweight id/name entries, each tagged
        /// as a BranchGroup config type.
        /// </summary>
        public static List<LightWeightConfigObject> GetBranchGroupsByInstitution(Guid institutionId)
        {
            var result = new List<LightWeightConfigObject>();

            var db = GetDatabase();

            using (DbCommand dbCommand = db.GetStoredProcCommand("GetBranchGroupListByInstitution"))
            {
                db.AddInParameter(dbCommand, "@InstitutionId", SqlDbType.UniqueIdentifier, institutionId);

                using (IDataReader dr = db.ExecuteReader(dbCommand))
                {
                    while (dr.Read())
                    {
                        var lwInstitution = new LightWeightConfigObject();
                        // Takes the id from the BranchGroupId column and the name from Name; both
                        // are cast without a DBNull check.
                        lwInstitution.Id = (Guid)dr["BranchGroupId"];
                        lwInstitution.Name = (string)dr["Name"];
                        // The type tag is set here rather than read from the row, because every
                        // row from this procedure is a branch group.
                        lwInstitution.ConfigType = ConfigObjectType.BranchGroup;
                        result.Add(lwInstitution);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Loads one branch group with its own references and the institution-level values it
        /// inherits; returns null when the procedure yields no row.
        /// </summary>
        public static BranchGroup GetBranchGroup(Guid branchGroupId)
        {
            BranchGroup result = null;

            var db = GetDatabase();

            using (DbCommand dbCommand = db.GetStoredProcCommand("GetBranchGroup"))
            {
                db.AddInParameter(dbCommand, "@BranchGroupId", SqlDbType.UniqueIdentifier, branchGroupId);

                using (IDataReader dr = db.ExecuteReader(dbCommand))
                {
                    // Only the first row is read; any further rows from the procedure are ignored.
                    if (dr.Read())
                    {
                        // Objects loaded from the database are constructed with
                        // ObjectState.Archived.
                        result = new BranchGroup(ObjectState.Archived);

                        result.BranchGroupId = (Guid)dr["BranchGroupId"];
                        result.Name = (string)dr["Name"];
                        // Name, Description, InstitutionId and LastModifiedDate are read without
                        // DBNull checks, so these columns must hold values or the casts throw.
                        result.Description = (string)dr["Description"];
                        result.InstitutionId = (Guid)dr["InstitutionId"];

                        // Each optional reference column is copied only when it holds a value; a
                        // NULL leaves the property as the constructor set it. The same pattern
                        // repeats for every configuration, profile, deposit group and deployment
                        // group reference below.
                        if (dr["BranchCaptureConfigurationId"] != DBNull.Value)
                        {
                            result.BranchCaptureConfigurationId = (Guid)dr["BranchCaptureConfigurationId"];
                        }

                        if (dr["ApiCaptureConfigurationId"] != DBNull.Value)
                        {
                            result.ApiCaptureConfigurationId = (Guid)dr["ApiCaptureConfigurationId"];
                        }

                        if (dr["BranchIqaConfigurationId"] != DBNull.Value)
                        {
                            result.BranchIqaConfigurationId = (Guid)dr["BranchIqaConfigurationId"];
                        }

                        if (dr["ApiIqaConfigurationId"] != DBNull.Value)
                        {
                            result.ApiIqaConfigurationId = (Guid)dr["ApiIqaConfigurationId"];
                        }

                        if (dr["BranchDisplayConfigurationId"] != DBNull.Value)
                        {
                            result.BranchDisplayConfigurationId = (Guid)dr["BranchDisplayConfigurationId"];
                        }

                        if (dr["ApiDisplayConfigurationId"] != DBNull.Value)
                        {
                            result.ApiDisplayConfigurationId = (Guid)dr["ApiDisplayConfigurationId"];
                        }

                        if (dr["ClientBranchProfileId"] != DBNull.Value)
                        {
                            result.ClientBranchProfileId = (Guid)dr["ClientBranchProfileId"];
                        }

                        if (dr["ApiBranchProfileId"] != DBNull.Value)
                        {
                            result.ApiBranchProfileId = (Guid)dr["ApiBranchProfileId"];
                        }
                        if (dr["DepositGroupId"] != DBNull.Value)
                        {
                            result.DepositGroupId = (Guid)dr["DepositGroupId"];
                        }

                        if (dr["DeploymentGroupId"] != DBNull.Value)
                        {
                            result.DeploymentGroupId = (Guid)dr["DeploymentGroupId"];
                        }

                        // LastModifiedDate is kept so that a later UpdateBranchGroup can hand it
                        // to CheckBranchGroupTimeStamp for the concurrency check.
                        result.LastModifiedDate = (DateTime)dr["LastModifiedDate"];

                    }
                }
            }

            // Returning here also skips the institution lookup, so a missing group costs only the
            // single query.
            if (result == null) return (null);

            // A second database call, made after the reader and its connection are disposed, loads
            // the owning institution by the group's InstitutionId.
            Institution instit = GetInstitution(result.InstitutionId);
            // Each Inherited* field receives the institution's value for the matching reference,
            // whether or not the group has its own value set.
            result.InheritedApiCaptureConfigurationId = instit.ApiCaptureConfigurationId;
            result.InheritedApiDisplayConfigurationId = instit.ApiDisplayConfigurationId;
            result.InheritedApiIqaConfigurationId = instit.ApiIqaConfigurationId;
            result.InheritedBranchCaptureConfigurationId = instit.BranchCaptureConfigurationId;
            result.InheritedBranchDisplayConfigurationId = instit.BranchDisplayConfigurationId;
            result.InheritedBranchIqaConfigurationId = instit.BranchIqaConfigurationId;
            result.InheritedClientBranchProfileId = instit.ClientBranchProfileId;
            result.InheritedApiBranchProfileId = instit.ApiBranchProfileId;
            // Deposit and deployment group inheritance come from the institution's Branch-prefixed
            // properties, BranchDepositGroupId and BranchDeploymentGroupId, rather than properties
            // with the same names as the group's.
            result.InheritedDepositGroupId = instit.BranchDepositGroupId;
            result.InheritedDeploymentGroupId = instit.BranchDeploymentGroupId;

            return (result);

        }


        /// <summary>
        /// Convenience overload that records the change with ChangeOrigin.ConfigAdmin.
        /// </summary>
        public static Boolean AddBranchGroup(BranchGroup branchGroup, string userName)
        {
            return (AddBranchGroup(branchGroup, userName, ChangeOrigin.ConfigAdmin));
        }

        /// <summary>
        /// Inserts the group and writes an Add change-log entry in one transaction; returns false
        /// after a rollback and true after a commit, while exceptions are rethrown to the caller.
        /// </summary>
        public static Boolean AddBranchGroup(BranchGroup branchGroup, string userName, ChangeOrigin changeOrigin)
        {

            bool result = false;
            var db = GetDatabase();

            using (DbCommand dbCommand = db.GetStoredProcCommand("AddBranchGroup"))
            {
                // The caller supplies BranchGroupId; no new id is generated in this method.
                db.AddInParameter(dbCommand, "@BranchGroupId", SqlDbType.UniqueIdentifier, branchGroup.BranchGroupId);

                db.AddInParameter(dbCommand, "@Name", SqlDbType.VarChar, branchGroup.Name);

                db.AddInParameter(dbCommand, "@Description", SqlDbType.VarChar, branchGroup.Description);

                db.AddInParameter(dbCommand, "@InstitutionId", SqlDbType.UniqueIdentifier, branchGroup.InstitutionId);


                // Guid.Empty marks a reference as not set and is sent as database NULL. For
                // example, a group with no branch capture configuration of its own gets NULL in
                // that column, and GetBranchGroup later leaves the property untouched for it.
                // Every optional reference below follows the same rule.
                if (branchGroup.BranchCaptureConfigurationId != Guid.Empty)
                {
                    db.AddInParameter(dbCommand, "@BranchCaptureConfigurationId", SqlDbType.UniqueIdentifier, branchGroup.BranchCaptureConfigurationId);
                }
                else
                {
                    db.AddInParameter(dbCommand, "@BranchCaptureConfigurationId", SqlDbType.UniqueIdentifier, DBNull.Value);
                }

                if (branchGroup.ApiCaptureConfigurationId != Guid.Empty)
                {
                    db.AddInParameter(dbCommand, "@ApiCaptureConfigurationId", SqlDbType.UniqueIdentifier, branchGroup.ApiCaptureConfigurationId);
                }
                else
                {
                    db.AddInParameter(dbCommand, "@ApiCaptureConfigurationId", SqlDbType.UniqueIdentifier, DBNull.Value);
                }

                if (branchGroup.BranchIqaConfigurationId != Guid.Empty)
                {
                    db.AddInParameter(dbCommand, "@BranchIqaConfigurationId", SqlDbType.UniqueIdentifier, branchGroup.BranchIqaConfigurationId);
                }
                else
                {
                    db.AddInParameter(dbCommand, "@BranchIqaConfigurationId", SqlDbType.UniqueIdentifier, DBNull.Value);
                }

                if (branchGroup.ApiIqaConfigurationId != Guid.Empty)
                {
                    db.AddInParameter(dbCommand, "@ApiIqaConfigurationId", SqlDbType.UniqueIdentifier, branchGroup.ApiIqaConfigurationId);
                }
                else
                {
                    db.AddInParameter(dbCommand, "@ApiIqaConfigurationId", SqlDbType.UniqueIdentifier, DBNull.Value);
                }

                if (branchGroup.BranchDisplayConfigurationId != Guid.Empty)
                {
                    db.AddInParameter(dbCommand, "@BranchDisplayConfigurationId", SqlDbType.UniqueIdentifier, branchGroup.BranchDisplayConfigurationId);
                }
                else
                {
                    db.AddInParameter(dbCommand, "@BranchDisplayConfigurationId", SqlDbType.UniqueIdentifier, DBNull.Value);
                }

                if (branchGroup.ApiDisplayConfigurationId != Guid.Empty)
                {
                    db.AddInParameter(dbCommand, "@ApiDisplayConfigurationId", SqlDbType.UniqueIdentifier, branchGroup.ApiDisplayConfigurationId);
                }
                else
                {
                    db.AddInParameter(dbCommand, "@ApiDisplayConfigurationId", SqlDbType.UniqueIdentifier, DBNull.Value);
                }

                if (branchGroup.ClientBranchProfileId != Guid.Empty)
                {
                    db.AddInParameter(dbCommand, "@ClientBranchProfileId", SqlDbType.UniqueIdentifier, branchGroup.ClientBranchProfileId);
                }
                else
                {
                    db.AddInParameter(dbCommand, "@ClientBranchProfileId", SqlDbType.UniqueIdentifier, DBNull.Value);
                }

                if (branchGroup.ApiBranchProfileId != Guid.Empty)
                {
                    db.AddInParameter(dbCommand, "@ApiBranchProfileId", SqlDbType.UniqueIdentifier, branchGroup.ApiBranchProfileId);
                }
                else
                {
                    db.AddInParameter(dbCommand, "@ApiBranchProfileId", SqlDbType.UniqueIdentifier, DBNull.Value);
                }

                if (branchGroup.DepositGroupId != Guid.Empty)
                {
                    db.AddInParameter(dbCommand, "@DepositGroupId", SqlDbType.UniqueIdentifier, branchGroup.DepositGroupId);
                }
                else
                {
                    db.AddInParameter(dbCommand, "@DepositGroupId", SqlDbType.UniqueIdentifier, DBNull.Value);
                }

                if (branchGroup.DeploymentGroupId!=Guid.Empty)
                {
                    db.AddInParameter(dbCommand, "@DeploymentGroupId", SqlDbType.UniqueIdentifier, branchGroup.DeploymentGroupId);
                }
                else
                {
                    db.AddInParameter(dbCommand, "@DeploymentGroupId", SqlDbType.UniqueIdentifier, DBNull.Value);
                }


                // The command is fully built before the connection opens; passing the transaction
                // to ExecuteNonQuery runs the command on that transaction's connection.
                using (DbConnection connection = db.CreateConnection())
                {
                    connection.Open();

                    DbTransaction transaction = connection.BeginTransaction();
                    try
                    {
                        // Success means exactly one affected row; zero rows, or any other count,
                        // gives false here.
                        result = (db.ExecuteNonQuery(dbCommand, transaction) == 1);

                        // An add records an empty string as its modified-data text, together with
                        // the group's id and name.
                        ConfigurationChangeLogEntry clogEntry = new ConfigurationChangeLogEntry(userName, ConfigObjectType.BranchGroup, branchGroup.BranchGroupId, branchGroup.Name, OperationType.Add, string.Empty, changeOrigin);
                        // Because of the OR, the transaction commits when either the insert
                        // affected one row or the log call returned true. For example, an insert
                        // reporting 0 rows alongside a log call returning true still commits and
                        // returns true.
                        result |= AddConfigurationChangeLog(clogEntry, transaction);

                        if (result)
                        {
                            transaction.Commit();
                        }
                        else
                        {
                            // The rollback discards both the insert and the log entry together;
                            // the finally block still runs after this return.
                            transaction.Rollback();
                            connection.Close();
                            return (false);
                        }

                    }
                    catch
                    {
                        // Any exception from either step undoes both before the original exception
                        // is rethrown unchanged.
                        transaction.Rollback();
                        throw;
                    }
                    finally
                    {
                        connection.Close();
                    }
                }
            }

            // Reached only after a commit.
            return (true);
        }


        /// <summary>
        /// Convenience overload that records the change with ChangeOrigin.ConfigAdmin.
        /// </summary>
        public static CRUDOperationStatus UpdateBranchGroup(BranchGroup branchGroup, string userName)
        {
            return (UpdateBranchGroup(branchGroup, userName, ChangeOrigin.ConfigAdmin));
        }

        /// <summary>
        /// Updates the group and, in most cases, logs a Modify entry in one transaction. Returns
        /// the timestamp check's status when it is not Success, Fail after a rollback, and Success
        /// after a commit.
        /// </summary>
        public static CRUDOperationStatus UpdateBranchGroup(BranchGroup branchGroup, string userName, ChangeOrigin changeOrigin)
        {
            // The timestamp check runs on its own connection before the transaction begins, so it
            // is not covered by the rollback below.
            CRUDOperationStatus checkResult = CheckBranchGroupTimeStamp(branchGroup);
            if (checkResult != CRUDOperationStatus.Success) return (checkResult);

            var db = GetDatabase();

            using (DbCommand dbCommand = db.GetStoredProcCommand("UpdateBranchGroup"))
            {
                // Parameters mirror AddBranchGroup exactly, including the Guid.Empty-to-NULL rule
                // for every optional reference.
                db.AddInParameter(dbCommand, "@BranchGroupId", SqlDbType.UniqueIdentifier, branchGroup.BranchGroupId);

                db.AddInParameter(dbCommand, "@Name", SqlDbType.VarChar, branchGroup.Name);

                db.AddInParameter(dbCommand, "@Description", SqlDbType.VarChar, branchGroup.Description);

                db.AddInParameter(dbCommand, "@InstitutionId", SqlDbType.UniqueIdentifier, branchGroup.InstitutionId);


                if (branchGroup.BranchCaptureConfigurationId != Guid.Empty)
                {
                    db.AddInParameter(dbCommand, "@BranchCaptureConfigurationId", SqlDbType.UniqueIdentifier, branchGroup.BranchCaptureConfigurationId);
                }
                else
                {
                    db.AddInParameter(dbCommand, "@BranchCaptureConfigurationId", SqlDbType.UniqueIdentifier, DBNull.Value);
                }

                if (branchGroup.ApiCaptureConfigurationId != Guid.Empty)
                {
                    db.AddInParameter(dbCommand, "@ApiCaptureConfigurationId", SqlDbType.UniqueIdentifier, branchGroup.ApiCaptureConfigurationId);
                }
                else
                {
                    db.AddInParameter(dbCommand, "@ApiCaptureConfigurationId", SqlDbType.UniqueIdentifier, DBNull.Value);
                }

                if (branchGroup.BranchIqaConfigurationId != Guid.Empty)
                {
                    db.AddInParameter(dbCommand, "@BranchIqaConfigurationId", SqlDbType.UniqueIdentifier, branchGroup.BranchIqaConfigurationId);
                }
                else
                {
                    db.AddInParameter(dbCommand, "@BranchIqaConfigurationId", SqlDbType.UniqueIdentifier, DBNull.Value);
                }

                if (branchGroup.ApiIqaConfigurationId != Guid.Empty)
                {
                    db.AddInParameter(dbCommand, "@ApiIqaConfigurationId", SqlDbType.UniqueIdentifier, branchGroup.ApiIqaConfigurationId);
                }
                else
                {
                    db.AddInParameter(dbCommand, "@ApiIqaConfigurationId", SqlDbType.UniqueIdentifier, DBNull.Value);
                }

                if (branchGroup.BranchDisplayConfigurationId != Guid.Empty)
                {
                    db.AddInParameter(dbCommand, "@BranchDisplayConfigurationId", SqlDbType.UniqueIdentifier, branchGroup.BranchDisplayConfigurationId);
                }
                else
                {
                    db.AddInParameter(dbCommand, "@BranchDisplayConfigurationId", SqlDbType.UniqueIdentifier, DBNull.Value);
                }

                if (branchGroup.ApiDisplayConfigurationId != Guid.Empty)
                {
                    db.AddInParameter(dbCommand, "@ApiDisplayConfigurationId", SqlDbType.UniqueIdentifier, branchGroup.ApiDisplayConfigurationId);
                }
                else
                {
                    db.AddInParameter(dbCommand, "@ApiDisplayConfigurationId", SqlDbType.UniqueIdentifier, DBNull.Value);
                }

                if (branchGroup.ClientBranchProfileId != Guid.Empty)
                {
                    db.AddInParameter(dbCommand, "@ClientBranchProfileId", SqlDbType.UniqueIdentifier, branchGroup.ClientBranchProfileId);
                }
                else
                {
                    db.AddInParameter(dbCommand, "@ClientBranchProfileId", SqlDbType.UniqueIdentifier, DBNull.Value);
                }

                if (branchGroup.ApiBranchProfileId != Guid.Empty)
                {
                    db.AddInParameter(dbCommand, "@ApiBranchProfileId", SqlDbType.UniqueIdentifier, branchGroup.ApiBranchProfileId);
                }
                else
                {
                    db.AddInParameter(dbCommand, "@ApiBranchProfileId", SqlDbType.UniqueIdentifier, DBNull.Value);
                }

                if (branchGroup.DepositGroupId != Guid.Empty)
                {
                    db.AddInParameter(dbCommand, "@DepositGroupId", SqlDbType.UniqueIdentifier, branchGroup.DepositGroupId);
                }
                else
                {
                    db.AddInParameter(dbCommand, "@DepositGroupId", SqlDbType.UniqueIdentifier, DBNull.Value);
                }

                if (branchGroup.DeploymentGroupId != Guid.Empty)
                {
                    db.AddInParameter(dbCommand, "@DeploymentGroupId", SqlDbType.UniqueIdentifier, branchGroup.DeploymentGroupId);
                }
                else
                {
                    db.AddInParameter(dbCommand, "@DeploymentGroupId", SqlDbType.UniqueIdentifier, DBNull.Value);
                }




                using (DbConnection connection = db.CreateConnection())
                {
                    connection.Open();

                    DbTransaction transaction = connection.BeginTransaction();
                    try
                    {
                        // As with add, only an update that affects exactly one row counts as
                        // success on its own.
                        var result = (db.ExecuteNonQuery(dbCommand, transaction) == 1);
                        

                        // ModifiedData is trimmed and compared case-insensitively with "General
                        // Information". When it matches, for example " general information ", no
                        // log entry is written and the commit depends only on the update's row
                        // count.
                        if (!String.Equals(branchGroup.ModifiedData.Trim(), "General Information", StringComparison.InvariantCultureIgnoreCase))
                        {
                            ConfigurationChangeLogEntry clogEntry = new ConfigurationChangeLogEntry(userName, ConfigObjectType.BranchGroup, branchGroup.BranchGroupId, branchGroup.Name, OperationType.Modify, branchGroup.ModifiedData, changeOrigin);
                            // The OR lets a true result from the log call commit the transaction
                            // even when the update itself matched no row.
                            result |= AddConfigurationChangeLog(clogEntry, transaction);
                        }

                        if (result)
                        {
                            transaction.Commit();
                        }
                        else
                        {
                            transaction.Rollback();
                            connection.Close();
                            // Fail is returned after the rollback; the Success at the end of the
                            // method is reached only after a commit.
                            return (CRUDOperationStatus.Fail);
                        }

                    }
                    catch
                    {
                        transaction.Rollback();
                        throw;
                    }
                    finally
                    {
                        connection.Close();
                    }
                }
            }

            return (CRUDOperationStatus.Success);
        }


        /// <summary>
        /// Convenience overload that records the change with ChangeOrigin.ConfigAdmin.
        /// </summary>
        public static void RemoveBranchGroup(Guid branchGroupId, string userName)
        {
            RemoveBranchGroup(branchGroupId, userName, ChangeOrigin.ConfigAdmin);
        }

        /// <summary>
        /// Loads the group first, so a missing id returns without writing anything, and the log
        /// entry can carry the group's name after the row is gone.
        /// </summary>
        public static void RemoveBranchGroup(Guid branchGroupId, string userName, ChangeOrigin changeOrigin)
        {
            BranchGroup branchGroup = GetBranchGroup(branchGroupId);
            if (branchGroup == null) return;

            var db = GetDatabase();

            using (DbCommand dbCommand = db.GetStoredProcCommand("RemoveBranchGroup"))
            {
                db.AddInParameter(dbCommand, "@BranchGroupId", SqlDbType.UniqueIdentifier, branchGroupId);

                using (DbConnection connection = db.CreateConnection())
                {
                    connection.Open();

                    DbTransaction transaction = connection.BeginTransaction();
                    try
                    {
                        // Exactly one removed row counts as success for the delete step.
                        var result = (db.ExecuteNonQuery(dbCommand, transaction) == 1);

                        ConfigurationChangeLogEntry clogEntry = new ConfigurationChangeLogEntry(userName, ConfigObjectType.BranchGroup, branchGroup.BranchGroupId, branchGroup.Name, OperationType.Remove, string.Empty, changeOrigin);
                        // The Remove entry records an empty modified-data string; either a one-row
                        // delete or a true log result is enough to commit.
                        result |= AddConfigurationChangeLog(clogEntry, transaction);

                        if (result)
                        {
                            transaction.Commit();
                        }
                        else
                        {
                            // The method returns void, so after this rollback the caller gets no
                            // failure signal; only exceptions reach it.
                            transaction.Rollback();
                            connection.Close();
                        }

                    }
                    catch
                    {
                        // Any exception undoes both the delete and the log entry before it is
                        // rethrown.
                        transaction.Rollback();
                        throw;
                    }
                    finally
                    {
                        connection.Close();
                    }
                }
            }
        }

        public static CRUDOperationStatus CheckBranchGroupTimeStamp(BranchGroup branchGroup)
        {
            var db = GetDatabase();

            using (DbCommand dbCommand = db.GetStoredProcCommand("CheckBranchGroupTimeStamp"))
            {
                db.AddInParameter(dbCommand, "@BranchGroupId", SqlDbType.UniqueIdentifier, branchGroup.BranchGroupId);
                db.AddInParameter(dbCommand, "@LastModifiedDate", SqlDbType.DateTime, branchGroup.LastModifiedDate);
                db.AddOutParameter(dbCommand, "@ReturnValue", SqlDbType.Int, 8);

                // Executed outside any transaction; the result comes back only through the output
                // parameter.
                db.ExecuteNonQuery(dbCommand);

                // The integer output must match a CRUDOperationStatus value; a NULL output makes
                // this unboxing cast throw.
                CRUDOperationStatus dbOperationStatus = (CRUDOperationStatus)db.GetParameterValue(dbCommand, "@ReturnValue");

                return (dbOperationStatus);

            }
        }


        /// <summary>
        /// Lists branches for one branch group as id/name entries tagged as Branch; which branches
        /// qualify is decided by the procedure.
        /// </summary>
        public static List<LightWeightConfigObject> GetBranchesByBranchGroup(Guid branchGroupId)
        {
            var result = new List<LightWeightConfigObject>();

            var db = GetDatabase();

            using (DbCommand dbCommand = db.GetStoredProcCommand("GetBranchListByBranchGroup"))
            {
                db.AddInParameter(dbCommand, "@BranchGroupId", SqlDbType.UniqueIdentifier, branchGroupId);

                using (IDataReader dr = db.ExecuteReader(dbCommand))
                {
                    while (dr.Read())
                    {
                        var lwBranch = new LightWeightConfigObject();
                        lwBranch.Id = (Guid)dr["BranchId"];
                        lwBranch.Name = (string)dr["Name"];
                        lwBranch.ConfigType = ConfigObjectType.Branch;
                        result.Add(lwBranch);
                    }
                }
            }
            return result;
        }

         
        /// <summary>
        /// Same row mapping as the branch-group version, but filtered by institution through a
        /// different procedure.
        /// </summary>
        public static List<LightWeightConfigObject> GetBranchesByInstitution(Guid institutionId)
        {
            var result = new List<LightWeightConfigObject>();

            var db = GetDatabase();

            using (DbCommand dbCommand = db.GetStoredProcCommand("GetBranchListByInstitution"))
            {
                db.AddInParameter(dbCommand, "@InstitutionId", SqlDbType.UniqueIdentifier, institutionId);

                using (IDataReader dr = db.ExecuteReader(dbCommand))
                {
                    while (dr.Read())
                    {
                        var lwBranch = new LightWeightConfigObject();
                        lwBranch.Id = (Guid)dr["BranchId"];
                        lwBranch.Name = (string)dr["Name"];
                        lwBranch.ConfigType = ConfigObjectType.Branch;
                        result.Add(lwBranch);
                    }
                }
            }
            return result;
        }


        /// <summary>
        /// Uses the procedure named for inherited deployment groups with the same BranchId/Name row
        /// shape, so callers receive lists in the same form as GetBranchesByBranchGroup.
        /// </summary>
        public static List<LightWeightConfigObject> GetBranchesByBranchGroupWithInheritedDeploymentGroup(Guid branchGroupId)
        {
            var result = new List<LightWeightConfigObject>();

            var db = GetDatabase();

            using (DbCommand dbCommand = db.GetStoredProcCommand("GetBranchListByBranchGroupWithInheritedDeploymentGroup"))
            {
                db.AddInParameter(dbCommand, "@BranchGroupId", SqlDbType.UniqueIdentifier, branchGroupId);

                using (IDataReader dr = db.ExecuteReader(dbCommand))
                {
                    while (dr.Read())
                    {
                        var lwBranch = new LightWeightConfigObject();
                        lwBranch.Id = (Guid)dr["BranchId"];
                        lwBranch.Name = (string)dr["Name"];
                        lwBranch.ConfigType = ConfigObjectType.Branch;
                        result.Add(lwBranch);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Projects the result of GetBranchesByInstitutionWithInheritedDeploymentGroup down to
        /// names, in the same order; duplicate names are kept, and an empty branch list yields an
        /// empty name list.
        /// </summary>
        public static List<string> GetBranchNamesByInstitutionWithInheritedDeploymentGroup(Guid institutionId)
        {
            var branches = GetBranchesByInstitutionWithInheritedDeploymentGroup(institutionId);
            var branchNames = new List<string>();
            foreach(var branch in branches)
            {
                branchNames.Add(branch.Name);
            }

            return branchNames;
        }

        /// <summary>
        /// Lists an institution's branches through the procedure named for inherited deployment
        /// groups, returning entries of the same shape as GetBranchesByInstitution.
        /// </summary>
        public static List<LightWeightConfigObject> GetBranchesByInstitutionWithInheritedDeploymentGroup(Guid institutionId)
        {
            var result = new List<LightWeightConfigObject>();

            var db = GetDatabase();

            using (DbCommand dbCommand = db.GetStoredProcCommand("GetBranchListByInstitutionWithInheritedDeploymentGroup"))
            {
                db.AddInParameter(dbCommand, "@InstitutionId", SqlDbType.UniqueIdentifier, institutionId);

                using (IDataReader dr = db.ExecuteReader(dbCommand))
                {
                    while (dr.Read())
                    {
                        var lwBranch = new LightWeightConfigObject();
                        lwBranch.Id = (Guid)dr["BranchId"];
                        lwBranch.Name = (string)dr["Name"];
                        lwBranch.ConfigType = ConfigObjectType.Branch;
                        result.Add(lwBranch);
                    }
                }
            }
            return result;
        }




    }
}
