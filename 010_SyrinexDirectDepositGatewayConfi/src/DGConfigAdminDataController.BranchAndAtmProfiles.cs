/*
 * Reads and writes branch profiles, ATM profiles and ATM vendors through stored procedures on the
 * database returned by GetDatabase, mapping reader rows onto config objects. Branch profile writes
 * open their own connection and transaction. ATM profile writes join a transaction the caller owns
 * and roll it back themselves when a write fails. Adds, updates and removes write a configuration
 * change-log entry in the same transaction as the row change, except that branch updates log only
 * for some ModifiedData values. Both update paths first compare the stored last-modified timestamp
 * with the object's and refuse stale edits. Single-object loaders return null when no row comes
 * back, and list readers return an empty list.
 */
namespace Syrinex.Direct.DepositGateway.Configuration {
    using System;
    using System.Data;
    using System.Data.Common;
    using System.Xml;
    using System.Xml.XPath;
    using System.Xml.Serialization;
    using System.Collections.Generic;
    using System.Data.SqlClient;
    using Microsoft.Practices.EnterpriseLibrary.Data;
    using Syrinex.Direct.DepositGateway.Configuration;
    using MsSql = Microsoft.Practices.EnterpriseLibrary.Data.Sql;
    using System.Xml.Schema;

    public partial class DGConfigAdminDataController {

        #region Branch Profile Accessor methods

        /// <summary>
        /// Maps the first row of the caller's prepared command, if there is one, onto a new
        /// BranchProfile in the NotSet state, and returns null when the result is empty.
        /// Description and both XML columns are optional and are skipped on DBNull, leaving the
        /// object's defaults. BranchProfileId, Name and LastModifiedDate are cast directly, so they
        /// must be non-null.
        /// </summary>
        private static BranchProfile LoadBranchProfile(MsSql.SqlDatabase db, DbCommand dbCommand) {
            BranchProfile branchProfile = null;

            using (IDataReader reader = db.ExecuteReader(dbCommand)) {
                if (reader.Read()) {
                    branchProfile = new BranchProfile(ObjectState.NotSet);
                    branchProfile.BranchProfileId = (System.Guid)reader["BranchProfileId"];
                    branchProfile.Name = (string)reader["Name"];
                    if (reader["Description"] != DBNull.Value) {
                        branchProfile.Description = (string)reader["Description"];
                    }
                    if (reader["BranchClientSettings"] != DBNull.Value) {
                        // Client settings and capture engine configuration are stored as XML text
                        // and parsed back through the profile's setters, the reverse of the
                        // WriteConfigToXML calls used on save.
                        branchProfile.SetBranchClientSettingsFromXML((string)reader["BranchClientSettings"]);
                    }
                    if (reader["CaptureEngineConfiguration"] != DBNull.Value) {
                        branchProfile.SetCaptureEngineConfigurationFromXML((string)reader["CaptureEngineConfiguration"]);
                    }
                    // Kept so that a later UpdateBranchProfile can pass it to
                    // CheckBranchProfileTimeStamp for the stale-edit check.
                    branchProfile.LastModifiedDate = (DateTime)reader["LastModifiedDate"];
                }
            }

            return branchProfile;
        }

        /// <summary>
        /// Inserts a new branch profile, its capture engine file bytes and an Add change-log entry
        /// in one transaction, and returns true only when all of them succeed. A false return means
        /// the transaction was rolled back. An exception rolls back and is rethrown.
        /// </summary>
        public static bool AddBranchProfile(BranchProfile branchProfile, string userName) {
            bool success = false;

            // Runs before any database write. Each directive first fetches bytes for the FileId it
            // currently carries, then gets a freshly generated FileId, so the bytes are later
            // written under a new id rather than the one they were read from. Swapping the two
            // steps would look up bytes under the new id.
            if (branchProfile.CaptureEngineConfiguration.FileDirectives != null && branchProfile.CaptureEngineConfiguration.FileDirectives.Count > 0) {
                foreach (var fileDirective in branchProfile.CaptureEngineConfiguration.FileDirectives) {
                    fileDirective.SetFileBytes(GetBranchProfileFileBytes(fileDirective.FileId));
                    fileDirective.FileId = Guid.NewGuid();
                }
            }

            MsSql.SqlDatabase db = GetDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("AddBranchProfile");

            db.AddInParameter(dbCommand, "@BranchProfileId", SqlDbType.UniqueIdentifier, branchProfile.BranchProfileId);
            db.AddInParameter(dbCommand, "@Name", SqlDbType.VarChar, branchProfile.Name);
            db.AddInParameter(dbCommand, "@Description", SqlDbType.VarChar, branchProfile.Description);
            // Both configuration blocks are serialized after the FileId reassignment above, so any
            // file ids they write are the new ones.
            db.AddInParameter(dbCommand, "@BranchClientSettings", SqlDbType.Xml, branchProfile.BranchClientSettings.WriteConfigToXML());
            db.AddInParameter(dbCommand, "@CaptureEngineConfiguration", SqlDbType.Xml, branchProfile.CaptureEngineConfiguration.WriteConfigToXML());

            // The command is not tied to this connection. Passing the transaction to
            // ExecuteNonQuery runs it on the transaction's connection, which keeps the profile
            // insert and the file rows atomic.
            DbConnection sqlConnection = db.CreateConnection();
            sqlConnection.Open();
            DbTransaction transaction = sqlConnection.BeginTransaction();

            try {
                // Exactly one affected row counts as a successful insert. Zero rows, or more than
                // one, fails the whole add.
                success = db.ExecuteNonQuery(dbCommand, transaction) == 1;

                if (branchProfile.CaptureEngineConfiguration.FileDirectives != null && branchProfile.CaptureEngineConfiguration.FileDirectives.Count > 0) {
                    foreach (var fileDirective in branchProfile.CaptureEngineConfiguration.FileDirectives) {
                        // Each file row must report exactly one affected row. The first one that
                        // does not rolls back everything, including the profile insert, and
                        // returns false. The finally block then closes the connection again, which
                        // does nothing on a connection that is already closed.
                        success &= AddBranchProfileFileBytes(branchProfile.BranchProfileId, fileDirective, transaction) == 1;

                        if (!success) {
                            transaction.Rollback();
                            sqlConnection.Close();
                            return false;
                        }
                    }
                }

                var entry = new ConfigurationChangeLogEntry(userName, ConfigObjectType.BranchProfile, branchProfile.BranchProfileId, branchProfile.Name, OperationType.Add, string.Empty);

                // The change-log write joins the same transaction, so a failed log entry also
                // undoes the profile and its files.
                success &= AddConfigurationChangeLog(entry, transaction);

                if (success) {
                    transaction.Commit();
                } else {
                    transaction.Rollback();
                    sqlConnection.Close();
                    return false;
                }
            } catch (Exception) {
                transaction.Rollback();
                throw;
            } finally {
                sqlConnection.Close();
            }

            return true;
        }

        /// <summary>
        /// Saves an edited branch profile after confirming it has not changed since it was loaded.
        /// It syncs the stored file bytes with the profile's file directives before rewriting the
        /// profile row. A non-Success timestamp status is returned as is, and nothing is written.
        /// </summary>
        public static CRUDOperationStatus UpdateBranchProfile(BranchProfile branchProfile, string userName) {
            // The timestamp check runs on its own command before the connection and transaction
            // below are opened.
            var CheckBranchProfileTimeStampStatus = CheckBranchProfileTimeStamp(branchProfile);

            if (CheckBranchProfileTimeStampStatus != CRUDOperationStatus.Success) {
                return CheckBranchProfileTimeStampStatus;
            }

            MsSql.SqlDatabase db = GetDatabase();
            bool success = false;
            DbConnection sqlConnection = db.CreateConnection();
            sqlConnection.Open();
            DbTransaction transaction = sqlConnection.BeginTransaction();
            try {
                // File directive sync runs in three passes inside the transaction: removed, then
                // new, then modified. Each removed directive has its stored bytes deleted and is
                // also dropped from the profile's list, so the XML serialized for the update no
                // longer carries it.
                foreach (var fileDirective in GetRemovedFileDirectives(branchProfile.CaptureEngineConfiguration.FileDirectives)) {
                    RemoveBranchProfileFileBytes(fileDirective.FileId, transaction);
                    branchProfile.CaptureEngineConfiguration.FileDirectives.Remove(fileDirective);
                }

                // Any new or modified file row that does not affect exactly one row rolls back and
                // returns Fail before the profile row is touched.
                foreach (var fileDirective in GetNewFileDirectives(branchProfile.CaptureEngineConfiguration.FileDirectives)) {
                    success = AddBranchProfileFileBytes(branchProfile.BranchProfileId, fileDirective, transaction) == 1;

                    if (!success) {
                        transaction.Rollback();
                        sqlConnection.Close();
                        return CRUDOperationStatus.Fail;
                    }
                }

                foreach (var fileDirective in GetModifiedFileDirectives(branchProfile.CaptureEngineConfiguration.FileDirectives)) {
                    success = UpdateBranchProfileFileBytes(fileDirective, transaction) == 1;

                    if (!success) {
                        transaction.Rollback();
                        sqlConnection.Close();
                        return CRUDOperationStatus.Fail;
                    }
                }

                // The profile row is rewritten only after the file passes, so the XML saved here
                // matches the directive list as pruned above.
                DbCommand dbUpdateCommand = db.GetStoredProcCommand("UpdateBranchProfile");

                db.AddInParameter(dbUpdateCommand, "@BranchProfileId", SqlDbType.UniqueIdentifier, branchProfile.BranchProfileId);
                db.AddInParameter(dbUpdateCommand, "@Name", SqlDbType.VarChar, branchProfile.Name);
                db.AddInParameter(dbUpdateCommand, "@Description", SqlDbType.VarChar, branchProfile.Description);
                db.AddInParameter(dbUpdateCommand, "@BranchClientSettings", SqlDbType.Xml, branchProfile.BranchClientSettings.WriteConfigToXML());
                db.AddInParameter(dbUpdateCommand, "@CaptureEngineConfiguration", SqlDbType.Xml, branchProfile.CaptureEngineConfiguration.WriteConfigToXML());

                success = db.ExecuteNonQuery(dbUpdateCommand, transaction) == 1;

                // A change-log entry is written only when ModifiedData, trimmed and compared
                // case-insensitively, is not one of the three section names. For example, " client
                // " trims to "client", matches "Client" and skips the log, so success then rests
                // on the update alone. ModifiedData must be non-null because Trim is called on it.
                if (!string.Equals(branchProfile.ModifiedData.Trim(), "General Information", StringComparison.InvariantCultureIgnoreCase) &&
                    !string.Equals(branchProfile.ModifiedData.Trim(), "Client", StringComparison.InvariantCultureIgnoreCase) &&
                        !string.Equals(branchProfile.ModifiedData.Trim(), "Capture Engine", StringComparison.InvariantCultureIgnoreCase)) {
                    var entry = new ConfigurationChangeLogEntry(userName, ConfigObjectType.BranchProfile, branchProfile.BranchProfileId, branchProfile.Name,
                                                                    OperationType.Modify, branchProfile.ModifiedData);

                    success &= AddConfigurationChangeLog(entry, transaction);
                }

                // Commits only when the profile update affected exactly one row and the log entry,
                // if one was attempted, succeeded. Otherwise it rolls back and returns Fail.
                if (success) {
                    transaction.Commit();
                } else {
                    transaction.Rollback();
                    sqlConnection.Close();
                    return CRUDOperationStatus.Fail;
                }
            } catch (Exception) {
                transaction.Rollback();
                throw;
            } finally {
                sqlConnection.Close();
            }

            return CRUDOperationStatus.Success;
        }

        /// <summary>
        /// Deletes a branch profile and records a Remove change-log entry in one transaction. The
        /// profile is loaded first so that its Name can go into the log entry, and an unknown id
        /// returns without touching the database. The method returns nothing; exceptions from the
        /// commands are rethrown after rollback.
        /// </summary>
        public static void RemoveBranchProfile(System.Guid branchProfileId, string userName) {
            bool success = false;

            BranchProfile branchProfile = GetBranchProfile(branchProfileId);
            if (branchProfile == null) {
                return;
            }

            MsSql.SqlDatabase db = GetDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("RemoveBranchProfile");
            db.AddInParameter(dbCommand, "@BranchProfileId", SqlDbType.UniqueIdentifier, branchProfileId);

            DbConnection sqlConnection = db.CreateConnection();
            sqlConnection.Open();
            DbTransaction transaction = sqlConnection.BeginTransaction();

            try {
                success |= db.ExecuteNonQuery(dbCommand, transaction) == 1;
                var entry = new ConfigurationChangeLogEntry(userName, ConfigObjectType.BranchProfile, branchProfile.BranchProfileId, branchProfile.Name, OperationType.Remove, string.Empty);

                success |= AddConfigurationChangeLog(entry, transaction);

                if (success) {
                    transaction.Commit();
                } else {
                    transaction.Rollback();
                    sqlConnection.Close();
                }
            } catch (Exception) {
                transaction.Rollback();
                throw;
            } finally {
                sqlConnection.Close();
            }
        }

        /// <summary>
        /// Asks the CheckBranchProfileTimeStamp procedure to compare the stored profile's
        /// last-modified date with the one the caller loaded. It returns the procedure's integer
        /// output cast to CRUDOperationStatus, so the procedure's codes must line up with the
        /// enum's values. It runs without any transaction.
        /// </summary>
        private static CRUDOperationStatus CheckBranchProfileTimeStamp(BranchProfile branchProfile) {
            MsSql.SqlDatabase db = GetDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("CheckBranchProfileTimeStamp");
            db.AddInParameter(dbCommand, "@BranchProfileId", SqlDbType.UniqueIdentifier, branchProfile.BranchProfileId);
            db.AddInParameter(dbCommand, "@LastModifiedDate", SqlDbType.DateTime, branchProfile.LastModifiedDate);
            db.AddOutParameter(dbCommand, "@ReturnValue", SqlDbType.Int, 8);

            db.ExecuteNonQuery(dbCommand);

            // GetParameterValue returns object, so the value is unboxed to int before the enum
            // cast. A DBNull output would throw here.
            return (CRUDOperationStatus)(int)db.GetParameterValue(dbCommand, "@ReturnValue");
        }

        #endregion

        #region ATM Profile Accessor methods
       
        /// <summary>
        /// Returns id and name pairs for every row the GetATMProfileList procedure yields, each
        /// tagged as an ATMProfile config type. An empty result gives an empty list, not null.
        /// </summary>
        public static List<LightWeightConfigObject> GetATMProfiles() {
            List<LightWeightConfigObject> atmProfileList = new List<LightWeightConfigObject>();

            MsSql.SqlDatabase db = GetDatabase();

            DbCommand dbCommand = db.GetStoredProcCommand("GetATMProfileList");

            using (IDataReader reader = db.ExecuteReader(dbCommand)) {
                while (reader.Read()) {
                    LightWeightConfigObject myProfile = new LightWeightConfigObject();
                    myProfile.Id = (Guid)reader["ATMProfileId"];
                    myProfile.Name = (string)reader["Name"];
                    myProfile.ConfigType = ConfigObjectType.ATMProfile;
                    atmProfileList.Add(myProfile);
                }
            }

            return atmProfileList;
        }

        /// <summary>
        /// Uses the same lightweight mapping as GetATMProfiles, narrowed by the institution id
        /// parameter. No rows yields an empty list.
        /// </summary>
        public static List<LightWeightConfigObject> GetATMProfilesByInstitution(Guid institutionId) {
            List<LightWeightConfigObject> atmProfileList = new List<LightWeightConfigObject>();

            MsSql.SqlDatabase db = GetDatabase();

            DbCommand dbCommand = db.GetStoredProcCommand("GetATMProfilesByInstitution");

            db.AddInParameter(dbCommand, "@InstitutionId", SqlDbType.UniqueIdentifier, institutionId);

            using (IDataReader reader = db.ExecuteReader(dbCommand)) {
                while (reader.Read()) {
                    LightWeightConfigObject myProfile = new LightWeightConfigObject();
                    myProfile.Id = (Guid)reader["ATMProfileId"];
                    myProfile.Name = (string)reader["Name"];
                    myProfile.ConfigType = ConfigObjectType.ATMProfile;
                    atmProfileList.Add(myProfile);
                }
            }

            return atmProfileList;
        }

        /// <summary>
        /// Loads one full ATM profile, or returns null when no row comes back. The id is taken from
        /// the argument rather than the row. Description, approval profile and the XML properties
        /// are optional columns, while the other ids, the name and LastModifiedDate must be
        /// non-null.
        /// </summary>
        public static ATMProfile GetATMProfileByID(Guid profID) {
            ATMProfile atmProfile = null;
            MsSql.SqlDatabase db = GetDatabase();

            DbCommand dbCommand = db.GetStoredProcCommand("[GetATMProfile]");

            db.AddInParameter(dbCommand, "@ATMProfileId", SqlDbType.UniqueIdentifier, profID);

            using (IDataReader reader = db.ExecuteReader(dbCommand)) {
                if (reader.Read()) {
                    atmProfile = new ATMProfile(ObjectState.NotSet);
                    atmProfile.ATMProfileID = profID;
                    atmProfile.DepositGroupID = (Guid)reader["DepositGroupId"];
                    atmProfile.VendorID = (Guid)reader["VendorId"];
                    atmProfile.InstitutionID = (Guid)reader["InstitutionId"];
                    atmProfile.Name = (string)reader["Name"];

                    if (reader["Description"] != DBNull.Value) {
                        atmProfile.Description = (string)reader["Description"];
                    }

                    // A DBNull approval profile leaves ApprovalProfileId unset. On save, a
                    // Guid.Empty value is written back as DBNull.
                    if (reader["ApprovalProfileId"] != DBNull.Value) {
                        atmProfile.ApprovalProfileId = (Guid)reader["ApprovalProfileId"];
                    }

                    if (reader["ProfileProperties"] != DBNull.Value) {
                        atmProfile.SetATMProfilePropertiesFromXML((string)reader["ProfileProperties"]);
                    }

                    // Kept for the CheckATMProfileTimeStamp comparison when this profile is later
                    // updated.
                    atmProfile.LastModifiedDate = (DateTime)reader["LastModifiedDate"];
                }
            }

            return atmProfile;
        }

        /// <summary>
        /// Inserts an ATM profile and its Add change-log entry inside a transaction the caller
        /// opened. If the insert or the log write fails, it rolls back the caller's transaction
        /// itself and returns Fail, so that transaction is finished when the caller sees Fail.
        /// Exceptions also roll back and are rethrown. The connection is left for the caller to
        /// close.
        /// </summary>
        public static CRUDOperationStatus AddATMProfile(ATMProfile profile, DbTransaction dbTransaction, string userName) {
            CRUDOperationStatus status = CRUDOperationStatus.Success;
            MsSql.SqlDatabase db = GetDatabase();

            DbCommand dbCommand = db.GetStoredProcCommand("AddATMProfile");
            db.AddInParameter(dbCommand, "@ATMProfileID", SqlDbType.UniqueIdentifier, profile.ATMProfileID);
            db.AddInParameter(dbCommand, "@Name", SqlDbType.VarChar, profile.Name);
            db.AddInParameter(dbCommand, "@Description", SqlDbType.VarChar, profile.Description);
            db.AddInParameter(dbCommand, "@DepositGroupId", SqlDbType.UniqueIdentifier, profile.DepositGroupID);
            db.AddInParameter(dbCommand, "@VendorId", SqlDbType.UniqueIdentifier, profile.VendorID);
            db.AddInParameter(dbCommand, "@InstitutionId", SqlDbType.UniqueIdentifier, profile.InstitutionID);
            db.AddInParameter(dbCommand, "@ProfileProperties", SqlDbType.Xml, profile.ATMProperties.WriteConfigToXML());

            // Guid.Empty marks "no approval profile" and is stored as DBNull; any other value is
            // passed through.
            if (!profile.ApprovalProfileId.Equals(Guid.Empty)) {
                db.AddInParameter(dbCommand, "@ApprovalProfileId", SqlDbType.UniqueIdentifier, profile.ApprovalProfileId);
            } else {
                db.AddInParameter(dbCommand, "@ApprovalProfileId", SqlDbType.UniqueIdentifier, DBNull.Value);
            }

            try {
                bool success = false;

                success |= db.ExecuteNonQuery(dbCommand, dbTransaction) == 1;

                var entry = new ConfigurationChangeLogEntry(userName, ConfigObjectType.ATMProfile, profile.ATMProfileID, profile.Name,
                                                                        OperationType.Add, string.Empty);

                // The && short-circuits, so the log entry is written only when the insert affected
                // exactly one row.
                if (success && AddConfigurationChangeLog(entry, dbTransaction)) {
                    status = CRUDOperationStatus.Success;
                } else {
                    dbTransaction.Rollback();
                    status = CRUDOperationStatus.Fail;
                }
            } catch (Exception) {
                status = CRUDOperationStatus.Fail;
                dbTransaction.Rollback();
                throw;
            }

            return status;
        }

        /// <summary>
        /// Updates an ATM profile within the caller's transaction once the timestamp check passes.
        /// A stale or otherwise non-Success check returns that status without touching or rolling
        /// back the transaction. Failures after that point roll back the caller's transaction, as
        /// in AddATMProfile.
        /// </summary>
        public static CRUDOperationStatus UpdateATMProfile(ATMProfile profile, DbTransaction dbTransaction, string userName) {
            var CheckATMProfileTimeStampStatus = CheckATMProfileTimeStamp(profile);

            if (CheckATMProfileTimeStampStatus != CRUDOperationStatus.Success) {
                return CheckATMProfileTimeStampStatus;
            }

            MsSql.SqlDatabase db = GetDatabase();

            DbCommand dbCommand = db.GetStoredProcCommand("UpdateATMProfile");
            // Unlike AddATMProfile, no vendor or institution id is passed. This update sends only
            // the name, description, deposit group, properties XML and approval profile.
            db.AddInParameter(dbCommand, "@ATMProfileID", SqlDbType.UniqueIdentifier, profile.ATMProfileID);
            db.AddInParameter(dbCommand, "@Name", SqlDbType.VarChar, profile.Name);
            db.AddInParameter(dbCommand, "@Description", SqlDbType.VarChar, profile.Description);
            db.AddInParameter(dbCommand, "@DepositGroupId", SqlDbType.UniqueIdentifier, profile.DepositGroupID);
            db.AddInParameter(dbCommand, "@ProfileProperties", SqlDbType.Xml, profile.ATMProperties.WriteConfigToXML());

            if (!profile.ApprovalProfileId.Equals(Guid.Empty)) {
                db.AddInParameter(dbCommand, "@ApprovalProfileId", SqlDbType.UniqueIdentifier, profile.ApprovalProfileId);
            } else {
                db.AddInParameter(dbCommand, "@ApprovalProfileId", SqlDbType.UniqueIdentifier, DBNull.Value);
            }

            CRUDOperationStatus status = CRUDOperationStatus.Success;

            try {
                bool success = false;

                success |= db.ExecuteNonQuery(dbCommand, dbTransaction) == 1;

                var entry = new ConfigurationChangeLogEntry(userName, ConfigObjectType.ATMProfile, profile.ATMProfileID, profile.Name,
                                                                        OperationType.Modify, string.Empty);

                if (success && AddConfigurationChangeLog(entry, dbTransaction)) {
                    status = CRUDOperationStatus.Success;
                } else {
                    dbTransaction.Rollback();
                    status = CRUDOperationStatus.Fail;
                }
            } catch (Exception) {
                status = CRUDOperationStatus.Fail;
                dbTransaction.Rollback();
                throw;
            }

            return status;
        }

        /// <summary>
        /// Deletes an ATM profile by id inside the caller's transaction and logs a Remove entry.
        /// Only the id is known here, so the log entry carries an empty name.
        /// </summary>
        public static CRUDOperationStatus RemoveATMProfile(Guid profileId, DbTransaction dbTransaction, string userName) {
            CRUDOperationStatus status = CRUDOperationStatus.Success;
            MsSql.SqlDatabase db = GetDatabase();

            DbCommand dbCommand = db.GetStoredProcCommand("RemoveATMProfile");

            db.AddInParameter(dbCommand, "@ATMProfileID", SqlDbType.UniqueIdentifier, profileId);

            try {
                bool success = false;

                success |= db.ExecuteNonQuery(dbCommand, dbTransaction) == 1;
                var entry = new ConfigurationChangeLogEntry(userName, ConfigObjectType.ATMProfile, profileId, string.Empty, OperationType.Remove, string.Empty);

                if (success | AddConfigurationChangeLog(entry, dbTransaction)) {
                    status = CRUDOperationStatus.Success;
                } else {
                    dbTransaction.Rollback();
                    status = CRUDOperationStatus.Fail;
                }
            } catch (Exception) {
                status = CRUDOperationStatus.Fail;
                dbTransaction.Rollback();
                throw;
            }

            return status;
        }

        /// <summary>
        /// Applies a batch of ATM profile edits in one caller-owned transaction, dispatching each
        /// profile by ObjectState. New goes to AddATMProfile, Modified to UpdateATMProfile and
        /// Deleted to RemoveATMProfile. Profiles in any other state are skipped, and an empty list
        /// returns Success.
        /// </summary>
        public static CRUDOperationStatus UpdateATMProfiles(List<ATMProfile> profiles, DbTransaction transaction, string username) {
            CRUDOperationStatus updateReasult = CRUDOperationStatus.Success;

            foreach (ATMProfile profile in profiles) {
                if (profile.ObjectState == ObjectState.New) {
                    updateReasult = AddATMProfile(profile, transaction, username);
                }

                if (profile.ObjectState == ObjectState.Modified) {
                    updateReasult = UpdateATMProfile(profile, transaction, username);
                }

                if (profile.ObjectState == ObjectState.Deleted) {
                    updateReasult = RemoveATMProfile(profile.ATMProfileID, transaction, username);
                }
            }

            return updateReasult;
        }

        /// <summary>
        /// Performs the same stale-edit check as CheckBranchProfileTimeStamp, for ATM profiles. It
        /// executes without the caller's transaction.
        /// </summary>
        private static CRUDOperationStatus CheckATMProfileTimeStamp(ATMProfile profile) {
            MsSql.SqlDatabase db = GetDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("CheckATMProfileTimeStamp");
            db.AddInParameter(dbCommand, "@ATMProfileId", SqlDbType.UniqueIdentifier, profile.ATMProfileID);
            db.AddInParameter(dbCommand, "@LastModifiedDate", SqlDbType.DateTime, profile.LastModifiedDate);
            db.AddOutParameter(dbCommand, "@ReturnValue", SqlDbType.Int, 8);

            db.ExecuteNonQuery(dbCommand);

            return (CRUDOperationStatus)(int)db.GetParameterValue(dbCommand, "@ReturnValue");
        }

        #endregion

        #region ATM Vendor Accessor methods

        /// <summary>
        /// Lists every vendor as a lightweight id and name pair tagged ATMVendor. The list is empty
        /// when the procedure returns no rows.
        /// </summary>
        public static List<LightWeightConfigObject> GetATMVendors() {
            List<LightWeightConfigObject> atmVendorList = new List<LightWeightConfigObject>();

            MsSql.SqlDatabase db = GetDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("GetATMVendorList");

            using (IDataReader reader = db.ExecuteReader(dbCommand)) {
                while (reader.Read()) {
                    LightWeightConfigObject myVendor = new LightWeightConfigObject();
                    myVendor.Id = (Guid)reader["VendorId"];
                    myVendor.Name = (string)reader["VendorName"];
                    myVendor.ConfigType = ConfigObjectType.ATMVendor;
                    atmVendorList.Add(myVendor);
                }
            }

            return atmVendorList;
        }

        /// <summary>
        /// Loads one vendor, or returns null if no row is found. VendorName fills both VendorName
        /// and the shared Name field. The four optional field-name columns are added in order from
        /// 1 to 4 as vendor value pairs with empty values, and any DBNull column is skipped rather
        /// than added.
        /// </summary>
        public static ATMVendor GetATMVendorById(Guid vendorId) {
            ATMVendor atmVendor = null;
            MsSql.SqlDatabase db = GetDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("GetATMVendor");

            db.AddInParameter(dbCommand, "@VendorId", SqlDbType.UniqueIdentifier, vendorId);

            using (IDataReader reader = db.ExecuteReader(dbCommand)) {
                if (reader.Read()) {
                    atmVendor = new ATMVendor(ObjectState.NotSet);
                    atmVendor.VendorID = vendorId;
                    atmVendor.VendorName = (string)reader["VendorName"];
                    atmVendor.Name = (string)reader["VendorName"];

                    if (reader["FieldName1"] != DBNull.Value) {
                        atmVendor.AddVendorValuePair((string)reader["FieldName1"], string.Empty);
                    }

                    if (reader["FieldName2"] != DBNull.Value) {
                        atmVendor.AddVendorValuePair((string)reader["FieldName2"], string.Empty);
                    }

                    if (reader["FieldName3"] != DBNull.Value) {
                        atmVendor.AddVendorValuePair((string)reader["FieldName3"], string.Empty);
                    }

                    if (reader["FieldName4"] != DBNull.Value) {
                        atmVendor.AddVendorValuePair((string)reader["FieldName4"], string.Empty);
                    }
                }
            }

            return atmVendor;
        }

        // Verify duplicate Vendor pair value for the ATM Profile
        public static bool ValidateATMVendorFields(ATMProfile profile) {
            // Sends the profile's id and its vendor values at indexes 0 to 3 to the
            // duplicate-check procedure, and treats the scalar result as a count. A result of 0
            // returns true; any positive number, such as 2, returns false. The scalar must be a
            // non-null int for the cast to succeed.
            MsSql.SqlDatabase db = GetDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("CheckForDuplicateAtmProfileValues");

            db.AddInParameter(dbCommand, "@ProfileId", SqlDbType.UniqueIdentifier, profile.ATMProfileID);
            db.AddInParameter(dbCommand, "@Value1", SqlDbType.VarChar, profile.ATMProperties.Vendor.GetVendorValueByIndex(0));
            db.AddInParameter(dbCommand, "@Value2", SqlDbType.VarChar, profile.ATMProperties.Vendor.GetVendorValueByIndex(1));
            db.AddInParameter(dbCommand, "@Value3", SqlDbType.VarChar, profile.ATMProperties.Vendor.GetVendorValueByIndex(2));
            db.AddInParameter(dbCommand, "@Value4", SqlDbType.VarChar, profile.ATMProperties.Vendor.GetVendorValueByIndex(3));

            int result = (int)db.ExecuteScalar(dbCommand);

            if (result > 0) {
                return false;
            }

            return true;
        }

        #endregion

        #region ProcedureWithProperties methods


        /// <summary>
        /// Builds the full set of ATM profiles with their properties, one object per row. The four
        /// VI ticket columns are cast directly and must be non-null. Name goes through ToString, so
        /// a DBNull name becomes an empty string. The Id and IdName columns are optional.
        /// </summary>
        public static List<ATMProfilesWithProperties> GetAllATMProfiles() {
            List<ATMProfilesWithProperties> atmProfileList = new List<ATMProfilesWithProperties>();
            MsSql.SqlDatabase db = GetDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("GetAllATMProfiles");

            using (IDataReader reader = db.ExecuteReader(dbCommand)) {
                while (reader.Read()) {
                    ATMProfilesWithProperties myProfile = new ATMProfilesWithProperties();
                    myProfile.ATMProfileID = (Guid)reader["ATMProfileId"];
                    myProfile.ProfileName = reader["Name"].ToString();
                    myProfile.DepositGroupID = (Guid)reader["DepositGroupId"];
                    myProfile.InstitutionID = (Guid)reader["InstitutionId"];
                    myProfile.VendorID = (Guid)reader["VendorId"];
                    myProfile.VICashInTicket = (string)reader["VICashInTicket"];
                    myProfile.VIDepositTicket = (string)reader["VIDepositTicket"];
                    myProfile.VICashOutTicket = (string)reader["VICashOutTicket"];
                    myProfile.VIWithDrawalTicket = (string)reader["VIWithDrawalTicket"];

                    if (reader["Id1"] != DBNull.Value) {
                        myProfile.Id1 = (string)reader["Id1"];
                    }

                    if (reader["Id2"] != DBNull.Value) {
                        myProfile.Id2 = (string)reader["Id2"];
                    }

                    if (reader["Id3"] != DBNull.Value) {
                        myProfile.Id3 = (string)reader["Id3"];
                    }

                    if (reader["Id4"] != DBNull.Value) {
                        myProfile.Id4 = (string)reader["Id4"];
                    }

                    if (reader["IdName1"] != DBNull.Value) {
                        myProfile.IdName1 = (string)reader["IdName1"];
                    }

                    if (reader["IdName2"] != DBNull.Value) {
                        myProfile.IdName2 = (string)reader["IdName2"];
                    }

                    if (reader["IdName3"] != DBNull.Value) {
                        myProfile.IdName3 = (string)reader["IdName3"];
                    }

                    if (reader["IdName4"] != DBNull.Value) {
                        myProfile.IdName4 = (string)reader["IdName4"];
                    }

                    // LoadApprovalProfile reads from the same reader at its current row. The
                    // capture profile and transaction code lookups run their own queries, so each
                    // row makes further database calls while this reader is still open.
                    myProfile.ApprovalProfileConfig = LoadApprovalProfile(reader);
                    myProfile.CaptureProfileConfig = GetDeviceConfigurationByName((string)reader["CaptureProfileName"]);
                    myProfile.TransactionCodeAssociationCollection = GetATMTransactioCodeAssociationByProfileId(myProfile.ATMProfileID);

                    atmProfileList.Add(myProfile);
                }
            }

            return atmProfileList;
        }

        /// <summary>
        /// Picks the ATM profile for a vendor using the supplied identifiers. All profiles for the
        /// vendor are fetched first, and an ApplicationException is thrown when there are none. The
        /// vendor string is matched exactly and case-sensitively: the Wincor entry uses a
        /// vendor-specific matcher, and unrecognized vendors fall through to GetBestMatch.
        /// </summary>
        public static ATMProfilesWithProperties GetATMProfile(string vendor, string[] identifiers) {
            List<ATMProfilesWithProperties> atmProfileList = GetAllVendorProfiles(vendor);

            if (atmProfileList == null || atmProfileList.Count == 0) {
                throw new ApplicationException("Unable to locate ATM Profile");
            }

            ATMProfilesWithProperties atmProfile = null;

            switch (vendor) {
                case "Wincor v1.0":
                    atmProfile = GetWincorATMProfile(identifiers, atmProfileList, atmProfile);
                    break;
                case "Diebold v1.06":
                    break;
                case "NCR v2.0":
                    break;
                default:
                    atmProfile = GetBestMatch(atmProfileList, identifiers);
                    break;
            }

            // The capture profile configuration is attached only when the chosen profile names
            // one. A null or empty name leaves CaptureProfileConfig as the matcher set it.
            if (!string.IsNullOrEmpty(atmProfile.CaptureProfileName)) {
                atmProfile.CaptureProfileConfig = GetDeviceConfigurationByName(atmProfile.CaptureProfileName);
            }

            return atmProfile;
        }

        #endregion
    }
}
