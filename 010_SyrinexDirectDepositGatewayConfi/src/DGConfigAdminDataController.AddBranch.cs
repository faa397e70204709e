/*
 * Loads branch configuration rows through stored procedures and maps them onto Branch objects, and
 * inserts new branches together with their contact, address and change-log entry in one
 * transaction. Each Get method reads a single row and fills the branch's own ids. It then swaps
 * the id-only contact and address stubs for full records, and may call GetInheritedBranchInfo to
 * pull ids from GetInheritedBranchConfiguration. The inheritedOnly flag decides whether those ids
 * go to the separate Inherited properties or overwrite the branch's own ids. GetBranchByDepositId
 * chains a deposit lookup into a name lookup, and AddBranch commits only when every write in its
 * sequence succeeds.
 */
namespace Syrinex.Direct.DepositGateway.Configuration {
    using System;
    using System.Data;
    using System.Data.Common;
    using Microsoft.Practices.EnterpriseLibrary.Data;
    using Microsoft.Practices.EnterpriseLibrary.Data.Sql;

    public partial class DGConfigAdminDataController {
        /// <summary>
        /// Get the branchInfo details.
        /// [GetBranch]
        /// </summary>
        public static Branch GetBranch(Guid branchId) {
            // Stays null when the procedure returns no row, so an unknown id yields null and the
            // follow-up lookups below are skipped.
            Branch objBranch = null;

            SqlDatabase db = GetDatabase();
            DbCommand cmd = db.GetStoredProcCommand("[GetBranch]");

            db.AddInParameter(cmd, "@BranchId", SqlDbType.UniqueIdentifier, branchId);

            // Only the first row is read; any further rows the procedure returns are ignored.
            using (IDataReader dr = db.ExecuteReader(cmd)) {
                if (dr.Read()) {
                    // The object starts in the Unchanged state because its values come straight
                    // from the stored row.
                    objBranch = new Branch(ObjectState.Unchanged);
                    // BranchId, Name, Description, BranchGroupId and LastModifiedDate are cast
                    // without a DBNull check, so a null in any of them throws InvalidCastException
                    // instead of giving a default.
                    objBranch.BranchId = (Guid)dr["BranchId"];
                    objBranch.Name = (string)dr["Name"];
                    objBranch.Description = (string)dr["Description"];

                    // Only the contact id is kept at this point; the stub is replaced with the
                    // full record once the reader is closed, and PrimaryContact stays null when
                    // the column is null.
                    if (dr["CustomerContactId"] != DBNull.Value) {
                        objBranch.PrimaryContact = new CustomerContact();
                        objBranch.PrimaryContact.CustomerContactId = (Guid)dr["CustomerContactId"];
                    }

                    if (dr["CustomerAddressId"] != DBNull.Value) {
                        objBranch.PrimaryAddress = new CustomerAddress();
                        objBranch.PrimaryAddress.CustomerAddressId = (Guid)dr["CustomerAddressId"];
                    }

                    objBranch.BranchGroupId = (Guid)dr["BranchGroupId"];

                    // Each optional id below is assigned only when its column is non-null;
                    // otherwise the property keeps the value a new Branch starts with.
                    if (dr["BranchIqaConfigurationId"] != DBNull.Value) {
                        objBranch.BranchIqaConfigurationId = (Guid)dr["BranchIqaConfigurationId"];
                    }

                    if (dr["BranchDisplayConfigurationId"] != DBNull.Value) {
                        objBranch.BranchDisplayConfigurationId = (Guid)dr["BranchDisplayConfigurationId"];
                    }
                    if (dr["BranchCaptureConfigurationId"] != DBNull.Value) {
                        objBranch.BranchCaptureConfigurationId = (Guid)dr["BranchCaptureConfigurationId"];
                    }

                    if (dr["ClientBranchProfileId"] != DBNull.Value) {
                        objBranch.ClientBranchProfileId = (Guid)dr["ClientBranchProfileId"];
                    }

                    if (dr["ApiIqaConfigurationId"] != DBNull.Value) {
                        objBranch.ApiIqaConfigurationId = (Guid)dr["ApiIqaConfigurationId"];
                    }

                    if (dr["ApiDisplayConfigurationId"] != DBNull.Value) {
                        objBranch.ApiDisplayConfigurationId = (Guid)dr["ApiDisplayConfigurationId"];
                    }
                    if (dr["ApiCaptureConfigurationId"] != DBNull.Value) {
                        objBranch.ApiCaptureConfigurationId = (Guid)dr["ApiCaptureConfigurationId"];
                    }

                    if (dr["ApiBranchProfileId"] != DBNull.Value) {
                        objBranch.ApiBranchProfileId = (Guid)dr["ApiBranchProfileId"];
                    }

                    if (dr["DepositGroupId"] != DBNull.Value) {
                        objBranch.DepositGroupId = (Guid)dr["DepositGroupId"];
                    }

                    if (dr["DeploymentGroupId"] != DBNull.Value) {
                        objBranch.DeploymentGroupId = (Guid)dr["DeploymentGroupId"];
                    }

                    // LastModifiedDate comes from the branch row and is not touched by the
                    // inheritance step.
                    objBranch.LastModifiedDate = (DateTime)dr["LastModifiedDate"];
                }
            }

            // The reader is disposed before these calls, so each extra lookup runs as its own
            // command. inheritedOnly is true here, so resolved ids go to the Inherited properties
            // and the branch's own ids stay as stored.
            if (objBranch != null) {
                GetInheritedBranchInfo(objBranch, true);

                // Replaces the id-only stub with whatever GetCustomerContact returns for that id.
                if (objBranch.PrimaryContact != null) {
                    objBranch.PrimaryContact = GetCustomerContact(objBranch.PrimaryContact.CustomerContactId);
                }

                if (objBranch.PrimaryAddress != null) {
                    objBranch.PrimaryAddress = GetCustomerAddress(objBranch.PrimaryAddress.CustomerAddressId);
                }
            }

            return objBranch;
        }

        /// <summary>
        /// Get the branchInfo details.
        /// </summary>
        public static Branch GetBranchByName(string name, bool inherited, bool inheritedOnly) {
            // With inherited false the result holds only the branch's own values. With inherited
            // true and inheritedOnly false, inherited ids overwrite them, and with inheritedOnly
            // true they are kept apart in the Inherited properties.
            Branch objBranch = null;

            SqlDatabase db = GetDatabase();
            DbCommand cmd = db.GetStoredProcCommand("[GetBranchByName]");
            db.AddInParameter(cmd, "@Name", SqlDbType.VarChar, name);

            using (IDataReader dr = db.ExecuteReader(cmd)) {
                if (dr.Read()) {
                    // The mapping matches GetBranch column for column, so the same columns must be
                    // non-null.
                    objBranch = new Branch(ObjectState.Unchanged);
                    objBranch.BranchId = (Guid)dr["BranchId"];
                    objBranch.Name = (string)dr["Name"];
                    objBranch.Description = (string)dr["Description"];

                    if (dr["CustomerContactId"] != DBNull.Value) {
                        objBranch.PrimaryContact = new CustomerContact();
                        objBranch.PrimaryContact.CustomerContactId = (Guid)dr["CustomerContactId"];
                    }

                    if (dr["CustomerAddressId"] != DBNull.Value) {
                        objBranch.PrimaryAddress = new CustomerAddress();
                        objBranch.PrimaryAddress.CustomerAddressId = (Guid)dr["CustomerAddressId"];
                    }

                    objBranch.BranchGroupId = (Guid)dr["BranchGroupId"];

                    if (dr["BranchIqaConfigurationId"] != DBNull.Value) {
                        objBranch.BranchIqaConfigurationId = (Guid)dr["BranchIqaConfigurationId"];
                    }

                    if (dr["BranchDisplayConfigurationId"] != DBNull.Value) {
                        objBranch.BranchDisplayConfigurationId = (Guid)dr["BranchDisplayConfigurationId"];
                    }
                    if (dr["BranchCaptureConfigurationId"] != DBNull.Value) {
                        objBranch.BranchCaptureConfigurationId = (Guid)dr["BranchCaptureConfigurationId"];
                    }
                    if (dr["ClientBranchProfileId"] != DBNull.Value) {
                        objBranch.ClientBranchProfileId = (Guid)dr["ClientBranchProfileId"];
                    }

                    if (dr["ApiIqaConfigurationId"] != DBNull.Value) {
                        objBranch.ApiIqaConfigurationId = (Guid)dr["ApiIqaConfigurationId"];
                    }

                    if (dr["ApiDisplayConfigurationId"] != DBNull.Value) {
                        objBranch.ApiDisplayConfigurationId = (Guid)dr["ApiDisplayConfigurationId"];
                    }
                    if (dr["ApiCaptureConfigurationId"] != DBNull.Value) {
                        objBranch.ApiCaptureConfigurationId = (Guid)dr["ApiCaptureConfigurationId"];
                    }

                    if (dr["ApiBranchProfileId"] != DBNull.Value) {
                        objBranch.ApiBranchProfileId = (Guid)dr["ApiBranchProfileId"];
                    }

                    if (dr["DepositGroupId"] != DBNull.Value) {
                        objBranch.DepositGroupId = (Guid)dr["DepositGroupId"];
                    }

                    if (dr["DeploymentGroupId"] != DBNull.Value) {
                        objBranch.DeploymentGroupId = (Guid)dr["DeploymentGroupId"];
                    }

                    objBranch.LastModifiedDate = (DateTime)dr["LastModifiedDate"];
                }
                else {
                    // Returning inside the using block still disposes the reader, and skips the
                    // contact, address and inheritance steps.
                    return null;
                }

                // Unlike GetBranch, the contact and address are resolved while the reader is still
                // open and before any inherited ids are applied.
                if (objBranch.PrimaryContact != null) {
                    objBranch.PrimaryContact = GetCustomerContact(objBranch.PrimaryContact.CustomerContactId);
                }

                if (objBranch.PrimaryAddress != null) {
                    objBranch.PrimaryAddress = GetCustomerAddress(objBranch.PrimaryAddress.CustomerAddressId);
                }

            }

            // Example: with inheritedOnly false, a branch stored with no BranchIqaConfigurationId
            // whose inherited row holds G ends up with BranchIqaConfigurationId = G. With
            // inheritedOnly true, its own property is left alone and
            // InheritedBranchIqaConfigurationId becomes G.
            if (inherited) {
                GetInheritedBranchInfo(objBranch, inheritedOnly);
            }

            return objBranch;
        }

        /// <summary>
        /// Returns the first column of the first row as a string. ExecuteScalar gives null when
        /// there is no row, and the as cast turns DBNull or a non-string value into null too, so
        /// callers must handle null.
        /// </summary>
        public static string GetBranchGroupNameByBranchName(string branchName) {
            SqlDatabase db = GetDatabase();
            DbCommand cmd = db.GetStoredProcCommand("[GetBranchGroupNameByBranchName]");
            db.AddInParameter(cmd, "@Name", SqlDbType.VarChar, branchName);
            return db.ExecuteScalar(cmd) as String;
        }

        /// <summary>
        /// Same mapping and flags as GetBranchByName, but the row is selected by institution as
        /// well as by name.
        /// </summary>
        public static Branch GetBranchByInstitutionAndName(Guid institutionId, string name, bool inherited, bool inheritedOnly) {
            Branch objBranch = null;

            SqlDatabase db = GetDatabase();
            DbCommand cmd = db.GetStoredProcCommand("[GetBranchByInstitutionAndName]");
            db.AddInParameter(cmd, "@InstitutionId", SqlDbType.UniqueIdentifier, institutionId);
            db.AddInParameter(cmd, "@Name", SqlDbType.VarChar, name);

            using (IDataReader dr = db.ExecuteReader(cmd)) {
                if (dr.Read()) {
                    objBranch = new Branch(ObjectState.Unchanged);
                    objBranch.BranchId = (Guid)dr["BranchId"];
                    objBranch.Name = (string)dr["Name"];
                    objBranch.Description = (string)dr["Description"];

                    if (dr["CustomerContactId"] != DBNull.Value) {
                        objBranch.PrimaryContact = new CustomerContact();
                        objBranch.PrimaryContact.CustomerContactId = (Guid)dr["CustomerContactId"];
                    }

                    if (dr["CustomerAddressId"] != DBNull.Value) {
                        objBranch.PrimaryAddress = new CustomerAddress();
                        objBranch.PrimaryAddress.CustomerAddressId = (Guid)dr["CustomerAddressId"];
                    }

                    objBranch.BranchGroupId = (Guid)dr["BranchGroupId"];

                    if (dr["BranchIqaConfigurationId"] != DBNull.Value) {
                        objBranch.BranchIqaConfigurationId = (Guid)dr["BranchIqaConfigurationId"];
                    }

                    if (dr["BranchDisplayConfigurationId"] != DBNull.Value) {
                        objBranch.BranchDisplayConfigurationId = (Guid)dr["BranchDisplayConfigurationId"];
                    }

                    if (dr["BranchCaptureConfigurationId"] != DBNull.Value) {
                        objBranch.BranchCaptureConfigurationId = (Guid)dr["BranchCaptureConfigurationId"];
                    }

                    if (dr["ClientBranchProfileId"] != DBNull.Value) {
                        objBranch.ClientBranchProfileId = (Guid)dr["ClientBranchProfileId"];
                    }

                    if (dr["ApiIqaConfigurationId"] != DBNull.Value) {
                        objBranch.ApiIqaConfigurationId = (Guid)dr["ApiIqaConfigurationId"];
                    }

                    if (dr["ApiDisplayConfigurationId"] != DBNull.Value) {
                        objBranch.ApiDisplayConfigurationId = (Guid)dr["ApiDisplayConfigurationId"];
                    }

                    if (dr["ApiCaptureConfigurationId"] != DBNull.Value) {
                        objBranch.ApiCaptureConfigurationId = (Guid)dr["ApiCaptureConfigurationId"];
                    }

                    if (dr["ApiBranchProfileId"] != DBNull.Value) {
                        objBranch.ApiBranchProfileId = (Guid)dr["ApiBranchProfileId"];
                    }

                    if (dr["DepositGroupId"] != DBNull.Value) {
                        objBranch.DepositGroupId = (Guid)dr["DepositGroupId"];
                    }

                    if (dr["DeploymentGroupId"] != DBNull.Value) {
                        objBranch.DeploymentGroupId = (Guid)dr["DeploymentGroupId"];
                    }

                    objBranch.LastModifiedDate = (DateTime)dr["LastModifiedDate"];
                }
                else {
                    // No matching row returns null at once, before any contact, address or
                    // inheritance lookups run.
                    return null;
                }
            }

            // Contact and address are resolved first and inherited ids are applied last, so with
            // inheritedOnly false the inherited values overwrite the ids read from the row.
            if (objBranch != null) {
                if (objBranch.PrimaryContact != null) {
                    objBranch.PrimaryContact = GetCustomerContact(objBranch.PrimaryContact.CustomerContactId);
                }

                if (objBranch.PrimaryAddress != null) {
                    objBranch.PrimaryAddress = GetCustomerAddress(objBranch.PrimaryAddress.CustomerAddressId);
                }

                if (inherited) {
                    GetInheritedBranchInfo(objBranch, inheritedOnly);
                }
            }

            return objBranch;
        }

        /// <summary>
        /// Reads the first row of GetInheritedBranchConfiguration for the branch and copies its
        /// non-null ids onto it; when no row comes back, the branch is left unchanged. The same
        /// flag is sent to the procedure and also picks the target properties. BranchGroupId,
        /// contact and address are never touched here.
        /// </summary>
        private static void GetInheritedBranchInfo(Branch branch, bool inheritedOnly) {
            SqlDatabase db = GetDatabase();
            DbCommand cmd = db.GetStoredProcCommand("GetInheritedBranchConfiguration");

            db.AddInParameter(cmd, "@BranchID", SqlDbType.UniqueIdentifier, branch.BranchId);
            db.AddInParameter(cmd, "@InheritedOnly", SqlDbType.Bit, inheritedOnly);

            using (IDataReader dr = db.ExecuteReader(cmd)) {
                if (dr.Read()) {
                    // Both arms read the same ten columns and differ only in the destination
                    // properties; a null column leaves the matching property as it was.
                    if (inheritedOnly) {
                        if (dr["BranchIqaConfigurationId"] != DBNull.Value) {
                            branch.InheritedBranchIqaConfigurationId = (Guid)dr["BranchIqaConfigurationId"];
                        }
                        if (dr["ApiIqaConfigurationId"] != DBNull.Value) {
                            branch.InheritedApiIqaConfigurationId = (Guid)dr["ApiIqaConfigurationId"];
                        }

                        if (dr["BranchCaptureConfigurationId"] != DBNull.Value) {
                            branch.InheritedBranchCaptureConfigurationId = (Guid)dr["BranchCaptureConfigurationId"];
                        }
                        if (dr["ApiCaptureConfigurationId"] != DBNull.Value) {
                            branch.InheritedApiCaptureConfigurationId = (Guid)dr["ApiCaptureConfigurationId"];
                        }

                        if (dr["BranchDisplayConfigurationId"] != DBNull.Value) {
                            branch.InheritedBranchDisplayConfigurationId = (Guid)dr["BranchDisplayConfigurationId"];
                        }
                        if (dr["ApiDisplayConfigurationId"] != DBNull.Value) {
                            branch.InheritedApiDisplayConfigurationId = (Guid)dr["ApiDisplayConfigurationId"];
                        }

                        if (dr["ClientBranchProfileId"] != DBNull.Value) {
                            branch.InheritedClientBranchProfileId = (Guid)dr["ClientBranchProfileId"];
                        }

                        if (dr["ApiBranchProfileId"] != DBNull.Value) {
                            branch.InheritedApiBranchProfileId = (Guid)dr["ApiBranchProfileId"];
                        }
                        if (dr["DepositGroupId"] != DBNull.Value) {
                            branch.InheritedDepositGroupId = (Guid)dr["DepositGroupId"];
                        }

                        if (dr["DeploymentGroupId"] != DBNull.Value) {
                            branch.InheritedDeploymentGroupId = (Guid)dr["DeploymentGroupId"];
                        }
                    }
                    else {
                        // Each non-null column overwrites the branch's own id read earlier, so
                        // after this call the object no longer separates its own ids from
                        // inherited ones.
                        if (dr["BranchIqaConfigurationId"] != DBNull.Value) {
                            branch.BranchIqaConfigurationId = (Guid)dr["BranchIqaConfigurationId"];
                        }

                        if (dr["ApiIqaConfigurationId"] != DBNull.Value) {
                            branch.ApiIqaConfigurationId = (Guid)dr["ApiIqaConfigurationId"];
                        }

                        if (dr["BranchCaptureConfigurationId"] != DBNull.Value) {
                            branch.BranchCaptureConfigurationId = (Guid)dr["BranchCaptureConfigurationId"];
                        }
                        if (dr["ApiCaptureConfigurationId"] != DBNull.Value) {
                            branch.ApiCaptureConfigurationId = (Guid)dr["ApiCaptureConfigurationId"];
                        }

                        if (dr["BranchDisplayConfigurationId"] != DBNull.Value) {
                            branch.BranchDisplayConfigurationId = (Guid)dr["BranchDisplayConfigurationId"];
                        }
                        if (dr["ApiDisplayConfigurationId"] != DBNull.Value) {
                            branch.ApiDisplayConfigurationId = (Guid)dr["ApiDisplayConfigurationId"];
                        }

                        if (dr["ClientBranchProfileId"] != DBNull.Value) {
                            branch.ClientBranchProfileId = (Guid)dr["ClientBranchProfileId"];
                        }

                        if (dr["ApiBranchProfileId"] != DBNull.Value) {
                            branch.ApiBranchProfileId = (Guid)dr["ApiBranchProfileId"];
                        }

                        if (dr["DepositGroupId"] != DBNull.Value) {
                            branch.DepositGroupId = (Guid)dr["DepositGroupId"];
                        }

                        if (dr["DeploymentGroupId"] != DBNull.Value) {
                            branch.DeploymentGroupId = (Guid)dr["DeploymentGroupId"];
                        }
                    }
                }
            }
        }

        /// <summary>
        /// When GetDepositById finds no row, the freshly constructed record is returned rather than
        /// null, so callers see default field values.
        /// </summary>
        public static SyrinexDepositGatewayDepositRecord GetDepositRecord(Guid depositId) {
            SqlDatabase db = GetDatabase();
            DbCommand cmd = db.GetStoredProcCommand("GetDepositById");
            db.AddInParameter(cmd, "@DepositId", SqlDbType.UniqueIdentifier, depositId);
            SyrinexDepositGatewayDepositRecord depositRecord = new SyrinexDepositGatewayDepositRecord();
            using (IDataReader dr = db.ExecuteReader(cmd)) {
                if (dr.Read()) {
                    // Only the first row is mapped.
                    depositRecord = SyrinexDepositGatewayDepositRecord.FromDataReader(dr);
                }
                return depositRecord;
            }            
        }

        /// <summary>
        /// Derives a branch name from the deposit's source fields and returns a small descriptor
        /// for that branch. Returns null when no branch carries that name.
        /// </summary>
        public static LightWeightConfigObject GetBranchByDepositId(Guid depositId) {
            var deposit = GetDepositRecord(depositId);
            // SourceName is used when SourceLocation is null, empty, or equal to Central in any
            // letter case under the current culture; otherwise SourceLocation is used. Example:
            // SourceLocation central with SourceName Main gives Main, while SourceLocation
            // Downtown gives Downtown.
            string branchName = (String.IsNullOrEmpty(deposit.SourceLocation)
                || String.Equals(deposit.SourceLocation, "Central", StringComparison.CurrentCultureIgnoreCase)) ? deposit.SourceName : deposit.SourceLocation;
            // Passing inherited true and inheritedOnly false merges inherited ids into the branch,
            // although only BranchId is taken from the result.
            var branch = GetBranchByName(branchName, true, false);
            if (branch == null) {
                return null;
            }
            // Name carries the derived lookup name, not the Name value read from the branch row.
            var branchConfigInfo = new LightWeightConfigObject() {
                Id = branch.BranchId,
                Name = branchName,
                ConfigType = ConfigObjectType.Branch
            };
            return branchConfigInfo;
        }

        /// <summary>
        /// Uses ChangeOrigin.ConfigAdmin as the origin recorded in the change log.
        /// </summary>
        public static bool AddBranch(Branch branch, string userName) {
            return AddBranch(branch, userName, ChangeOrigin.ConfigAdmin);
        }

        public static bool AddBranch(Branch branch, string userName, ChangeOrigin changeOrigin) {
            // Starts false, so the contact step's |= amounts to a plain assignment of its result.
            bool success = false;

            SqlDatabase db = GetDatabase();
            DbCommand cmd = db.GetStoredProcCommand("AddBranch");

            // All parameters are bound before the connection opens; the command runs only later,
            // inside the transaction.
            db.AddInParameter(cmd, "@BranchId", SqlDbType.UniqueIdentifier, branch.BranchId);
            db.AddInParameter(cmd, "@Name", SqlDbType.VarChar, branch.Name);
            db.AddInParameter(cmd, "@Description", SqlDbType.VarChar, branch.Description);

            // A contact or address that is null or marked Deleted is passed as a database null, so
            // the branch row gets no reference to it.
            if (branch.PrimaryContact != null && branch.PrimaryContact.ObjectState != ObjectState.Deleted) {
                db.AddInParameter(cmd, "@CustomerContactId", SqlDbType.UniqueIdentifier, branch.PrimaryContact.CustomerContactId);
            }
            else {
                db.AddInParameter(cmd, "@CustomerContactId", SqlDbType.UniqueIdentifier, DBNull.Value);
            }

            if (branch.PrimaryAddress != null && branch.PrimaryAddress.ObjectState != ObjectState.Deleted) {
                db.AddInParameter(cmd, "@CustomerAddressId", SqlDbType.UniqueIdentifier, branch.PrimaryAddress.CustomerAddressId);
            }
            else {
                db.AddInParameter(cmd, "@CustomerAddressId", SqlDbType.UniqueIdentifier, DBNull.Value);
            }

            // BranchGroupId is sent as it is, with no Guid.Empty check, unlike the optional ids
            // that follow.
            db.AddInParameter(cmd, "@BranchGroupId", SqlDbType.UniqueIdentifier, branch.BranchGroupId);

            // Guid.Empty means not set, and each optional id below is sent as DBNull in that case.
            // Example: a branch with only BranchIqaConfigurationId set sends that one id and nulls
            // for the other nine.
            if (branch.BranchCaptureConfigurationId != Guid.Empty) {
                db.AddInParameter(cmd, "@BranchCaptureConfigurationId", SqlDbType.UniqueIdentifier, branch.BranchCaptureConfigurationId);
            }
            else {
                db.AddInParameter(cmd, "@BranchCaptureConfigurationId", SqlDbType.UniqueIdentifier, DBNull.Value);
            }

            if (branch.BranchDisplayConfigurationId != Guid.Empty) {
                db.AddInParameter(cmd, "@BranchDisplayConfigurationId", SqlDbType.UniqueIdentifier, branch.BranchDisplayConfigurationId);
            }
            else {
                db.AddInParameter(cmd, "@BranchDisplayConfigurationId", SqlDbType.UniqueIdentifier, DBNull.Value);
            }

            if (branch.BranchIqaConfigurationId != Guid.Empty) {
                db.AddInParameter(cmd, "@BranchIqaConfigurationId", SqlDbType.UniqueIdentifier, branch.BranchIqaConfigurationId);
            }
            else {
                db.AddInParameter(cmd, "@BranchIqaConfigurationId", SqlDbType.UniqueIdentifier, DBNull.Value);
            }

            if (branch.ClientBranchProfileId != Guid.Empty) {
                db.AddInParameter(cmd, "@ClientBranchProfileId", SqlDbType.UniqueIdentifier, branch.ClientBranchProfileId);
            }
            else {
                db.AddInParameter(cmd, "@ClientBranchProfileId", SqlDbType.UniqueIdentifier, DBNull.Value);
            }

            if (branch.ApiCaptureConfigurationId != Guid.Empty) {
                db.AddInParameter(cmd, "@ApiCaptureConfigurationId", SqlDbType.UniqueIdentifier, branch.ApiCaptureConfigurationId);
            }
            else {
                db.AddInParameter(cmd, "@ApiCaptureConfigurationId", SqlDbType.UniqueIdentifier, DBNull.Value);
            }

            if (branch.ApiDisplayConfigurationId != Guid.Empty) {
                db.AddInParameter(cmd, "@ApiDisplayConfigurationId", SqlDbType.UniqueIdentifier, branch.ApiDisplayConfigurationId);
            }
            else {
                db.AddInParameter(cmd, "@ApiDisplayConfigurationId", SqlDbType.UniqueIdentifier, DBNull.Value);
            }

            if (branch.ApiIqaConfigurationId != Guid.Empty) {
                db.AddInParameter(cmd, "@ApiIqaConfigurationId", SqlDbType.UniqueIdentifier, branch.ApiIqaConfigurationId);
            }
            else {
                db.AddInParameter(cmd, "@ApiIqaConfigurationId", SqlDbType.UniqueIdentifier, DBNull.Value);
            }

            if (branch.ApiBranchProfileId != Guid.Empty) {
                db.AddInParameter(cmd, "@ApiBranchProfileId", SqlDbType.UniqueIdentifier, branch.ApiBranchProfileId);
            }
            else {
                db.AddInParameter(cmd, "@ApiBranchProfileId", SqlDbType.UniqueIdentifier, DBNull.Value);
            }

            if (branch.DepositGroupId != Guid.Empty) {
                db.AddInParameter(cmd, "@DepositGroupId", SqlDbType.UniqueIdentifier, branch.DepositGroupId);
            }
            else {
                db.AddInParameter(cmd, "@DepositGroupId", SqlDbType.UniqueIdentifier, DBNull.Value);
            }

            if (branch.DeploymentGroupId != Guid.Empty) {
                db.AddInParameter(cmd, "@DeploymentGroupId", SqlDbType.UniqueIdentifier, branch.DeploymentGroupId);
            }
            else {
                db.AddInParameter(cmd, "@DeploymentGroupId", SqlDbType.UniqueIdentifier, DBNull.Value);
            }

            // The same user name is also written into the change-log entry below.
            db.AddInParameter(cmd, "@UserName", SqlDbType.VarChar, userName);

            // One connection and one transaction cover the contact, address, branch and log
            // writes, so a failure at any step undoes the writes before it.
            DbConnection conn = db.CreateConnection();
            conn.Open();

            DbTransaction trans = conn.BeginTransaction();

            try {
                // The contact and address are inserted before the branch row that carries their
                // ids. Each helper must report exactly one affected row; any other count rolls
                // back and returns false.
                if (branch.PrimaryContact != null) {
                    success |= (AddCustomerContact(branch.PrimaryContact, trans) == 1);

                    if (!success) {
                        trans.Rollback();
                        conn.Close();
                        return false;
                    }
                }

                if (branch.PrimaryAddress != null) {
                    success = (AddCustomerAddress(branch.PrimaryAddress, trans) == 1);

                    if (!success) {
                        trans.Rollback();
                        conn.Close();
                        return false;
                    }
                }

                // The branch insert must affect exactly one row to count as success.
                success = (db.ExecuteNonQuery(cmd, trans) == 1);

                // The log entry is attempted even when the insert reported a wrong row count. The
                // &= keeps success false in that case, so the outcome is still a rollback.
                ConfigurationChangeLogEntry changeLog = new ConfigurationChangeLogEntry(userName, ConfigObjectType.Branch, branch.BranchId, branch.Name, OperationType.Add, String.Empty, changeOrigin);
                success &= AddConfigurationChangeLog(changeLog, trans);

                // Commits only when both the branch row and the log entry succeeded.
                if (success) {
                    trans.Commit();
                }
                else {
                    trans.Rollback();
                    conn.Close();
                    return false;
                }
            }
            catch {
                // Any exception rolls back every write made so far and is rethrown, so callers see
                // the original error rather than false.
                trans.Rollback();
                throw;
            }
            finally {
                // Runs on every exit path, including the early returns that have already closed
                // the connection.
                conn.Close();
            }

            // Reached only after a successful commit.
            return true;
        }

        /// <summary>
        /// Delegates with ChangeOrigin.ConfigAdmin as the change origin, in the same way as the
        /// two-argument AddBranch.
        /// </summary>
        public static CRUDOperationStatus UpdateBranch(Branch branch, string userName) {
            return UpdateBranch(branch, userName, ChangeOrigin.ConfigAdmin);
        }
    }
}
