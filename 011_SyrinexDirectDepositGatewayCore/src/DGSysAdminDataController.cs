/*
 * Reads and writes the gateway's administrative records through Enterprise Library
 * stored-procedure calls: deposits, deposit groups and their work types, export configurations
 * with provider, ACH and memo-post details, export jobs and providers, X937 field definitions,
 * export date profiles and deployment groups. Each method obtains its database from GetDatabase,
 * which reads the shared static DatabaseSettingsName, so that field must be set before the first
 * call if a named entry is wanted. Readers map rows column by column into entity objects, and some
 * loads call private helpers that run further queries. Multi-step writes share one connection and
 * transaction with those helpers, so their statements commit or roll back together.
 */
using System;
 using System.Data;
 using Microsoft.Practices.EnterpriseLibrary.Data;
 using System.Data.SqlClient;
 using System.Xml;
 using Syrinex.Direct;
 using Syrinex.Direct.Utility;
 using System.IO;
 using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
 using System.Data.Common;
 using System.Collections.Generic;
 using Syrinex.EvvaDex;
 using System.Xml.Serialization;
 using System.Xml.XPath;
 
 namespace Syrinex.Direct.DepositGateway.Core
 {
     /// <summary>
     /// Every member is static and builds a fresh command per call, so callers never create an
     /// instance and the only shared state is DatabaseSettingsName. Stored procedure names and
     /// parameter names are plain strings and must match the database exactly, because each command
     /// is looked up and bound by name.
     /// </summary>
     public class DGSysAdminDataController
     {
         /// <summary>
         /// Name of the Enterprise Library database entry to use; null or empty selects the
         /// configured default entry. Being static, one assignment changes the target database for
         /// every later call in the process, including calls made from other threads once they
         /// reach GetDatabase.
         /// </summary>
         public static string DatabaseSettingsName = String.Empty;
         /// <summary>
         /// Returns the deposits the GetDepositsByExportId procedure lists for one export, in
         /// reader order, or an empty list when there are none. Most columns are cast directly, so
         /// a NULL in any column other than FailedExport and DepositTotal raises
         /// InvalidCastException and the whole list is lost.
         /// </summary>
         public static List<Syrinex.Direct.Deposit> GetDepositsByExportId(Guid exportId)
         {
             List<Syrinex.Direct.Deposit> deposits = new List<Syrinex.Direct.Deposit>();
 
             SqlDatabase dg = GetDatabase();
             DbCommand cmd = dg.GetStoredProcCommand("GetDepositsByExportId");
             dg.AddInParameter(cmd, "@ExportId", System.Data.SqlDbType.UniqueIdentifier, exportId);
 
             // The reader sits in a using block, so it is disposed even when a cast throws partway
             // through a row.
             using (IDataReader dataReader = dg.ExecuteReader(cmd))
             {
 
 
                 while (dataReader.Read())
                 {
                     Syrinex.Direct.Deposit deposit = new Syrinex.Direct.Deposit();
                     deposit.DepositId = (Guid)dataReader["DepositId"];
                     // The decimal sequence base becomes text through decimal.ToString with the
                     // current culture; for example a stored 1000 becomes the string 1000. The
                     // deposit keeps both sequence values as strings.
                     deposit.CaptureSequenceBase = ((decimal)dataReader["CaptureSequenceBase"]).ToString();
                     deposit.SequenceBase = ((decimal)dataReader["SequenceBase"]).ToString();
                     deposit.ItemCount = (int)dataReader["ItemCount"];
                     deposit.ApplicationName = (string)dataReader["ApplicationName"];
                     deposit.InstitutionId = (Guid)dataReader["InstitutionId"];
                     deposit.DepositGroupId = (Guid)dataReader["DepositGroupId"];
                     deposit.SourceGroup = (string)dataReader["SourceGroup"];
                     deposit.SourceName = (string)dataReader["SourceName"];
                     deposit.SourceLocation = (string)dataReader["SourceLocation"];
                     deposit.Username = (string)dataReader["Username"];
                     deposit.CapturedProcessingDate = (DateTime)dataReader["CapturedProcessingDate"];
                     deposit.CurrentProcessingDate = (DateTime)dataReader["CurrentProcessingDate"];
 
                     deposit.IsCancelled = (bool)dataReader["IsCancelled"];
                     // FailedExport and DepositTotal may be NULL; in that case the deposit keeps
                     // whatever initial value its constructor gave those properties.
                     if (dataReader["FailedExport"] != System.DBNull.Value)
                     {
                         deposit.FailedExport = (bool)dataReader["FailedExport"];
                     }
                     if (dataReader["DepositTotal"] != System.DBNull.Value)
                     {
                         // The total goes through text so any integral column type works: a stored
                         // 12500 becomes the text 12500, then the long 12500, then the explicit
                         // Currency conversion. Text with a fractional part, such as 125.50, makes
                         // long.Parse throw FormatException, so the column must hold whole
                         // numbers.
                         deposit.DepositTotal = (Currency)long.Parse(dataReader["DepositTotal"].ToString());
                     }
 
                     deposits.Add(deposit);
                 }
             }
             return deposits;
         }
 
 
         /// <summary>
         /// Lists the deposits that the GetExportableDepositsByExportConfigId procedure returns for
         /// one export configuration. Compared with GetDepositsByExportId, this reader also fills
         /// Queued and the approval profile fields, and reads text columns with ToString, so a NULL
         /// there becomes an empty string rather than an exception because DBNull.ToString returns
         /// String.Empty.
         /// </summary>
         public static List<Syrinex.Direct.Deposit> GetExportableDepositsByExportConfigId(Guid exportConfigId)
         {
             List<Syrinex.Direct.Deposit> deposits = new List<Syrinex.Direct.Deposit>();
 
             SqlDatabase dg = GetDatabase();
             DbCommand cmd = dg.GetStoredProcCommand("GetExportableDepositsByExportConfigId");
             dg.AddInParameter(cmd, "@ExportConfigId", System.Data.SqlDbType.UniqueIdentifier, exportConfigId);
 
             using (IDataReader dataReader = dg.ExecuteReader(cmd))
             {
                 while (dataReader.Read())
                 {
                     Syrinex.Direct.Deposit deposit = new Syrinex.Direct.Deposit();
                     // GetAsType is an extension used for the Guid, int and DateTime columns; how
                     // a NULL is handled for those is decided inside that extension, not here.
                     deposit.DepositId = dataReader["DepositId"].GetAsType<Guid>();
                     deposit.CaptureSequenceBase = ((decimal)dataReader["CaptureSequenceBase"]).ToString();
                     deposit.SequenceBase = ((decimal)dataReader["SequenceBase"]).ToString();
                     deposit.ItemCount = dataReader["ItemCount"].GetAsType<int>();
                     deposit.ApplicationName = dataReader["ApplicationName"].ToString();
                     deposit.InstitutionId = dataReader["InstitutionId"].GetAsType<Guid>();
                     deposit.DepositGroupId = dataReader["DepositGroupId"].GetAsType<Guid>();
                     deposit.SourceGroup = dataReader["SourceGroup"].ToString();
                     // SourceName is filled from the ClientName column in this result set, while
                     // GetDepositsByExportId reads a column named SourceName; the two procedures
                     // return differently named columns for the same property.
                     deposit.SourceName = dataReader["ClientName"].ToString();
                     deposit.SourceLocation = dataReader["SourceLocation"].ToString();
                     deposit.Username = dataReader["Username"].ToString();
                     deposit.CapturedProcessingDate = dataReader["CapturedProcessingDate"].GetAsType<DateTime>();
                     deposit.CurrentProcessingDate = dataReader["CurrentProcessingDate"].GetAsType<DateTime>();
                     // IsCancelled and Queued treat NULL as false, so a deposit with no recorded
                     // state counts as neither cancelled nor queued.
                     deposit.IsCancelled = dataReader["IsCancelled"] is System.DBNull ? false : (bool)dataReader["IsCancelled"];
                     deposit.Queued = dataReader["Queued"] is System.DBNull ? false : (bool)dataReader["Queued"];
                     deposit.ApprovalProfileId = dataReader["ApprovalProfileId"].GetAsType<Guid>();
 
                     // A NULL approval profile name arrives as an empty string through
                     // DBNull.ToString, so ApprovalProfileName is never null after this line.
                     deposit.ApprovalProfileName = dataReader["ApprovalProfileName"].ToString();
 
                     if (dataReader["FailedExport"] != System.DBNull.Value)
                     {
                         deposit.FailedExport = (bool)dataReader["FailedExport"];
                     }
                     if (dataReader["DepositTotal"] != System.DBNull.Value)
                     {
                         deposit.DepositTotal = (Currency)long.Parse(dataReader["DepositTotal"].ToString());
                     }
 
                     deposits.Add(deposit);
                 }
             }
             return deposits;
         }
 
 
 
 
         /// <summary>
         /// Asks the ReSubmitExportDeposit procedure to queue one deposit for export again. It runs
         /// on its own, outside any transaction, and ignores the affected-row count, so an unknown
         /// id does not raise anything here.
         /// </summary>
         public static void ResubmitExportDeposit(Guid depositId)
         {
             SqlDatabase dg = GetDatabase();
             DbCommand cmd = dg.GetStoredProcCommand("ReSubmitExportDeposit");
             dg.AddInParameter(cmd, "@DepositId", System.Data.SqlDbType.UniqueIdentifier, depositId);
 
             dg.ExecuteNonQuery(cmd);
 
         }
 
         /// <summary>
         /// Hands a batch of deposits to the RequestQueuedDepositExport procedure and reports
         /// whether it accepted them. The deposit list travels as the XmlDocument's InnerXml text
         /// in a VarChar parameter, so parsing it is left to the procedure; the ids, date and flag
         /// describe the configuration, job and earlier export the request belongs to.
         /// </summary>
         public static bool RequestQueuedDepositExport(XmlDocument depositList, Guid exportCfgId, Guid exportJobId, Guid previousExportId, bool createNewRunFile , DateTime ProcessingDate )
         {
             SqlDatabase dg = GetDatabase();
             DbCommand cmd = dg.GetStoredProcCommand("RequestQueuedDepositExport");
             dg.AddInParameter(cmd, "@ExportConfigId", System.Data.SqlDbType.UniqueIdentifier, exportCfgId);
             dg.AddInParameter(cmd, "@ExportJobId", System.Data.SqlDbType.UniqueIdentifier, exportJobId);
             dg.AddInParameter(cmd, "@PreviousExportId", System.Data.SqlDbType.UniqueIdentifier, previousExportId);
             dg.AddInParameter(cmd, "@ProcessingDate", System.Data.SqlDbType.DateTime , ProcessingDate  );
             dg.AddInParameter(cmd, "@CreateNewRunFile", System.Data.SqlDbType.Bit, createNewRunFile);
 
             dg.AddInParameter(cmd, "@depositList", System.Data.SqlDbType.VarChar, depositList.InnerXml);
             // A ReturnValue parameter captures the integer the procedure hands back with RETURN;
             // it has to be added before execution and is read from the same command afterwards.
             dg.AddParameter(cmd, "@return_value", DbType.Int32, ParameterDirection.ReturnValue, null, DataRowVersion.Default, null);
 
             dg.ExecuteNonQuery(cmd);
 
             // Only a return code of exactly 0 counts as success: 0 gives true, while 1 or -1
             // gives false. The row count from ExecuteNonQuery is not used, so the outcome rests
             // entirely on that code.
             int commandResult = Convert.ToInt32(dg.GetParameterValue(cmd, "@return_value"));
             if (commandResult == 0)
             {
                 return true;
             }
             else
             {
                 return false;
             }
         }
 
         /// <summary>
         /// Lists the deposit schemas with their default export XSL. Each stored schema name must
         /// be one of four known names; any other text throws a plain Exception, which discards the
         /// rows already read.
         /// </summary>
         public static List<DepositSchema> GetDepositSchemas()
         {
             DepositSchema depositSchema;
             List<DepositSchema> depositSchemas = new List<DepositSchema>();
             SqlDatabase dg = GetDatabase();
             DbCommand cmd = dg.GetStoredProcCommand("GetDepositSchemaList");
 
             using (IDataReader dataReader = dg.ExecuteReader(cmd))
             {
                 while (dataReader.Read())
                 {
                     depositSchema = new DepositSchema();
                     // A NULL DefaultExportXsl becomes an empty string through DBNull.ToString.
                     depositSchema.DefaultExportXsl = dataReader["DefaultExportXsl"].ToString();
 
                     // The switch compares strings exactly, so merchant in lower case would also
                     // throw. This list accepts None, which the deposit group readers further down
                     // do not.
                     switch ((string)dataReader["DepositSchemaName"])
                     {
                         case "Merchant":
                             depositSchema.SchemaName = DepositSchemaName.Merchant;
                             break;
                         case "Branch":
                             depositSchema.SchemaName = DepositSchemaName.Branch;
                             break;
                         case "ATM":
                             depositSchema.SchemaName = DepositSchemaName.ATM;
                             break;
                         case "None":
                             depositSchema.SchemaName = DepositSchemaName.None;
                             break;
 
                         default:
                             throw new Exception("Unknown deposit schema name");
                     }
 
                     depositSchemas.Add(depositSchema);
                 }
             }
             return depositSchemas;
         }
 
         /// <summary>
         /// Resolves the database through DatabaseFactory on every call, using the default entry
         /// when DatabaseSettingsName is null or empty and the named entry otherwise. The as-cast
         /// yields null when the configured database is not a SqlDatabase, and callers then fail
         /// with NullReferenceException on their first call, since the SqlDbType overloads of
         /// AddInParameter they rely on belong to SqlDatabase.
         /// </summary>
         private static SqlDatabase GetDatabase()
         {
             if (string.IsNullOrEmpty(DatabaseSettingsName))
             {
                 return DatabaseFactory.CreateDatabase() as SqlDatabase;
             }
             else
             {
                 return DatabaseFactory.CreateDatabase(DatabaseSettingsName) as SqlDatabase;
             }
         }
 
         /// <summary>
         /// Loads a deposit group with its work types, static ones included; same as the
         /// two-argument overload with true.
         /// </summary>
         public static DepositGroup GetDepositGroup(Guid depositGroupId)
         {
             return GetDepositGroup(depositGroupId, true);
         }
 
         /// <summary>
         /// Returns null when the GetDepositGroup procedure yields no row; otherwise only the first
         /// row is mapped and any further rows are ignored. Work types come from a second query
         /// afterwards, with includeStaticWorkTypes passed through to that procedure.
         /// </summary>
         public static DepositGroup GetDepositGroup(Guid depositGroupId, bool includeStaticWorkTypes)
         {
             DepositGroup depositGroup = null;
 
             SqlDatabase dg = GetDatabase();
             DbCommand cmd = dg.GetStoredProcCommand("GetDepositGroup");
             dg.AddInParameter(cmd, "@DepositGroupId", System.Data.SqlDbType.UniqueIdentifier, depositGroupId);
 
             using (IDataReader dataReader = dg.ExecuteReader(cmd))
             {
                 if (dataReader.Read())
                 {
                     depositGroup = new DepositGroup();
 
                     depositGroup.DepositGroupId = (Guid)dataReader["DepositGroupId"];
                     depositGroup.Name = (string)dataReader["Name"];
                     depositGroup.Description = (string)dataReader["Description"];
                     // ImportXsl is set only when present, so a NULL leaves the property's initial
                     // value instead of the empty string that GetDepositGroups assigns in the same
                     // case.
                     if (dataReader["ImportXsl"] != DBNull.Value)
                     {
                         depositGroup.ImportXsl = (string)dataReader["ImportXsl"];
                     }
 
                     depositGroup.ItemView = (string)dataReader["ItemView"];
 
                     // Only Merchant, Branch and ATM map to a schema here; any other stored name,
                     // None included, throws and the caller gets no group.
                     switch ((string)dataReader["DepositSchemaName"])
                     {
                         case "Merchant":
                             depositGroup.DepositSchema = DepositSchemaName.Merchant;
                             break;
                         case "Branch":
                             depositGroup.DepositSchema = DepositSchemaName.Branch;
                             break;
                         case "ATM":
                             depositGroup.DepositSchema = DepositSchemaName.ATM;
                             break;
                         default:
                             throw new Exception("Unknown deposit schema name");
                     }
 
                     // A NULL export configuration leaves ExportConfigId at its initial value;
                     // AddDepositGroup and UpdateDepositGroup treat Guid.Empty as no configuration
                     // and send NULL for it.
                     if (dataReader["ExportConfigId"] != DBNull.Value)
                     {
                         depositGroup.ExportConfigId = (Guid)dataReader["ExportConfigId"];
                     }
 
                     depositGroup.DepositDirectory = (string)dataReader["DepositDirectory"];
 
                     depositGroup.WorkTypesEnabled = (bool)dataReader["WorkTypesEnabled"];
 
                     depositGroup.BocEnabled = (bool)dataReader["BocEnabled"];
                     depositGroup.ACHDecisioningEnabled = (bool)dataReader["ACHDecisioningEnabled"];
 
                     // NotificationDeadline and LastModifiedDate are optional; a NULL leaves their
                     // initial values in place.
                     if (dataReader["NotificationDeadLine"] != DBNull.Value)
                     {
                         depositGroup.NotificationDeadline = (DateTime)dataReader["NotificationDeadLine"];
                     }
 
                     depositGroup.EnterpriseDuplicateDetection = (bool)dataReader["EnterpriseDuplicateDetection"];
 
                     if (dataReader["LastModifiedDate"] != DBNull.Value)
                     {
                         depositGroup.LastModifiedDate = (DateTime)dataReader["LastModifiedDate"];
                     }
                 }
             }
 
             // Work types are read after the reader's using block has ended, so the first reader
             // is disposed before the second query starts, and nothing extra is loaded for a group
             // that was not found.
             if (depositGroup != null)
             {
                 depositGroup.WorkTypes = DGSysAdminDataController.GetWorkTypeListByDepositGroup(depositGroupId, includeStaticWorkTypes);
             }
 
             return depositGroup;
         }
 
         /// <summary>
         /// Lists every deposit group with all its work types, static ones included.
         /// </summary>
         public static List<DepositGroup> GetDepositGroups()
         {
             return GetDepositGroups(true);
         }
 
         /// <summary>
         /// Maps every row of GetDepositGroupList, marking each group ObjectState.Unchanged, which
         /// GetDepositGroup does not do, then loads work types group by group. That costs one extra
         /// query per group: three groups mean four round trips to the database.
         /// </summary>
         public static List<DepositGroup> GetDepositGroups(bool includeStaticWorkTypes)
         {
             DepositGroup depositGroup;
             List<DepositGroup> depositGroups = new List<DepositGroup>();
             SqlDatabase dg = GetDatabase();
             DbCommand cmd = dg.GetStoredProcCommand("GetDepositGroupList");
 
             using (IDataReader dataReader = dg.ExecuteReader(cmd))
             {
                 while (dataReader.Read())
                 {
                     depositGroup = new DepositGroup();
 
                     depositGroup.ObjectState = ObjectState.Unchanged;
                     depositGroup.DepositGroupId = (Guid)dataReader["DepositGroupId"];
                     depositGroup.Name = (string)dataReader["Name"];
                     depositGroup.Description = (string)dataReader["Description"];
                     // Here a NULL ImportXsl becomes an empty string through DBNull.ToString,
                     // whereas GetDepositGroup leaves the property untouched.
                     depositGroup.ImportXsl = dataReader["ImportXsl"].ToString();
                     depositGroup.ItemView = (string)dataReader["ItemView"];
 
                     // As in GetDepositGroup, a schema name other than Merchant, Branch or ATM
                     // throws, and the whole list is lost.
                     switch ((string)dataReader["DepositSchemaName"])
                     {
                         case "Merchant":
                             depositGroup.DepositSchema = DepositSchemaName.Merchant;
                             break;
                         case "Branch":
                             depositGroup.DepositSchema = DepositSchemaName.Branch;
                             break;
                         case "ATM":
                             depositGroup.DepositSchema = DepositSchemaName.ATM;
                             break;
                         default:
                             throw new Exception("Unknown deposit schema name");
                     }
 
                     if (dataReader["ExportConfigId"] != DBNull.Value)
                     {
                         depositGroup.ExportConfigId = (Guid)dataReader["ExportConfigId"];
                     }
 
                     depositGroup.DepositDirectory = (string)dataReader["DepositDirectory"];
 
                     depositGroup.WorkTypesEnabled = (bool)dataReader["WorkTypesEnabled"];
 
                     depositGroup.BocEnabled = (bool)dataReader["BocEnabled"];
                     depositGroup.ACHDecisioningEnabled = (bool)dataReader["ACHDecisioningEnabled"];
 
                     if (dataReader["NotificationDeadLine"] != DBNull.Value)
                     {
                         depositGroup.NotificationDeadline = (DateTime)dataReader["NotificationDeadLine"];
                     }
 
                     depositGroup.EnterpriseDuplicateDetection = (bool)dataReader["EnterpriseDuplicateDetection"];
 
                     if (dataReader["LastModifiedDate"] != DBNull.Value)
                     {
                         depositGroup.LastModifiedDate = (DateTime)dataReader["LastModifiedDate"];
                     }
 
                     depositGroups.Add(depositGroup);
                 }
             }
 
             // Work types are loaded only after all rows are read and the reader disposed, one
             // GetWorkTypeListByDepositGroup call per group; an exception in this loop also leaves
             // the caller with no list, although the groups themselves were read.
             foreach (DepositGroup group in depositGroups)
             {
                 group.WorkTypes = DGSysAdminDataController.GetWorkTypeListByDepositGroup(group.DepositGroupId, includeStaticWorkTypes);
             }
 
             return depositGroups;
         }
 
         /// <summary>
         /// Inserts a deposit group and, in the same transaction, the fixed work types its schema
         /// needs: one for Branch, three for Merchant, none for ATM or None. Returns false with
         /// nothing written when the group insert does not report exactly one affected row; a
         /// failing work-type insert throws instead, and the catch rolls the group back before
         /// rethrowing.
         /// </summary>
         public static bool AddDepositGroup(DepositGroup depositGroup)
         {
             SqlDatabase dg = GetDatabase();
 
             string cmdText = "AddDepositGroup";
             DbCommand cmd = dg.GetStoredProcCommand(cmdText);
             dg.AddInParameter(cmd, "@DepositGroupId", System.Data.SqlDbType.UniqueIdentifier, depositGroup.DepositGroupId);
             dg.AddInParameter(cmd, "@Name", System.Data.SqlDbType.VarChar, depositGroup.Name);
             dg.AddInParameter(cmd, "@Description", System.Data.SqlDbType.VarChar, depositGroup.Description);
             // The schema enum is stored by name, so DepositSchemaName.Branch is sent as Branch,
             // the same text the readers switch on.
             dg.AddInParameter(cmd, "@DepositSchemaName", System.Data.SqlDbType.VarChar, depositGroup.DepositSchema.ToString());
 
             // Guid.Empty is the sentinel for a group with no export configuration, so that case
             // passes null for the parameter instead of the id.
             if (!depositGroup.ExportConfigId.Equals(Guid.Empty))
             {
                 dg.AddInParameter(cmd, "@ExportConfigId", System.Data.SqlDbType.UniqueIdentifier, depositGroup.ExportConfigId);
             }
             else
             {
                 dg.AddInParameter(cmd, "@ExportConfigId", System.Data.SqlDbType.UniqueIdentifier, null);
             }
 
             dg.AddInParameter(cmd, "@DepositDirectory", System.Data.SqlDbType.VarChar, depositGroup.DepositDirectory);
 
             dg.AddInParameter(cmd, "@WorkTypesEnabled", System.Data.SqlDbType.Bit, depositGroup.WorkTypesEnabled);
 
             dg.AddInParameter(cmd, "@BocEnabled", System.Data.SqlDbType.Bit, depositGroup.BocEnabled);
             dg.AddInParameter(cmd, "@ACHDecisioningEnabled", System.Data.SqlDbType.Bit, depositGroup.ACHDecisioningEnabled);
             dg.AddInParameter(cmd, "@EnterpriseDuplicateDetection", System.Data.SqlDbType.Bit, depositGroup.EnterpriseDuplicateDetection);
 
             // The connection is opened here and given to the command; ExecuteNonQuery with the
             // transaction then runs on that connection, and the helpers called below receive the
             // same transaction so every insert shares it.
             DbConnection connection = dg.CreateConnection();
             connection.Open();
             cmd.Connection = connection;
             DbTransaction transaction = connection.BeginTransaction();
 
             try
             {
                 // The procedure must report exactly one affected row. Any other count, including
                 // -1 when the procedure turns row counts off, rolls back and returns false; the
                 // finally block then finds the connection already closed.
                 if (dg.ExecuteNonQuery(cmd, transaction) != 1)
                 {
                     transaction.Rollback();
                     connection.Close();
                     return false;
                 }
 
                 // Branch groups get the single CaptureAPI work type; the name and description are
                 // fixed text, and the work type gets a new random id.
                 if (depositGroup.DepositSchema == DepositSchemaName.Branch)
                 {
                     WorkType workType = new WorkType();
                     workType.Id = Guid.NewGuid();
                     workType.DepositGroupId = depositGroup.DepositGroupId;
                     workType.Name = "CaptureAPI";
                     workType.Description = "Work captured with the Capture API";
                     workType.ExportConfigId = Guid.Empty;
                     // AddWorkType reports failure as false; this turns it into an exception so
                     // the catch block does the rollback, unlike the group insert above, which
                     // returns false.
                     if (!AddWorkType(workType, transaction))
                     {
                         throw new System.Exception("Unable to create static WorkTypes for the new Deposit Group");
                     }
                 }
 
                 // Merchant groups get three fixed work types, CheckOnly, Coupon_Check and
                 // CAD_CheckOnly, each without an export configuration. They are inserted one
                 // after another, and a failure on any of them undoes the group and the work types
                 // before it.
                 if (depositGroup.DepositSchema == DepositSchemaName.Merchant)
                 {
                     WorkType workType1 = new WorkType();
                     workType1.Id = Guid.NewGuid();
                     workType1.DepositGroupId = depositGroup.DepositGroupId;
                     workType1.Name = "CheckOnly";
                     workType1.Description = "USD Check Only";
                     workType1.ExportConfigId = Guid.Empty;
                     if (!AddWorkType(workType1, transaction))
                     {
                         throw new System.Exception("Unable to create static WorkTypes for the new Deposit Group");
                     }
 
                     WorkType workType2 = new WorkType();
                     workType2.Id = Guid.NewGuid();
                     workType2.DepositGroupId = depositGroup.DepositGroupId;
                     workType2.Name = "Coupon_Check";
                     workType2.Description = "Coupon & Check";
                     workType2.ExportConfigId = Guid.Empty;
                     if (!AddWorkType(workType2, transaction))
                     {
                         throw new System.Exception("Unable to create static WorkTypes for the new Deposit Group");
                     }
 
                     WorkType workType3 = new WorkType();
                     workType3.Id = Guid.NewGuid();
                     workType3.DepositGroupId = depositGroup.DepositGroupId;
                     workType3.Name = "CAD_CheckOnly";
                     workType3.Description = "CAD Check Only";
                     workType3.ExportConfigId = Guid.Empty;
                     if (!AddWorkType(workType3, transaction))
                     {
                         throw new System.Exception("Unable to create static WorkTypes for the new Deposit Group");
                     }
                 }
 
                 // Commit happens only after the group and all its static work types are in, so
                 // the group is never stored without them.
                 transaction.Commit();
             }
             catch
             {
                 transaction.Rollback();
                 throw;
             }
             finally
             {
                 if (connection != null)
                 {
                     // The connection is closed only if still open, because the early-return path
                     // closes it itself.
                     if (connection.State.Equals(System.Data.ConnectionState.Open))
                     {
                         connection.Close();
                     }
                 }
             }
             return true;
         }
 
         /// <summary>
         /// Updates a deposit group and, when WorkTypes is not null, replaces its whole set of work
         /// types in the same transaction by deleting them and inserting the supplied list. A null
         /// list leaves stored work types untouched, while an empty list removes them all. Returns
         /// false with everything rolled back if the update does not report one row or any
         /// work-type insert reports failure.
         /// </summary>
         public static bool UpdateDepositGroup(DepositGroup depositGroup)
         {
             SqlDatabase dg = GetDatabase();
 
             string cmdText = "UpdateDepositGroup";
             DbCommand cmd = dg.GetStoredProcCommand(cmdText);
             dg.AddInParameter(cmd, "@DepositGroupId", System.Data.SqlDbType.UniqueIdentifier, depositGroup.DepositGroupId);
             dg.AddInParameter(cmd, "@Name", System.Data.SqlDbType.VarChar, depositGroup.Name);
             dg.AddInParameter(cmd, "@Description", System.Data.SqlDbType.VarChar, depositGroup.Description);
             dg.AddInParameter(cmd, "@DepositSchemaName", System.Data.SqlDbType.VarChar, depositGroup.DepositSchema.ToString());
 
             // Same Guid.Empty rule as AddDepositGroup, but here DBNull.Value is sent explicitly
             // for the missing configuration.
             if (depositGroup.ExportConfigId.Equals(Guid.Empty))
             {
                 dg.AddInParameter(cmd, "@ExportConfigId", System.Data.SqlDbType.UniqueIdentifier, System.DBNull.Value);
             }
             else
             {
                 dg.AddInParameter(cmd, "@ExportConfigId", System.Data.SqlDbType.UniqueIdentifier, depositGroup.ExportConfigId);
             }
 
             dg.AddInParameter(cmd, "@DepositDirectory", System.Data.SqlDbType.VarChar, depositGroup.DepositDirectory);
 
             dg.AddInParameter(cmd, "@WorkTypesEnabled", System.Data.SqlDbType.Bit, depositGroup.WorkTypesEnabled);
 
             dg.AddInParameter(cmd, "@BocEnabled", System.Data.SqlDbType.Bit, depositGroup.BocEnabled);
             dg.AddInParameter(cmd, "@NotificationDeadline", System.Data.SqlDbType.DateTime, depositGroup.NotificationDeadline);
             dg.AddInParameter(cmd, "@ACHDecisioningEnabled", System.Data.SqlDbType.Bit, depositGroup.ACHDecisioningEnabled);
             dg.AddInParameter(cmd, "@EnterpriseDuplicateDetection", System.Data.SqlDbType.Bit, depositGroup.EnterpriseDuplicateDetection);
 
             DbConnection connection = dg.CreateConnection();
             connection.Open();
             cmd.Connection = connection;
             DbTransaction transaction = connection.BeginTransaction();
 
             try
             {
                 if (dg.ExecuteNonQuery(cmd, transaction) != 1)
                 {
                     transaction.Rollback();
                     connection.Close();
                     return false;
                 }
 
                 // Removal comes first and runs in the same transaction as the inserts that
                 // follow, so a failed insert rolls the removal back too and the old work types
                 // survive.
                 if (depositGroup.WorkTypes != null)
                 {
                     RemoveWorkTypes(depositGroup.DepositGroupId, transaction);
 
                     foreach (WorkType workType in depositGroup.WorkTypes)
                     {
                         // Each work type is inserted as given; it must carry this group's id in
                         // DepositGroupId, because AddWorkType takes the group id from the work
                         // type, not from depositGroup.
                         if (!AddWorkType(workType, transaction))
                         {
                             transaction.Rollback();
                             connection.Close();
                             return false;
                         }
                     }
                 }
 
                 transaction.Commit();
             }
             catch
             {
                 transaction.Rollback();
                 throw;
             }
             finally
             {
                 if (connection != null)
                 {
                     if (connection.State.Equals(System.Data.ConnectionState.Open))
                     {
                         connection.Close();
                     }
                 }
             }
 
             return true;
         }
 
         /// <summary>
         /// Deletes a group's work types and then the group in one transaction; a failure in either
         /// rolls both back and rethrows. Unlike the add and update methods, no affected-row count
         /// is checked, so removing an unknown id completes without error.
         /// </summary>
         public static void RemoveDepositGroup(Guid depositGroupId)
         {
             SqlDatabase dg = GetDatabase();
             DbCommand cmd = dg.GetStoredProcCommand("RemoveDepositGroup");
             dg.AddInParameter(cmd, "@DepositGroupId", System.Data.SqlDbType.UniqueIdentifier, depositGroupId);
 
             DbConnection connection = dg.CreateConnection();
             connection.Open();
             cmd.Connection = connection;
             DbTransaction transaction = connection.BeginTransaction();
 
             try
             {
                 // Work types go first, before the group row they carry the id of.
                 RemoveWorkTypes(depositGroupId, transaction);
 
                 dg.ExecuteNonQuery(cmd, transaction);
 
                 transaction.Commit();
             }
             catch
             {
                 transaction.Rollback();
                 throw;
             }
             finally
             {
                 // The connection is closed here in every case, whether the transaction committed
                 // or rolled back.
                 connection.Close();
             }
         }
 
         
         /// <summary>
         /// Runs the EnableDisableEDD procedure with one flag inside its own transaction; what the
         /// flag changes is decided by the procedure. Errors roll back and are rethrown, and the
         /// row count is ignored.
         /// </summary>
         public static void EnableDisableEDD(bool enableDisableEDD)
         {
             SqlDatabase dg = GetDatabase();
             DbCommand cmd = dg.GetStoredProcCommand("EnableDisableEDD");
             dg.AddInParameter(cmd, "@EnableDisableEDD", System.Data.SqlDbType.Bit, enableDisableEDD);
 
             DbConnection connection = dg.CreateConnection();
             connection.Open();
             cmd.Connection = connection;
             DbTransaction transaction = connection.BeginTransaction();
 
             try
             {
                 dg.ExecuteNonQuery(cmd, transaction);
                 transaction.Commit();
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
 
         /// <summary>
         /// Builds the full list of export configurations; each row goes through LoadExportConfig,
         /// which runs one more query for the provider detail and two more for Merchant
         /// configurations, so a list of five Merchant configurations costs sixteen queries.
         /// </summary>
         public static List<ExportConfiguration> GetExportConfigurations()
         {
             ExportConfiguration exportConfiguration;
             List<ExportConfiguration> exportConfigurations = new List<ExportConfiguration>();
             SqlDatabase dg = GetDatabase();
             string cmdText = "GetExportConfigurationList";
             DbCommand cmd = dg.GetStoredProcCommand(cmdText);
 
             using (IDataReader dataReader = dg.ExecuteReader(cmd))
             {
                 while (dataReader.Read())
                 {
                     exportConfiguration = new ExportConfiguration();
                     LoadExportConfig(exportConfiguration, dataReader);
                     exportConfigurations.Add(exportConfiguration);
                 }
             }
 
             return exportConfigurations;
         }
 
         /// <summary>
         /// Returns a new ExportConfiguration filled from the first row, or one holding only
         /// constructor defaults when the id is not found; a null result never signals a missing
         /// configuration.
         /// </summary>
         public static ExportConfiguration GetExportConfigById(Guid exportConfigId)
         {
             ExportConfiguration exportConfiguration = new ExportConfiguration();
 
             SqlDatabase dg = GetDatabase();
             string cmdText = "GetExportConfiguration";
             DbCommand cmd = dg.GetStoredProcCommand(cmdText);
 
             dg.AddInParameter(cmd, "@ExportConfigId", System.Data.SqlDbType.UniqueIdentifier, exportConfigId);
 
             // The reader is positioned on the first row before it is handed to LoadExportConfig.
             using (IDataReader dataReader = dg.ExecuteReader(cmd))
             {
                 if (dataReader.Read())
                 {
                     LoadExportConfig(exportConfiguration, dataReader);
                 }
             }
 
             return exportConfiguration;
         }
         /// <summary>
         /// Maps the current reader row onto an existing ExportConfiguration; the caller must
         /// already have called Read. Provider detail, ACH details and the memo-post schedule come
         /// from separate queries issued while this reader is still open, each on a command of its
         /// own.
         /// </summary>
         private static void LoadExportConfig(ExportConfiguration exportConfiguration, IDataReader dataReader)
         {
             exportConfiguration.ExportConfigId = (Guid)dataReader["ExportConfigId"];
             exportConfiguration.Name = (string)dataReader["Name"];
             exportConfiguration.Description = (string)dataReader["Description"];
             // Enum.Parse is case-sensitive here, so the stored name must match a
             // DepositSchemaName member exactly, for example Merchant; any other text throws
             // ArgumentException. Unlike the deposit group readers, None is accepted.
             exportConfiguration.DepositSchema = (DepositSchemaName)Enum.Parse(typeof(DepositSchemaName),
                 (string)dataReader["DepositSchemaName"]);
             exportConfiguration.ObjectState = ObjectState.Unchanged;
 
             // Two provider names are known; each loads its own detail type into
             // ExportConfigurationDetail, and the add and update paths later cast that property
             // back to the same type. Any other name throws.
             switch ((string)dataReader["ExportProviderName"])
             {
                 case "ImageVision":
                     exportConfiguration.ExportProviderName = ExportProviderName.ImageVision;
                     exportConfiguration.ExportConfigurationDetail = GetExportDetailImageVision(exportConfiguration.ExportConfigId);
                     break;
                 case "X937":
                     exportConfiguration.ExportProviderName = ExportProviderName.X937;
                     exportConfiguration.ExportConfigurationDetail = GetExportDetailX937(exportConfiguration.ExportConfigId);
                     break;
                 default:
                     throw new Exception("Unknown export provider name");
             }
 
             // ACH details and the memo-post schedule are loaded only for Merchant configurations;
             // for other schemas those properties keep their initial values.
             if (exportConfiguration.DepositSchema == DepositSchemaName.Merchant)
             {
                 exportConfiguration.ExportACHDetails = GetExportACHDetails(exportConfiguration.ExportConfigId);
                 exportConfiguration.MemoPostScheduleInfo = GetMemoPostSchedule(exportConfiguration.ExportConfigId);
             }
 
             exportConfiguration.IsFirstUpdate = (bool)dataReader["IsFirstUpdate"];
             exportConfiguration.SequencePrefix = (int)dataReader["SequencePrefix"];
             // Sequence values are carried as strings; a NULL becomes an empty string through
             // DBNull.ToString.
             exportConfiguration.SequenceStart = dataReader["SequenceStart"].ToString();
             exportConfiguration.SequenceMax = dataReader["SequenceMax"].ToString();
             exportConfiguration.SequenceNext = dataReader["SequenceNext"].ToString();
             exportConfiguration.SequenceIncrement = (int)dataReader["SequenceIncrement"];
             exportConfiguration.SortPatternId = (int)dataReader["SortPatternId"];
             exportConfiguration.SortPatternInstitution = dataReader["SortPatternInstitution"].ToString();
             exportConfiguration.ExportXsl = dataReader["ExportXsl"].ToString();
 
             exportConfiguration.Interval = (int)dataReader["Interval"];
             // Deadlines are stored as an XML fragment without a root element; LoadDeadlines wraps
             // it before deserializing, and a NULL column arrives as an empty string.
             exportConfiguration.DeadlinesList = LoadDeadlines(dataReader["Deadlines"].ToString());
             exportConfiguration.UseInterval = (bool)dataReader["UseInterval"];
             // Interval start and stop are optional; a NULL leaves their initial values.
             if (dataReader["IntervalStart"] != DBNull.Value)
             {
                 exportConfiguration.IntervalStart = (DateTime)dataReader["IntervalStart"];
             }
             if (dataReader["IntervalStop"] != DBNull.Value)
             {
                 exportConfiguration.IntervalStop = (DateTime)dataReader["IntervalStop"];
             }
 
             // ItemOrdering accepts only the exact texts Credit, Debit and None; any other text,
             // like NULL, leaves the property at its initial value rather than throwing.
             if (dataReader["ItemOrdering"] != DBNull.Value)
             {
                 if (((string)dataReader["ItemOrdering"]).Equals("Credit"))
                 {
                     exportConfiguration.ItemOrdering = ExportItemOrdering.Credit;
                 }
                 else if (((string)dataReader["ItemOrdering"]).Equals("Debit"))
                 {
                     exportConfiguration.ItemOrdering = ExportItemOrdering.Debit;
                 }
                 else if (((string)dataReader["ItemOrdering"]).Equals("None"))
                 {
                     exportConfiguration.ItemOrdering = ExportItemOrdering.None;
                 }
             }
 
             // ItemGrouping likewise accepts only Deposit or Transaction and leaves any other
             // value unmapped.
             if (dataReader["ItemGrouping"] != DBNull.Value)
             {
                 if (((string)dataReader["ItemGrouping"]).Equals("Deposit"))
                 {
                     exportConfiguration.ItemGrouping = ExportItemGrouping.Deposit;
                 }
                 else if (((string)dataReader["ItemGrouping"]).Equals("Transaction"))
                 {
                     exportConfiguration.ItemGrouping = ExportItemGrouping.Transaction;
                 }
             }
 
             exportConfiguration.MaxItemCount = (int)dataReader["MaxItemCount"];
             exportConfiguration.EnableResequencing = (bool)dataReader["EnableResequencing"];
             exportConfiguration.ACHEnabled = (bool)dataReader["ACHEnabled"];
             if (dataReader["LastExportDate"] != DBNull.Value)
             {
                 exportConfiguration.LastExportDate = (DateTime)dataReader["LastExportDate"];
             }
 
             // ExportDateProfileId is cast directly, so a NULL throws InvalidCastException; every
             // configuration read here must reference a date profile.
             exportConfiguration.ExportDateProfileId = (Guid)dataReader["ExportDateProfileId"];
 
             // ExportFutureDatedWork may be NULL, which leaves its initial value.
             if (dataReader["ExportFutureDatedWork"] != DBNull.Value)
             {
                 exportConfiguration.ExportFutureDatedWork = (bool)dataReader["ExportFutureDatedWork"];
             }
         }
 
         /// <summary>
         /// Inserts an export configuration plus its provider detail and, for Merchant schemas, ACH
         /// details and memo-post schedule, all in one transaction. Returns false with everything
         /// rolled back when the configuration insert or the provider detail insert does not report
         /// exactly one row; ACH and memo-post row counts are not checked, so only an exception
         /// from them aborts the save.
         /// </summary>
         public static bool AddExportConfiguration(ExportConfiguration exportConfiguration)
         {
             SqlDatabase dg = GetDatabase();
             DbCommand cmd = dg.GetStoredProcCommand("AddExportConfiguration");
             dg.AddInParameter(cmd, "@ExportConfigId", System.Data.SqlDbType.UniqueIdentifier, exportConfiguration.ExportConfigId);
             dg.AddInParameter(cmd, "@Name", System.Data.SqlDbType.VarChar, exportConfiguration.Name);
             dg.AddInParameter(cmd, "@Description", System.Data.SqlDbType.VarChar, exportConfiguration.Description);
             dg.AddInParameter(cmd, "@DepositSchemaName", System.Data.SqlDbType.VarChar, exportConfiguration.DepositSchema.ToString());
             dg.AddInParameter(cmd, "@ExportProviderName", System.Data.SqlDbType.VarChar, exportConfiguration.ExportProviderName);
             dg.AddInParameter(cmd, "@SequencePrefix", System.Data.SqlDbType.Int, exportConfiguration.SequencePrefix);
 
             dg.AddInParameter(cmd, "@SequenceStart", System.Data.SqlDbType.Decimal, exportConfiguration.SequenceStart);
             dg.AddInParameter(cmd, "@SequenceMax", System.Data.DbType.Decimal, exportConfiguration.SequenceMax);
             dg.AddInParameter(cmd, "@SequenceNext", System.Data.SqlDbType.Decimal, exportConfiguration.SequenceNext);
             dg.AddInParameter(cmd, "@SequenceIncrement", System.Data.SqlDbType.Int, exportConfiguration.SequenceIncrement);
             dg.AddInParameter(cmd, "@SortPatternId", System.Data.SqlDbType.Int, exportConfiguration.SortPatternId);
 
             dg.AddInParameter(cmd, "@SortPatternInstitution", System.Data.SqlDbType.VarChar, exportConfiguration.SortPatternInstitution);
 
             dg.AddInParameter(cmd, "@ExportXsl", System.Data.SqlDbType.Xml, exportConfiguration.ExportXsl);
 
             dg.AddInParameter(cmd, "@Interval", System.Data.SqlDbType.Int, exportConfiguration.Interval);
             dg.AddInParameter(cmd, "@ItemOrdering", System.Data.SqlDbType.VarChar, exportConfiguration.ItemOrdering.ToString());
             dg.AddInParameter(cmd, "@ItemGrouping", System.Data.SqlDbType.VarChar, exportConfiguration.ItemGrouping.ToString());
 
             // Deadlines are serialized through XmlFactory.ToXmlDoc and sent as the document's
             // OuterXml in an Xml parameter; LoadDeadlines reads them back when the configuration
             // is loaded.
             dg.AddInParameter(cmd, "@DeadlinesList", System.Data.SqlDbType.Xml, XmlFactory.ToXmlDoc(exportConfiguration.DeadlinesList).OuterXml);
             dg.AddInParameter(cmd, "@UseInterval", System.Data.SqlDbType.Bit, exportConfiguration.UseInterval);
             // When IntervalStart or IntervalStop is null, DBNull.Value is sent so the column is
             // stored as NULL.
             if (exportConfiguration.IntervalStart != null)
             {
                 dg.AddInParameter(cmd, "@IntervalStart", System.Data.SqlDbType.DateTime, exportConfiguration.IntervalStart);
             }
             else
             {
                 dg.AddInParameter(cmd, "@IntervalStart", System.Data.SqlDbType.DateTime, System.DBNull.Value);
             }
             if (exportConfiguration.IntervalStop != null)
             {
                 dg.AddInParameter(cmd, "@IntervalStop", System.Data.SqlDbType.DateTime, exportConfiguration.IntervalStop);
             }
             else
             {
                 dg.AddInParameter(cmd, "@IntervalStop", System.Data.SqlDbType.DateTime, System.DBNull.Value);
             }
 
             dg.AddInParameter(cmd, "@MaxItemCount", System.Data.SqlDbType.Int, exportConfiguration.MaxItemCount);
             dg.AddInParameter(cmd, "@EnableResequencing", System.Data.SqlDbType.Bit, exportConfiguration.EnableResequencing);
             dg.AddInParameter(cmd, "@ACHEnabled", System.Data.SqlDbType.Bit, exportConfiguration.ACHEnabled);
 
             dg.AddInParameter(cmd, "@ExportDateProfileId", System.Data.SqlDbType.UniqueIdentifier, exportConfiguration.ExportDateProfileId);
 
             DbConnection connection = dg.CreateConnection();
             connection.Open();
             cmd.Connection = connection;
             DbTransaction transaction = connection.BeginTransaction();
 
             try
             {
                 if (dg.ExecuteNonQuery(cmd, transaction) != 1)
                 {
                     transaction.Rollback();
                     connection.Close();
                     return false;
                 }
 
                 // The provider detail is inserted on the same transaction;
                 // ExportConfigurationDetail must hold the detail type matching
                 // ExportProviderName, otherwise the cast inside the helper throws
                 // InvalidCastException and the catch rolls everything back.
                 switch (exportConfiguration.ExportProviderName)
                 {
                     case ExportProviderName.ImageVision:
                         if (AddExportDetailImageVision(exportConfiguration, transaction) != 1)
                         {
                             transaction.Rollback();
                             connection.Close();
                             return false;
                         }
                         break;
                     case ExportProviderName.X937:
                         if (AddExportDetailX937(exportConfiguration, transaction) != 1)
                         {
                             transaction.Rollback();
                             connection.Close();
                             return false;
                         }
                         break;
                     default:
                         // An unknown provider throws inside the try, so the configuration row
                         // already inserted is rolled back by the catch.
                         throw new Exception("Unknown export provider name");
                 }
 
                 if (exportConfiguration.DepositSchema == DepositSchemaName.Merchant)
                 {
                     AddExportACHDetails(exportConfiguration, transaction);
                     AddMemoPostSchedule(exportConfiguration, transaction);
                 }
 
                 transaction.Commit();
                 // Closing right after Commit means the finally block finds the connection closed
                 // and skips its own Close.
                 connection.Close();
             }
             catch
             {
                 transaction.Rollback();
                 throw;
             }
             finally
             {
                 if (connection != null)
                 {
                     if (connection.State.Equals(System.Data.ConnectionState.Open))
                     {
                         connection.Close();
                     }
                 }
             }
 
             return true;
         }
 
         /// <summary>
         /// Updates an export configuration and its dependent rows in one transaction. The order
         /// differs from AddExportConfiguration: for Merchant schemas ACH details and memo-post
         /// schedule are written before the provider detail. Returns false, rolled back, when the
         /// main update or the provider detail update does not report exactly one row.
         /// </summary>
         public static bool UpdateExportConfiguration(ExportConfiguration exportConfiguration)
         {
             SqlDatabase dg = GetDatabase();
             DbCommand cmd = dg.GetStoredProcCommand("UpdateExportConfiguration");
             dg.AddInParameter(cmd, "@ExportConfigId", System.Data.SqlDbType.UniqueIdentifier, exportConfiguration.ExportConfigId);
             dg.AddInParameter(cmd, "@Name", System.Data.SqlDbType.VarChar, exportConfiguration.Name);
             dg.AddInParameter(cmd, "@Description", System.Data.SqlDbType.VarChar, exportConfiguration.Description);
             dg.AddInParameter(cmd, "@DepositSchemaName", System.Data.SqlDbType.VarChar, exportConfiguration.DepositSchema.ToString());
             dg.AddInParameter(cmd, "@ExportProviderName", System.Data.SqlDbType.VarChar, exportConfiguration.ExportProviderName);
             dg.AddInParameter(cmd, "@SequencePrefix", System.Data.SqlDbType.Int, exportConfiguration.SequencePrefix);
             dg.AddInParameter(cmd, "@SequenceStart", System.Data.SqlDbType.Decimal, exportConfiguration.SequenceStart);
             dg.AddInParameter(cmd, "@SequenceMax", System.Data.DbType.Decimal, exportConfiguration.SequenceMax);
             dg.AddInParameter(cmd, "@SequenceNext", System.Data.SqlDbType.Decimal, exportConfiguration.SequenceNext);
             dg.AddInParameter(cmd, "@SequenceIncrement", System.Data.SqlDbType.Int, exportConfiguration.SequenceIncrement);
             dg.AddInParameter(cmd, "@SortPatternId", System.Data.SqlDbType.Int, exportConfiguration.SortPatternId);
 
             dg.AddInParameter(cmd, "@SortPatternInstitution", System.Data.SqlDbType.VarChar, exportConfiguration.SortPatternInstitution);
 
             dg.AddInParameter(cmd, "@ExportXsl", System.Data.SqlDbType.Xml, exportConfiguration.ExportXsl);
 
             dg.AddInParameter(cmd, "@Interval", System.Data.SqlDbType.Int, exportConfiguration.Interval);
             dg.AddInParameter(cmd, "@UseInterval", System.Data.SqlDbType.Bit, exportConfiguration.UseInterval);
             // Unlike the add path, IntervalStart and IntervalStop are passed as they stand, with
             // no DBNull substitution.
             dg.AddInParameter(cmd, "@IntervalStart", System.Data.SqlDbType.DateTime, exportConfiguration.IntervalStart);
             dg.AddInParameter(cmd, "@IntervalStop", System.Data.SqlDbType.DateTime, exportConfiguration.IntervalStop);
 
             dg.AddInParameter(cmd, "@ItemOrdering", System.Data.SqlDbType.VarChar, exportConfiguration.ItemOrdering.ToString());
 
             dg.AddInParameter(cmd, "@ItemGrouping", System.Data.SqlDbType.VarChar, exportConfiguration.ItemGrouping.ToString());
 
             dg.AddInParameter(cmd, "@MaxItemCount", System.Data.SqlDbType.Int, exportConfiguration.MaxItemCount);
             dg.AddInParameter(cmd, "@EnableResequencing", System.Data.SqlDbType.Bit, exportConfiguration.EnableResequencing);
 
             dg.AddInParameter(cmd, "@DeadlinesList", System.Data.SqlDbType.Xml, XmlFactory.ToXmlDoc(exportConfiguration.DeadlinesList).OuterXml);
             dg.AddInParameter(cmd, "@ACHEnabled", System.Data.SqlDbType.Bit, exportConfiguration.ACHEnabled);
 
             dg.AddInParameter(cmd, "@ExportDateProfileId", System.Data.SqlDbType.UniqueIdentifier, exportConfiguration.ExportDateProfileId);
 
             dg.AddInParameter(cmd, "@ExportFutureDatedWork", System.Data.SqlDbType.Bit, exportConfiguration.ExportFutureDatedWork);
 
             DbConnection connection = dg.CreateConnection();
             connection.Open();
             cmd.Connection = connection;
             DbTransaction transaction = connection.BeginTransaction();
 
             try
             {
                 int returnValue = 0;
                 // returnValue holds the affected-row count only for this comparison; anything but
                 // 1 aborts the update.
                 if ((returnValue = dg.ExecuteNonQuery(cmd, transaction)) != 1)
                 {
                     transaction.Rollback();
                     connection.Close();
                     return false;
                 }
 
                 // For Merchant schemas ExportACHDetails and MemoPostScheduleInfo must not be
                 // null, because the helpers read their properties directly; their row counts are
                 // ignored.
                 if (exportConfiguration.DepositSchema == DepositSchemaName.Merchant)
                 {
                     UpdateExportACHDetails(exportConfiguration, transaction);
                     UpdateMemoPostSchedule(exportConfiguration, transaction);
                 }
 
                 // The provider detail update must touch exactly one row, so a configuration
                 // without a stored detail row fails the whole update and nothing is saved.
                 switch (exportConfiguration.ExportProviderName)
                 {
                     case ExportProviderName.ImageVision:
                         if (UpdateExportDetailImageVision(exportConfiguration, transaction) != 1)
                         {
                             transaction.Rollback();
                             connection.Close();
                             return false;
                         }
                         break;
                     case ExportProviderName.X937:
                         if (UpdateExportDetailX937(exportConfiguration, transaction) != 1)
                         {
                             transaction.Rollback();
                             connection.Close();
                             return false;
                         }
                         break;
                     default:
                         throw new Exception("Unknown export provider name");
                 }
 
                 transaction.Commit();
                 connection.Close();
             }
             catch
             {
                 transaction.Rollback();
                 throw;
             }
             finally
             {
                 if (connection != null)
                 {
                     if (connection.State.Equals(System.Data.ConnectionState.Open))
                     {
                         connection.Close();
                     }
                 }
             }
 
             return true;
         }
 
         /// <summary>
         /// Calls RemoveExportConfiguration with no transaction and no row-count check; which
         /// dependent rows go with it is up to that procedure.
         /// </summary>
         public static void RemoveExportConfiguration(Guid exportConfigId)
         {
             SqlDatabase dg = GetDatabase();
             DbCommand cmd = dg.GetStoredProcCommand("RemoveExportConfiguration");
             dg.AddInParameter(cmd, "@ExportConfigId", System.Data.SqlDbType.UniqueIdentifier, exportConfigId);
             dg.ExecuteNonQuery(cmd);
         }
 
         /// <summary>
         /// Reads every X937 field definition: record, name, length, description and numeric flag.
         /// All columns are cast directly, so a NULL in any of them throws.
         /// </summary>
         public static List<X937Field> GetX937FieldList()
         {
             X937Field x937Field;
             List<X937Field> x937Fields = new List<X937Field>();
             SqlDatabase dg = GetDatabase();
             DbCommand cmd = dg.GetStoredProcCommand("GetX937FieldsList");
 
             using (IDataReader dataReader = dg.ExecuteReader(cmd))
             {
                 while (dataReader.Read())
                 {
                     x937Field = new X937Field();
                     x937Field.Record = (string)dataReader["Record"];
                     x937Field.FieldName = (string)dataReader["FieldName"];
                     x937Field.Length = (int)dataReader["Length"];
                     x937Field.Description = (string)dataReader["Description"];
                     x937Field.IsNumeric = (bool)dataReader["IsNumeric"];
                     x937Fields.Add(x937Field);
                 }
             }
             return x937Fields;
         }
 
         /// <summary>
         /// Lists export jobs for a time window with an optional status filter. status must not be
         /// null, since Equals is called on it; an empty string is sent as NULL and any other text
         /// as given.
         /// </summary>
         public static List<ExportJob> GetExportJobs(DateTime begin, DateTime? end, string status)
         {
             ExportJob exportJob;
             List<ExportJob> exportJobs = new List<ExportJob>();
             SqlDatabase dg = GetDatabase();
             DbCommand cmd = dg.GetStoredProcCommand("GetExportJobList");
             dg.AddInParameter(cmd, "@Begin", System.Data.SqlDbType.DateTime, begin);
             // end is a nullable DateTime passed straight through; how a missing end limits the
             // search is decided by the procedure.
             dg.AddInParameter(cmd, "@End", System.Data.SqlDbType.DateTime, end);
 
             if (status.Equals(String.Empty))
             {
                 dg.AddInParameter(cmd, "@Status", System.Data.SqlDbType.VarChar, System.DBNull.Value);
             }
             else
             {
                 dg.AddInParameter(cmd, "@Status", System.Data.SqlDbType.VarChar, status);
             }
 
             using (IDataReader dataReader = dg.ExecuteReader(cmd))
             {
                 while (dataReader.Read())
                 {
                     exportJob = new ExportJob();
                     exportJob.ExportId = (Guid)dataReader["ExportId"];
                     exportJob.Start = (DateTime)dataReader["JobStart"];
                     // JobStop and ExportConfigId are optional and keep their initial values when
                     // NULL; a NULL ExitStatus becomes an empty string, so callers always get a
                     // non-null ExitStatus from this method.
                     if (dataReader["JobStop"] != DBNull.Value)
                     {
                         exportJob.Stop = (DateTime)dataReader["JobStop"];
                     }
                     exportJob.Status = (string)dataReader["JobStatus"];
                     if (dataReader["ExportConfigId"] != DBNull.Value)
                     {
                         exportJob.ExportConfigId = (Guid)dataReader["ExportConfigId"];
                     }
                     // The configuration name comes from the Name column of the result and is cast
                     // directly, so it must be present on every row.
                     exportJob.ExportConfigName = (string)dataReader["Name"];
                     if (dataReader["ExitStatus"] != DBNull.Value)
                     {
                         exportJob.ExitStatus = (string)dataReader["ExitStatus"];
                     }
                     else
                     {
                         exportJob.ExitStatus = String.Empty;
                     }
                     exportJob.ItemCount = (int)dataReader["ItemCount"];
                     exportJob.ProcessingDate = (DateTime)dataReader["ProcessingDate"];
                     exportJobs.Add(exportJob);
                 }
             }
             return exportJobs;
         }
 
         /// <summary>
         /// Lists the export jobs the GetExportJobListByStatus procedure returns for one status
         /// text, sent through a DbType.String parameter rather than the VarChar type GetExportJobs
         /// uses.
         /// </summary>
         public static List<ExportJob> GetExportJobsByStatus(string status)
         {
             ExportJob exportJob;
             List<ExportJob> queuedExportJobs = new List<ExportJob>();
             SqlDatabase dg = GetDatabase();
             DbCommand cmd = dg.GetStoredProcCommand("GetExportJobListByStatus");
             dg.AddInParameter(cmd, "@Status", System.Data.DbType.String, status);
 
             using (IDataReader dataReader = dg.ExecuteReader(cmd))
             {
                 while (dataReader.Read())
                 {
                     exportJob = new ExportJob();
                     exportJob.ExportId = (Guid)dataReader["ExportId"];
                     exportJob.Start = (DateTime)dataReader["JobStart"];
                     // This reader casts every column directly. JobStop, ExportConfigId or
                     // ExitStatus being NULL throws InvalidCastException, so the rows this
                     // procedure returns must have them set.
                     exportJob.Stop = (DateTime)dataReader["JobStop"];
                     exportJob.Status = (string)dataReader["JobStatus"];
                     exportJob.ExportConfigId = (Guid)dataReader["ExportConfigId"];
                     exportJob.ExportConfigName = (string)dataReader["Name"];
                     exportJob.ExitStatus = (string)dataReader["ExitStatus"];
                     exportJob.ItemCount = (int)dataReader["ItemCount"];
                     exportJob.ProcessingDate = (DateTime)dataReader["ProcessingDate"];
                     queuedExportJobs.Add(exportJob);
                 }
             }
             return queuedExportJobs;
         }
 
         /// <summary>
         /// Resubmits an export job; failedOnly is passed as FailedDepositsOnly, and which deposits
         /// are picked up again is decided by the procedure.
         /// </summary>
         public static void ResubmitExportJob(Guid exportId, bool failedOnly)
         {
             SqlDatabase dg = GetDatabase();
             DbCommand cmd = dg.GetStoredProcCommand("ReSubmitExportJob");
             dg.AddInParameter(cmd, "@ExportId", System.Data.SqlDbType.UniqueIdentifier, exportId);
             dg.AddInParameter(cmd, "@FailedDepositsOnly", System.Data.SqlDbType.Bit, failedOnly);
             dg.ExecuteNonQuery(cmd);
         }
 
         /// <summary>
         /// Lists the export providers with their sequence and prefix lengths. Only the two known
         /// provider names are accepted; any other throws and the list is lost.
         /// </summary>
         public static List<ExportProvider> GetExportProviderList()
         {
             ExportProvider exportProvider;
             List<ExportProvider> exportProviders = new List<ExportProvider>();
             SqlDatabase dg = GetDatabase();
             DbCommand cmd = dg.GetStoredProcCommand("GetExportProviderList");
 
             using (IDataReader dataReader = dg.ExecuteReader(cmd))
             {
                 while (dataReader.Read())
                 {
                     exportProvider = new ExportProvider();
                     switch ((string)dataReader["ExportProviderName"])
                     {
                         case "ImageVision":
                             exportProvider.ExportProviderName = ExportProviderName.ImageVision;
                             break;
                         case "X937":
                             exportProvider.ExportProviderName = ExportProviderName.X937;
                             break;
                         default:
                             throw new Exception("Unknown export provider name");
                     }
                     exportProvider.SequenceLength = (int)dataReader["SequenceLength"];
                     exportProvider.SequencePrefixLength = (int)dataReader["SequencePrefixLength"];
                     exportProviders.Add(exportProvider);
                 }
             }
             return exportProviders;
         }
 
         /// <summary>
         /// Updates one provider's sequence lengths and returns true only when exactly one row was
         /// affected, so a provider the procedure does not match gives false.
         /// </summary>
         public static bool UpdateExportProvider(ExportProvider exportProvider)
         {
             SqlDatabase dg = GetDatabase();
             DbCommand cmd = dg.GetStoredProcCommand("UpdateExportProvider");
             dg.AddInParameter(cmd, "@ExportProviderName", System.Data.SqlDbType.VarChar, exportProvider.ExportProviderName);
             dg.AddInParameter(cmd, "@SequenceLength", System.Data.SqlDbType.Int, exportProvider.SequenceLength);
             dg.AddInParameter(cmd, "@SequencePrefixLength", System.Data.SqlDbType.Int, exportProvider.SequencePrefixLength);
 
             if (dg.ExecuteNonQuery(cmd) != 1)
             {
                 return false;
             }
 
             return true;
         }
 
         /// <summary>
         /// Reads the work types of one group; the flag is passed to the procedure, which decides
         /// whether static work types are included. A NULL ExportConfigId becomes Guid.Empty, the
         /// same sentinel AddWorkType turns back into NULL, so the value survives a save and
         /// reload.
         /// </summary>
         private static List<WorkType> GetWorkTypeListByDepositGroup(Guid DepositGroupId, bool IncludeStaticWorkTypes)
         {
             WorkType workType;
             List<WorkType> workTypes = new List<WorkType>();
             SqlDatabase dg = GetDatabase();
             DbCommand cmd = dg.GetStoredProcCommand("GetWorkTypeListByDepositGroup");
             dg.AddInParameter(cmd, "@DepositGroupId", System.Data.SqlDbType.UniqueIdentifier, DepositGroupId);
             dg.AddInParameter(cmd, "@IncludeStaticWorkTypes", System.Data.SqlDbType.Bit, IncludeStaticWorkTypes);
 
             using (IDataReader dataReader = dg.ExecuteReader(cmd))
             {
                 while (dataReader.Read())
                 {
                     workType = new WorkType();
                     workType.Id = (Guid)dataReader["WorkTypeId"];
                     workType.DepositGroupId = (Guid)dataReader["DepositGroupId"];
                     workType.Name = (string)dataReader["Name"];
                     workType.Description = (string)dataReader["Description"];
                     workType.ExportConfigId = dataReader["ExportConfigId"] is System.DBNull ? Guid.Empty : (Guid)dataReader["ExportConfigId"];
                     workTypes.Add(workType);
                 }
             }
             return workTypes;
         }
 
         /// <summary>
         /// Inserts one work type within the caller's transaction and reports success only when
         /// exactly one row was affected. It never commits or rolls back itself; the caller owns
         /// the transaction and decides what a false result means.
         /// </summary>
         private static bool AddWorkType(WorkType workType, DbTransaction transaction)
         {
             SqlDatabase dg = GetDatabase();
 
             string cmdText = "AddWorkType";
             DbCommand cmd = dg.GetStoredProcCommand(cmdText);
             dg.AddInParameter(cmd, "@WorkTypeId", System.Data.SqlDbType.UniqueIdentifier, workType.Id);
             dg.AddInParameter(cmd, "@DepositGroupId", System.Data.SqlDbType.UniqueIdentifier, workType.DepositGroupId);
             dg.AddInParameter(cmd, "@Name", System.Data.SqlDbType.VarChar, workType.Name);
             dg.AddInParameter(cmd, "@Description", System.Data.SqlDbType.VarChar, workType.Description);
 
             if (!workType.ExportConfigId.Equals(Guid.Empty))
             {
                 dg.AddInParameter(cmd, "@ExportConfigId", System.Data.SqlDbType.UniqueIdentifier, workType.ExportConfigId);
             }
             else
             {
                 dg.AddInParameter(cmd, "@ExportConfigId", System.Data.SqlDbType.UniqueIdentifier, null);
             }
 
             // Passing the transaction runs the insert on the caller's connection and inside its
             // transaction, even though dg here is a separate database object from GetDatabase.
             if (dg.ExecuteNonQuery(cmd, transaction) != 1)
             {
                 return false;
             }
 
             return true;
         }
 
         /// <summary>
         /// Deletes the group's work types inside the caller's transaction; the row count is
         /// ignored, so a group without work types is no error.
         /// </summary>
         private static void RemoveWorkTypes(Guid depositGroupId, DbTransaction transaction)
         {
             SqlDatabase dg = GetDatabase();
             DbCommand cmd = dg.GetStoredProcCommand("RemoveWorkTypes");
             dg.AddInParameter(cmd, "@DepositGroupId", System.Data.SqlDbType.UniqueIdentifier, depositGroupId);
             dg.ExecuteNonQuery(cmd, transaction);
         }
 
         /// <summary>
         /// Loads one export date profile. Every returned row is mapped onto the same object, so
         /// the last row wins; with no rows the caller gets a profile holding only constructor
         /// defaults, not null.
         /// </summary>
         public static ExportDateProfile GetExportDateProfile(Guid profileId)
         {
             ExportDateProfile exportDateProfile = new ExportDateProfile();
 
             SqlDatabase dg = GetDatabase();
             DbCommand cmd = dg.GetStoredProcCommand("GetExportDateProfile");
             dg.AddInParameter(cmd, "@ProfileId", System.Data.SqlDbType.UniqueIdentifier, profileId);
 
             using (IDataReader dataReader = dg.ExecuteReader(cmd))
             {
                 while (dataReader.Read())
                 {
                     LoadExportDateProfile(exportDateProfile, dataReader);
                 }
             }
 
             return exportDateProfile;
         }
 
         /// <summary>
         /// Lists every export date profile, one new object per row.
         /// </summary>
         public static List<ExportDateProfile> GetExportDateProfiles()
         {
             ExportDateProfile exportDateProfile;
             List<ExportDateProfile> exportDateProfiles = new List<ExportDateProfile>();
             SqlDatabase dg = GetDatabase();
             string cmdText = "GetExportDateProfileList";
             DbCommand cmd = dg.GetStoredProcCommand(cmdText);
 
             using (IDataReader dataReader = dg.ExecuteReader(cmd))
             {
                 while (dataReader.Read())
                 {
                     exportDateProfile = new ExportDateProfile();
                     LoadExportDateProfile(exportDateProfile, dataReader);
                     exportDateProfiles.Add(exportDateProfile);
                 }
             }
 
             return exportDateProfiles;
         }
 
         /// <summary>
         /// Maps the current row, which the caller has already positioned with Read. ProcessDays is
         /// reset to None first, so the day flags reflect this row only and nothing carries over
         /// from an earlier row.
         /// </summary>
         private static void LoadExportDateProfile(ExportDateProfile exportDateProfile, IDataReader dataReader)
         {
             exportDateProfile.ProfileId = (Guid)dataReader["ProfileId"];
             exportDateProfile.Name = (string)dataReader["Name"];
             exportDateProfile.Description = (string)dataReader["Description"];
             exportDateProfile.ProcessingDate = (DateTime)dataReader["ProcessingDate"];
 
             exportDateProfile.ProcessDays = DaysOfWeek.None;
             // Each weekday column is a bit: true passes that day to SetProcessDay, false passes
             // DaysOfWeek.None. A row with only Monday and Friday set passes Monday, None, None,
             // None, Friday, None, None.
             exportDateProfile.SetProcessDay((bool)dataReader["Monday"] ? DaysOfWeek.Monday : DaysOfWeek.None);
             exportDateProfile.SetProcessDay((bool)dataReader["Tuesday"] ? DaysOfWeek.Tuesday : DaysOfWeek.None);
             exportDateProfile.SetProcessDay((bool)dataReader["Wednesday"] ? DaysOfWeek.Wednesday : DaysOfWeek.None);
             exportDateProfile.SetProcessDay((bool)dataReader["Thursday"] ? DaysOfWeek.Thursday : DaysOfWeek.None);
             exportDateProfile.SetProcessDay((bool)dataReader["Friday"] ? DaysOfWeek.Friday : DaysOfWeek.None);
             exportDateProfile.SetProcessDay((bool)dataReader["Saturday"] ? DaysOfWeek.Saturday : DaysOfWeek.None);
             exportDateProfile.SetProcessDay((bool)dataReader["Sunday"] ? DaysOfWeek.Sunday : DaysOfWeek.None);
             // CalendarDates is stored as an XML fragment without a root; a NULL column becomes an
             // empty string, which still parses because LoadExportCalendarDates wraps the fragment
             // in a root element.
             exportDateProfile.CalendarDates = LoadExportCalendarDates(dataReader["CalendarDates"].ToString());
         }
 
         /// <summary>
         /// Turns the stored calendar-date fragment into a list of ExportCalendarDate. The fragment
         /// is wrapped in an ArrayOfExportCalendarDate root, the root name XmlSerializer uses for a
         /// List of that type; each ExportCalendarDate element then has its unqualified
         /// CalendarDate and Included children rewritten into the core namespace before the edited
         /// document is deserialized.
         /// </summary>
         private static List<ExportCalendarDate> LoadExportCalendarDates(string calendarDatesXML)
         {
             List<ExportCalendarDate> exportCalendarDates = null;
 
             XmlSerializer xmlSerializer = new XmlSerializer(typeof(List<ExportCalendarDate>));
            XmlDocument rsCalendarDates = new XmlDocument();
            // XmlResolver is cleared so loading never fetches external DTDs or entities named in
            // the stored text.
            rsCalendarDates.XmlResolver = null;
             // string.Format places the root name at both ends and the stored fragment between
             // them; braces inside the fragment are harmless because only the format string is
             // parsed for placeholders. The xsi and xsd prefixes are declared on the root so nil
             // or type attributes in the fragment resolve.
             rsCalendarDates.LoadXml(string.Format("<?xml version=\"1.0\"?><{0} xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">{1}</{0}>", "ArrayOfExportCalendarDate", calendarDatesXML));
 
             XPathNavigator contextNavigator = rsCalendarDates.CreateNavigator();
             // The XML declaration is not a node in the XPath model, so MoveToFirstChild lands on
             // the root element.
             contextNavigator.MoveToFirstChild();
             // Only ExportCalendarDate elements with no namespace are selected.
             XPathNodeIterator iterator = contextNavigator.SelectChildren("ExportCalendarDate", string.Empty);
             while (iterator.MoveNext())
             {
                 string calendarDateString = string.Empty;
                 string includedString = string.Empty;
 
                 // Adjust the serialization to handle the current elements with the new name space
                 XPathNavigator navCalendarDate = iterator.Current;
                 // If a CalendarDate in the core namespace exists, the navigator steps back to its
                 // parent; otherwise an unqualified CalendarDate has its text captured and is
                 // deleted, and DeleteSelf leaves the navigator on the parent. In every case,
                 // including when no CalendarDate exists, the navigator ends on the
                 // ExportCalendarDate element for the Included check.
                 if (navCalendarDate.MoveToChild("CalendarDate", "http://schemas.vendor.example/direct/depositgateway/core") == false)
                 {
                     if (navCalendarDate.MoveToChild("CalendarDate", string.Empty))
                     {
                         calendarDateString = "<CalendarDate xmlns=\"http://schemas.vendor.example/direct/depositgateway/core\">" + navCalendarDate.Value + "</CalendarDate>";
                         navCalendarDate.DeleteSelf();
                     }
                 }
                 else
                 {
                     navCalendarDate.MoveToParent();
                 }
                 // Included follows the same pattern, so after both checks the navigator is again
                 // on the ExportCalendarDate element.
                 if (navCalendarDate.MoveToChild("Included", "http://schemas.vendor.example/direct/depositgateway/core") == false)
                 {
                     if (navCalendarDate.MoveToChild("Included", string.Empty))
                     {
                         includedString = "<Included xmlns=\"http://schemas.vendor.example/direct/depositgateway/core\">" + navCalendarDate.Value + "</Included>";
                         navCalendarDate.DeleteSelf();
                     }
                 }
                 else
                 {
                     navCalendarDate.MoveToParent();
                 }
 
                 // Rewritten elements are appended at the end of the ExportCalendarDate element,
                 // CalendarDate before Included. For example an unqualified CalendarDate holding X
                 // is replaced by a CalendarDate in the core namespace holding X; an element
                 // already in that namespace is left as it was.
                 if (!String.IsNullOrEmpty(calendarDateString))
                 {
                     navCalendarDate.AppendChild(calendarDateString);
                 }
 
                 if (!String.IsNullOrEmpty(includedString))
                 {
                     navCalendarDate.AppendChild(includedString);
                 }
             }
             // An XmlNodeReader over the edited document feeds the serializer directly, so the XML
             // is not written out and parsed again; the using block disposes the reader once the
             // list is built.
             using (XmlNodeReader dsCalendarDates = new XmlNodeReader(rsCalendarDates))
             {
                 exportCalendarDates = (List<ExportCalendarDate>)xmlSerializer.Deserialize(dsCalendarDates);
                 return exportCalendarDates;
             }
         }
 
         /// <summary>
         /// Inserts a date profile in a single statement without a transaction and returns true
         /// only for exactly one affected row.
         /// </summary>
         public static bool AddExportDateProfile(ExportDateProfile exportDateProfile)
         {
             SqlDatabase dg = GetDatabase();
             string cmdText = "AddExportDateProfile";
             DbCommand cmd = dg.GetStoredProcCommand(cmdText);
 
             dg.AddInParameter(cmd, "@ProfileId", System.Data.SqlDbType.UniqueIdentifier, exportDateProfile.ProfileId);
             dg.AddInParameter(cmd, "@Name", System.Data.SqlDbType.VarChar, exportDateProfile.Name);
             dg.AddInParameter(cmd, "@Description", System.Data.SqlDbType.VarChar, exportDateProfile.Description);
             dg.AddInParameter(cmd, "@ProcessingDate", System.Data.SqlDbType.DateTime, exportDateProfile.ProcessingDate);
             // Each weekday becomes its own bit parameter through IsProcessDaySet, the counterpart
             // of the per-column reading in LoadExportDateProfile.
             dg.AddInParameter(cmd, "@Monday", System.Data.SqlDbType.Bit, exportDateProfile.IsProcessDaySet(DaysOfWeek.Monday));
             dg.AddInParameter(cmd, "@Tuesday", System.Data.SqlDbType.Bit, exportDateProfile.IsProcessDaySet(DaysOfWeek.Tuesday));
             dg.AddInParameter(cmd, "@Wednesday", System.Data.SqlDbType.Bit, exportDateProfile.IsProcessDaySet(DaysOfWeek.Wednesday));
             dg.AddInParameter(cmd, "@Thursday", System.Data.SqlDbType.Bit, exportDateProfile.IsProcessDaySet(DaysOfWeek.Thursday));
             dg.AddInParameter(cmd, "@Friday", System.Data.SqlDbType.Bit, exportDateProfile.IsProcessDaySet(DaysOfWeek.Friday));
             dg.AddInParameter(cmd, "@Saturday", System.Data.SqlDbType.Bit, exportDateProfile.IsProcessDaySet(DaysOfWeek.Saturday));
             dg.AddInParameter(cmd, "@Sunday", System.Data.SqlDbType.Bit, exportDateProfile.IsProcessDaySet(DaysOfWeek.Sunday));
             // CalendarDates is serialized with XmlFactory.ToXmlDoc and sent as OuterXml in an Xml
             // parameter; LoadExportCalendarDates reads the stored form back.
             dg.AddInParameter(cmd, "@CalendarDatesList", System.Data.SqlDbType.Xml, XmlFactory.ToXmlDoc(exportDateProfile.CalendarDates).OuterXml);
 
             if (dg.ExecuteNonQuery(cmd) != 1)
             {
                 return false;
             }
             return true;
         }
 
         /// <summary>
         /// Updates a date profile with the same parameters as AddExportDateProfile, in one
         /// statement; false means the procedure did not report exactly one affected row.
         /// </summary>
         public static bool UpdateExportDateProfile(ExportDateProfile exportDateProfile)
         {
             SqlDatabase dg = GetDatabase();
             string cmdText = "UpdateExportDateProfile";
             DbCommand cmd = dg.GetStoredProcCommand(cmdText);
 
             dg.AddInParameter(cmd, "@ProfileId", System.Data.SqlDbType.UniqueIdentifier, exportDateProfile.ProfileId);
             dg.AddInParameter(cmd, "@Name", System.Data.SqlDbType.VarChar, exportDateProfile.Name);
             dg.AddInParameter(cmd, "@Description", System.Data.SqlDbType.VarChar, exportDateProfile.Description);
             dg.AddInParameter(cmd, "@ProcessingDate", System.Data.SqlDbType.DateTime, exportDateProfile.ProcessingDate);
             dg.AddInParameter(cmd, "@Monday", System.Data.SqlDbType.Bit, exportDateProfile.IsProcessDaySet(DaysOfWeek.Monday));
             dg.AddInParameter(cmd, "@Tuesday", System.Data.SqlDbType.Bit, exportDateProfile.IsProcessDaySet(DaysOfWeek.Tuesday));
             dg.AddInParameter(cmd, "@Wednesday", System.Data.SqlDbType.Bit, exportDateProfile.IsProcessDaySet(DaysOfWeek.Wednesday));
             dg.AddInParameter(cmd, "@Thursday", System.Data.SqlDbType.Bit, exportDateProfile.IsProcessDaySet(DaysOfWeek.Thursday));
             dg.AddInParameter(cmd, "@Friday", System.Data.SqlDbType.Bit, exportDateProfile.IsProcessDaySet(DaysOfWeek.Friday));
             dg.AddInParameter(cmd, "@Saturday", System.Data.SqlDbType.Bit, exportDateProfile.IsProcessDaySet(DaysOfWeek.Saturday));
             dg.AddInParameter(cmd, "@Sunday", System.Data.SqlDbType.Bit, exportDateProfile.IsProcessDaySet(DaysOfWeek.Sunday));
             dg.AddInParameter(cmd, "@CalendarDatesList", System.Data.SqlDbType.Xml, XmlFactory.ToXmlDoc(exportDateProfile.CalendarDates).OuterXml);
 
             if (dg.ExecuteNonQuery(cmd) != 1)
             {
                 return false;
             }
             return true;
         }
 
         /// <summary>
         /// Deletes a date profile with no row-count check, so an unknown id is not reported.
         /// </summary>
         public static void RemoveExportDateProfile(Guid profileId)
         {
             SqlDatabase dg = GetDatabase();
             DbCommand cmd = dg.GetStoredProcCommand("RemoveExportDateProfile");
             dg.AddInParameter(cmd, "@ProfileId", System.Data.SqlDbType.UniqueIdentifier, profileId);
             dg.ExecuteNonQuery(cmd);
         }
 
         /// <summary>
         /// Assigns a deployment group to each named branch, one UpdateBranchDeploymentGroup call
         /// per name in list order. The calls run without a shared transaction, so when one reports
         /// a count other than 1 the method returns false at once; branches handled before it keep
         /// the new group and later ones are not attempted. An empty list returns true without any
         /// call.
         /// </summary>
         public static bool UpdateDeploymentGroupForBranches(List<string> branchNames, Guid deploymentGroupId)
         {
             SqlDatabase dg = GetDatabase();
 
             // Each ExecuteNonQuery(cmd) call manages its own connection; the connection created
             // here is disposed when the method leaves, including on the early return.
             using (DbConnection connection = dg.CreateConnection())
             {
                 foreach (string branchName in branchNames)
                 {
                     DbCommand cmd = dg.GetStoredProcCommand("UpdateBranchDeploymentGroup");
                     dg.AddInParameter(cmd, "@Name", System.Data.SqlDbType.VarChar, branchName);
                     dg.AddInParameter(cmd, "@DeploymentGroupId", System.Data.SqlDbType.UniqueIdentifier, deploymentGroupId);
 
                     if (dg.ExecuteNonQuery(cmd) != 1)
                     {
                         return false;
                     }
                 }
             }
 
             return true;
         }
 
 
         /// <summary>
         /// Does for merchant locations what UpdateDeploymentGroupForBranches does for branches,
         /// through UpdateMerchantDeploymentGroup, with the same stop at the first count other than
         /// 1 and no undoing of earlier updates.
         /// </summary>
         public static bool UpdateDeploymentGroupForMerchants(List<string> locations, Guid deploymentGroupId)
         {
             SqlDatabase dg = GetDatabase();
 
             using (DbConnection connection = dg.CreateConnection())
             {
                 foreach (string location in locations)
                 {
                     DbCommand cmd = dg.GetStoredProcCommand("UpdateMerchantDeploymentGroup");
                     dg.AddInParameter(cmd, "@Name", System.Data.SqlDbType.VarChar, location);
                     dg.AddInParameter(cmd, "@DeploymentGroupId", System.Data.SqlDbType.UniqueIdentifier, deploymentGroupId);
 
                     if (dg.ExecuteNonQuery(cmd) != 1)
                     {
                         return false;
                     }
                 }
             }
 
             return true;
         }
 
         /// <summary>
         /// Inserts the IV provider detail inside the caller's transaction and returns the
         /// affected-row count, which AddExportConfiguration requires to be 1.
         /// ExportConfigurationDetail is cast to ExportConfigurationDetailIV for every field, so
         /// any other detail type throws InvalidCastException.
         /// </summary>
         private static int AddExportDetailImageVision(ExportConfiguration exportConfiguration, DbTransaction transaction)
         {
             SqlDatabase dg = GetDatabase();
             string cmdText = "AddExportDetailImageVision";
             DbCommand cmd = dg.GetStoredProcCommand(cmdText);
 
             dg.AddInParameter(cmd, "@ExportConfigId", System.Data.SqlDbType.UniqueIdentifier, exportConfiguration.ExportConfigId);
             dg.AddInParameter(cmd, "@RunFileMask", System.Data.SqlDbType.VarChar, ((ExportConfigurationDetailIV)exportConfiguration.ExportConfigurationDetail).RunFileMask);
             dg.AddInParameter(cmd, "@OpenRunFile", System.Data.SqlDbType.Bit, ((ExportConfigurationDetailIV)exportConfiguration.ExportConfigurationDetail).OpenRunFile);
             dg.AddInParameter(cmd, "@EndOfDayTime", System.Data.SqlDbType.DateTime, ((ExportConfigurationDetailIV)exportConfiguration.ExportConfigurationDetail).EndOfDayTime);
             dg.AddInParameter(cmd, "@EndOfDayGracePeriod", System.Data.SqlDbType.Int, ((ExportConfigurationDetailIV)exportConfiguration.ExportConfigurationDetail).EndOfDayGracePeriod);
             dg.AddInParameter(cmd, "@AutoOpenIVDate", System.Data.SqlDbType.Bit, ((ExportConfigurationDetailIV)exportConfiguration.ExportConfigurationDetail).AutoOpenIVDate);
             dg.AddInParameter(cmd, "@StrictItemCount", System.Data.SqlDbType.Bit, ((ExportConfigurationDetailIV)exportConfiguration.ExportConfigurationDetail).StrictItemCount);
             dg.AddInParameter(cmd, "@EnforcePreDatedWork", System.Data.SqlDbType.Bit, ((ExportConfigurationDetailIV)exportConfiguration.ExportConfigurationDetail).EnforcePreDatedWork);
             dg.AddInParameter(cmd, "@PreDatedRunFileMask", System.Data.SqlDbType.VarChar, ((ExportConfigurationDetailIV)exportConfiguration.ExportConfigurationDetail).PreDatedRunFileMask);
             dg.AddInParameter(cmd, "@PreDatedSortPatternId", System.Data.SqlDbType.Int, ((ExportConfigurationDetailIV)exportConfiguration.ExportConfigurationDetail).PreDatedSortPatternId);
             dg.AddInParameter(cmd, "@IVDataServer", System.Data.SqlDbType.VarChar, ((ExportConfigurationDetailIV)exportConfiguration.ExportConfigurationDetail).IVDataServer);
             dg.AddInParameter(cmd, "@IVImageServer", System.Data.SqlDbType.VarChar, ((ExportConfigurationDetailIV)exportConfiguration.ExportConfigurationDetail).IVImageServer);
             dg.AddInParameter(cmd, "@CreateTriggerFile", System.Data.SqlDbType.Bit, ((ExportConfigurationDetailIV)exportConfiguration.ExportConfigurationDetail).CreateTriggerFile);
             dg.AddInParameter(cmd, "@IVScanServer", System.Data.SqlDbType.VarChar, ((ExportConfigurationDetailIV)exportConfiguration.ExportConfigurationDetail).IVScanServer);
             dg.AddInParameter(cmd, "@IVParmsServer", System.Data.SqlDbType.VarChar, ((ExportConfigurationDetailIV)exportConfiguration.ExportConfigurationDetail).IVParmsServer);
             return dg.ExecuteNonQuery(cmd, transaction);
         }
 
         /// <summary>
         /// Inserts the X937 detail row within the caller's transaction and returns the
         /// affected-row count for the caller to check. The record templates such as FileHeader and
         /// ItemDetail go out as Xml parameters, so their text must be well-formed XML or SQL
         /// Server rejects the call.
         /// </summary>
         private static int AddExportDetailX937(ExportConfiguration exportConfiguration, DbTransaction transaction)
         {
             SqlDatabase dg = GetDatabase();
             string cmdText = "AddExportDetailX937";
             DbCommand cmd = dg.GetStoredProcCommand(cmdText);
 
             dg.AddInParameter(cmd, "@ExportConfigId", System.Data.SqlDbType.UniqueIdentifier, exportConfiguration.ExportConfigId);
             dg.AddInParameter(cmd, "@Path", System.Data.SqlDbType.VarChar, ((ExportConfigurationDetailX937)exportConfiguration.ExportConfigurationDetail).Path);
             dg.AddInParameter(cmd, "@FileMask", System.Data.SqlDbType.VarChar, ((ExportConfigurationDetailX937)exportConfiguration.ExportConfigurationDetail).FileMask);
             dg.AddInParameter(cmd, "@CreateTriggerFile", System.Data.SqlDbType.Bit, ((ExportConfigurationDetailX937)exportConfiguration.ExportConfigurationDetail).CreateTriggerFile);
             dg.AddInParameter(cmd, "@FileEncoding", System.Data.SqlDbType.VarChar, ((ExportConfigurationDetailX937)exportConfiguration.ExportConfigurationDetail).FileEncoding);
             dg.AddInParameter(cmd, "@CreateRecord61", System.Data.SqlDbType.Bit, ((ExportConfigurationDetailX937)exportConfiguration.ExportConfigurationDetail).CreateRecord61);
             dg.AddInParameter(cmd, "@FileHeader", System.Data.SqlDbType.Xml, ((ExportConfigurationDetailX937)exportConfiguration.ExportConfigurationDetail).FileHeader);
             dg.AddInParameter(cmd, "@CashLetterHeader", System.Data.SqlDbType.Xml, ((ExportConfigurationDetailX937)exportConfiguration.ExportConfigurationDetail).CashLetterHeader);
             dg.AddInParameter(cmd, "@BundleHeader", System.Data.SqlDbType.Xml, ((ExportConfigurationDetailX937)exportConfiguration.ExportConfigurationDetail).BundleHeader);
             dg.AddInParameter(cmd, "@ItemDetail", System.Data.SqlDbType.Xml, ((ExportConfigurationDetailX937)exportConfiguration.ExportConfigurationDetail).ItemDetail);
             dg.AddInParameter(cmd, "@CashLetterControl", System.Data.SqlDbType.Xml, ((ExportConfigurationDetailX937)exportConfiguration.ExportConfigurationDetail).CashLetterControl);
             dg.AddInParameter(cmd, "@FileControlR99", System.Data.SqlDbType.Xml, ((ExportConfigurationDetailX937)exportConfiguration.ExportConfigurationDetail).FileControl);
             dg.AddInParameter(cmd, "@InvalidTR", System.Data.SqlDbType.VarChar, ((ExportConfigurationDetailX937)exportConfiguration.ExportConfigurationDetail).InvalidTR);
             dg.AddInParameter(cmd, "@EnableValidation", System.Data.SqlDbType.Bit, ((ExportConfigurationDetailX937)exportConfiguration.ExportConfigurationDetail).EnableValidation);
             dg.AddInParameter(cmd, "@MaxImageSize", System.Data.SqlDbType.Int, ((ExportConfigurationDetailX937)exportConfiguration.ExportConfigurationDetail).MaxImageSize);
             dg.AddInParameter(cmd, "@MaxBundleSize", System.Data.SqlDbType.Int, ((ExportConfigurationDetailX937)exportConfiguration.ExportConfigurationDetail).MaxBundleSize);
             dg.AddInParameter(cmd, "@BundlingOptions", System.Data.SqlDbType.Int, ((ExportConfigurationDetailX937)exportConfiguration.ExportConfigurationDetail).BundlingOptions);
             dg.AddInParameter(cmd, "@MaxBundleCount", System.Data.SqlDbType.Int, ((ExportConfigurationDetailX937)exportConfiguration.ExportConfigurationDetail).MaxBundleCount);
 
             // The format enum is stored by name through ToString, matching the Enum.Parse in
             // GetExportDetailX937.
             dg.AddInParameter(cmd, "@X937Format", System.Data.SqlDbType.VarChar, ((ExportConfigurationDetailX937)exportConfiguration.ExportConfigurationDetail).X937Format.ToString());
 
             return dg.ExecuteNonQuery(cmd, transaction);
         }
 
         /// <summary>
         /// Updates the IV detail row within the caller's transaction, including
         /// InstitutionSpecificRescan, and returns the row count that UpdateExportConfiguration
         /// requires to be 1.
         /// </summary>
         private static int UpdateExportDetailImageVision(ExportConfiguration exportConfiguration, DbTransaction transaction)
         {
             SqlDatabase dg = GetDatabase();
             DbCommand cmd = dg.GetStoredProcCommand("UpdateExportDetailImageVision");
 
             dg.AddInParameter(cmd, "@ExportConfigId", System.Data.SqlDbType.UniqueIdentifier, exportConfiguration.ExportConfigId);
             dg.AddInParameter(cmd, "@RunFileMask", System.Data.SqlDbType.VarChar, ((ExportConfigurationDetailIV)exportConfiguration.ExportConfigurationDetail).RunFileMask);
             dg.AddInParameter(cmd, "@OpenRunFile", System.Data.SqlDbType.Bit, ((ExportConfigurationDetailIV)exportConfiguration.ExportConfigurationDetail).OpenRunFile);
             dg.AddInParameter(cmd, "@EndOfDayTime", System.Data.SqlDbType.DateTime, ((ExportConfigurationDetailIV)exportConfiguration.ExportConfigurationDetail).EndOfDayTime);
             dg.AddInParameter(cmd, "@EndOfDayGracePeriod", System.Data.SqlDbType.Int, ((ExportConfigurationDetailIV)exportConfiguration.ExportConfigurationDetail).EndOfDayGracePeriod);
             dg.AddInParameter(cmd, "@AutoOpenIVDate", System.Data.SqlDbType.Bit, ((ExportConfigurationDetailIV)exportConfiguration.ExportConfigurationDetail).AutoOpenIVDate);
             dg.AddInParameter(cmd, "@StrictItemCount", System.Data.SqlDbType.Bit, ((ExportConfigurationDetailIV)exportConfiguration.ExportConfigurationDetail).StrictItemCount);
             dg.AddInParameter(cmd, "@EnforcePreDatedWork", System.Data.SqlDbType.Bit, ((ExportConfigurationDetailIV)exportConfiguration.ExportConfigurationDetail).EnforcePreDatedWork);
             dg.AddInParameter(cmd, "@PreDatedRunFileMask", System.Data.SqlDbType.VarChar, ((ExportConfigurationDetailIV)exportConfiguration.ExportConfigurationDetail).PreDatedRunFileMask);
             dg.AddInParameter(cmd, "@PreDatedSortPatternId", System.Data.SqlDbType.Int, ((ExportConfigurationDetailIV)exportConfiguration.ExportConfigurationDetail).PreDatedSortPatternId);
             dg.AddInParameter(cmd, "@IVDataServer", System.Data.SqlDbType.VarChar, ((ExportConfigurationDetailIV)exportConfiguration.ExportConfigurationDetail).IVDataServer);
             dg.AddInParameter(cmd, "@IVImageServer", System.Data.SqlDbType.VarChar, ((ExportConfigurationDetailIV)exportConfiguration.ExportConfigurationDetail).IVImageServer);
             dg.AddInParameter(cmd, "@CreateTriggerFile", System.Data.SqlDbType.Bit, ((ExportConfigurationDetailIV)exportConfiguration.ExportConfigurationDetail).CreateTriggerFile);
             dg.AddInParameter(cmd, "@IVScanServer", System.Data.SqlDbType.VarChar, ((ExportConfigurationDetailIV)exportConfiguration.ExportConfigurationDetail).IVScanServer);
             dg.AddInParameter(cmd, "@IVParmsServer", System.Data.SqlDbType.VarChar, ((ExportConfigurationDetailIV)exportConfiguration.ExportConfigurationDetail).IVParmsServer);
             dg.AddInParameter(cmd, "@InstitutionSpecificRescan", System.Data.SqlDbType.Bit, ((ExportConfigurationDetailIV)exportConfiguration.ExportConfigurationDetail).InstitutionSpecificRescan);
 
             return dg.ExecuteNonQuery(cmd, transaction);
         }
 
         /// <summary>
         /// Updates the X937 detail row and its Record 68 settings within the caller's transaction
         /// and returns the row count. Record68Configuration must not be null, because
         /// CreateRecord68 is read from it for the parameter list before any branch.
         /// </summary>
         private static int UpdateExportDetailX937(ExportConfiguration exportConfiguration, DbTransaction transaction)
         {
             SqlDatabase dg = GetDatabase();
             string cmdText = "UpdateExportDetailX937";
             DbCommand cmd = dg.GetStoredProcCommand(cmdText);
 
             dg.AddInParameter(cmd, "@ExportConfigId", System.Data.SqlDbType.UniqueIdentifier, exportConfiguration.ExportConfigId);
             dg.AddInParameter(cmd, "@Path", System.Data.SqlDbType.VarChar, ((ExportConfigurationDetailX937)exportConfiguration.ExportConfigurationDetail).Path);
             dg.AddInParameter(cmd, "@FileMask", System.Data.SqlDbType.VarChar, ((ExportConfigurationDetailX937)exportConfiguration.ExportConfigurationDetail).FileMask);
             dg.AddInParameter(cmd, "@CreateTriggerFile", System.Data.SqlDbType.Bit, ((ExportConfigurationDetailX937)exportConfiguration.ExportConfigurationDetail).CreateTriggerFile);
             dg.AddInParameter(cmd, "@FileEncoding", System.Data.SqlDbType.VarChar, ((ExportConfigurationDetailX937)exportConfiguration.ExportConfigurationDetail).FileEncoding);
             dg.AddInParameter(cmd, "@CreateRecord61", System.Data.SqlDbType.Bit, ((ExportConfigurationDetailX937)exportConfiguration.ExportConfigurationDetail).CreateRecord61);
             dg.AddInParameter(cmd, "@FileHeader", System.Data.SqlDbType.Xml, ((ExportConfigurationDetailX937)exportConfiguration.ExportConfigurationDetail).FileHeader);
             dg.AddInParameter(cmd, "@CashLetterHeader", System.Data.SqlDbType.Xml, ((ExportConfigurationDetailX937)exportConfiguration.ExportConfigurationDetail).CashLetterHeader);
             dg.AddInParameter(cmd, "@BundleHeader", System.Data.SqlDbType.Xml, ((ExportConfigurationDetailX937)exportConfiguration.ExportConfigurationDetail).BundleHeader);
             dg.AddInParameter(cmd, "@ItemDetail", System.Data.SqlDbType.Xml, ((ExportConfigurationDetailX937)exportConfiguration.ExportConfigurationDetail).ItemDetail);
             dg.AddInParameter(cmd, "@CashLetterControl", System.Data.SqlDbType.Xml, ((ExportConfigurationDetailX937)exportConfiguration.ExportConfigurationDetail).CashLetterControl);
             dg.AddInParameter(cmd, "@FileControl", System.Data.SqlDbType.Xml, ((ExportConfigurationDetailX937)exportConfiguration.ExportConfigurationDetail).FileControl);
             dg.AddInParameter(cmd, "@InvalidTR", System.Data.SqlDbType.VarChar, ((ExportConfigurationDetailX937)exportConfiguration.ExportConfigurationDetail).InvalidTR);
             dg.AddInParameter(cmd, "@EnableValidation", System.Data.SqlDbType.Bit, ((ExportConfigurationDetailX937)exportConfiguration.ExportConfigurationDetail).EnableValidation);
             dg.AddInParameter(cmd, "@MaxImageSize", System.Data.SqlDbType.Int, ((ExportConfigurationDetailX937)exportConfiguration.ExportConfigurationDetail).MaxImageSize);
             dg.AddInParameter(cmd, "@MaxBundleSize", System.Data.SqlDbType.Int, ((ExportConfigurationDetailX937)exportConfiguration.ExportConfigurationDetail).MaxBundleSize);
             dg.AddInParameter(cmd, "@BundlingOptions", System.Data.SqlDbType.Int, ((ExportConfigurationDetailX937)exportConfiguration.ExportConfigurationDetail).BundlingOptions);
             dg.AddInParameter(cmd, "@CreateRecord68", System.Data.SqlDbType.Bit, ((ExportConfigurationDetailX937)exportConfiguration.ExportConfigurationDetail).Record68Configuration.CreateRecord68);
             dg.AddInParameter(cmd, "@MaxBundleCount", System.Data.SqlDbType.Int, ((ExportConfigurationDetailX937)exportConfiguration.ExportConfigurationDetail).MaxBundleCount);
             dg.AddInParameter(cmd, "@X937Format", System.Data.SqlDbType.VarChar, ((ExportConfigurationDetailX937)exportConfiguration.ExportConfigurationDetail).X937Format.ToString());
 
             // With CreateRecord68 set, each text field is sent as NULL when empty and as given
             // otherwise; an empty OwnerId is stored as NULL while ABC is stored unchanged. These
             // text fields must not be null, because Equals is called on them.
             if (((ExportConfigurationDetailX937)exportConfiguration.ExportConfigurationDetail).Record68Configuration.CreateRecord68)
             {
                 X937Record68Configuration record68Configuration = ((ExportConfigurationDetailX937)exportConfiguration.ExportConfigurationDetail).Record68Configuration;
                 if (!record68Configuration.UserField.Equals(string.Empty))
                 {
                     dg.AddInParameter(cmd, "@UserField", System.Data.SqlDbType.VarChar, record68Configuration.UserField);
                 }
                 else
                 {
                     dg.AddInParameter(cmd, "@UserField", System.Data.SqlDbType.VarChar, System.DBNull.Value);
                 }
 
                 dg.AddInParameter(cmd, "@OwnerIdIndicator", System.Data.SqlDbType.Decimal, ((ExportConfigurationDetailX937)exportConfiguration.ExportConfigurationDetail).Record68Configuration.OwnerIdIndicator);
 
                 if (!record68Configuration.OwnerId.Equals(string.Empty))
                 {
                     dg.AddInParameter(cmd, "@OwnerId", System.Data.SqlDbType.VarChar, record68Configuration.OwnerId);
                 }
                 else
                 {
                     dg.AddInParameter(cmd, "@OwnerId", System.Data.SqlDbType.VarChar, System.DBNull.Value);
                 }
 
                 if (!record68Configuration.OwnerIdModifier.Equals(string.Empty))
                 {
                     dg.AddInParameter(cmd, "@OwnerIdModifier", System.Data.SqlDbType.VarChar, record68Configuration.OwnerIdModifier);
                 }
                 else
                 {
                     dg.AddInParameter(cmd, "@OwnerIdModifier", System.Data.SqlDbType.VarChar, System.DBNull.Value);
                 }
 
                 if (!record68Configuration.RecordFormatType.Equals(string.Empty))
                 {
                     dg.AddInParameter(cmd, "@RecordFormatType", System.Data.SqlDbType.VarChar, record68Configuration.RecordFormatType);
                 }
                 else
                 {
                     dg.AddInParameter(cmd, "@RecordFormatType", System.Data.SqlDbType.VarChar, System.DBNull.Value);
                 }
 
                 dg.AddInParameter(cmd, "@FormatTypeVersion", System.Data.SqlDbType.Decimal, ((ExportConfigurationDetailX937)exportConfiguration.ExportConfigurationDetail).Record68Configuration.FormatTypeVersion);
                 dg.AddInParameter(cmd, "@EnableCouponExport", System.Data.SqlDbType.Bit, ((ExportConfigurationDetailX937)exportConfiguration.ExportConfigurationDetail).Record68Configuration.EnableCouponExport);
             }
             else
             {
                 // With Record 68 turned off, all seven Record 68 parameters are sent as NULL, so
                 // the procedure receives no Record 68 values at all.
                 dg.AddInParameter(cmd, "@UserField", System.Data.SqlDbType.VarChar, System.DBNull.Value);
                 dg.AddInParameter(cmd, "@OwnerIdIndicator", System.Data.SqlDbType.Decimal, System.DBNull.Value);
                 dg.AddInParameter(cmd, "@OwnerId", System.Data.SqlDbType.VarChar, System.DBNull.Value);
                 dg.AddInParameter(cmd, "@OwnerIdModifier", System.Data.SqlDbType.VarChar, System.DBNull.Value);
                 dg.AddInParameter(cmd, "@RecordFormatType", System.Data.SqlDbType.VarChar, System.DBNull.Value);
                 dg.AddInParameter(cmd, "@FormatTypeVersion", System.Data.SqlDbType.Decimal, System.DBNull.Value);
                 dg.AddInParameter(cmd, "@EnableCouponExport", System.Data.SqlDbType.Bit, System.DBNull.Value);
             }
 
             return dg.ExecuteNonQuery(cmd, transaction);
         }
 
         /// <summary>
         /// Inserts the ACH details for a Merchant configuration within the caller's transaction.
         /// ExportACHDetails must not be null; AddExportConfiguration does not check the returned
         /// row count.
         /// </summary>
         private static int AddExportACHDetails(ExportConfiguration exportConfiguration, DbTransaction transaction)
         {
             SqlDatabase dg = GetDatabase();
             string cmdText = "AddExportACHDetails";
             DbCommand cmd = dg.GetStoredProcCommand(cmdText);
 
             dg.AddInParameter(cmd, "@ExportConfigId", System.Data.SqlDbType.UniqueIdentifier, exportConfiguration.ExportConfigId);
             dg.AddInParameter(cmd, "@OutputFilePath", System.Data.SqlDbType.VarChar, exportConfiguration.ExportACHDetails.OutputFilePath);
             dg.AddInParameter(cmd, "@OutputFileMask", System.Data.SqlDbType.VarChar, exportConfiguration.ExportACHDetails.OutputFileMask);
             dg.AddInParameter(cmd, "@CreateTriggerFile", System.Data.SqlDbType.Bit, exportConfiguration.ExportACHDetails.CreateTriggerFile);
             dg.AddInParameter(cmd, "@ImmediateDestRoutingNumber", System.Data.SqlDbType.VarChar, exportConfiguration.ExportACHDetails.ImmediateDestRoutingNumber);
             dg.AddInParameter(cmd, "@ImmediateOriginRoutingNumber", System.Data.SqlDbType.VarChar, exportConfiguration.ExportACHDetails.ImmediateOriginRoutingNumber);
             dg.AddInParameter(cmd, "@ImmediateDestName", System.Data.SqlDbType.VarChar, exportConfiguration.ExportACHDetails.ImmediateDestName);
             dg.AddInParameter(cmd, "@ImmediateOriginName", System.Data.SqlDbType.VarChar, exportConfiguration.ExportACHDetails.ImmediateOriginName);
             dg.AddInParameter(cmd, "@ReferenceCode", System.Data.SqlDbType.VarChar, exportConfiguration.ExportACHDetails.ReferenceCode);
             dg.AddInParameter(cmd, "@CompanyDescriptiveDate", System.Data.SqlDbType.VarChar, exportConfiguration.ExportACHDetails.CompanyDescriptiveDate);
             // EntryDateOffset goes to the @EntryDateOffset parameter and comes back from the
             // EffectiveEntryDateOffset column in GetExportACHDetails.
             dg.AddInParameter(cmd, "@EntryDateOffset", System.Data.SqlDbType.Int, exportConfiguration.ExportACHDetails.EntryDateOffset);
             dg.AddInParameter(cmd, "@OriginatingDFIIdentification", System.Data.SqlDbType.VarChar, exportConfiguration.ExportACHDetails.OriginatingDFIIdentification);
 
             return dg.ExecuteNonQuery(cmd, transaction);
         }
 
         /// <summary>
         /// Updates the ACH details with the same parameter set as the insert, within the caller's
         /// transaction; the caller ignores the returned count.
         /// </summary>
         private static int UpdateExportACHDetails(ExportConfiguration exportConfiguration, DbTransaction transaction)
         {
             SqlDatabase dg = GetDatabase();
             string cmdText = "UpdateExportACHDetails";
             DbCommand cmd = dg.GetStoredProcCommand(cmdText);
 
             dg.AddInParameter(cmd, "@ExportConfigId", System.Data.SqlDbType.UniqueIdentifier, exportConfiguration.ExportConfigId);
             dg.AddInParameter(cmd, "@OutputFilePath", System.Data.SqlDbType.VarChar, exportConfiguration.ExportACHDetails.OutputFilePath);
             dg.AddInParameter(cmd, "@OutputFileMask", System.Data.SqlDbType.VarChar, exportConfiguration.ExportACHDetails.OutputFileMask);
             dg.AddInParameter(cmd, "@CreateTriggerFile", System.Data.SqlDbType.Bit, exportConfiguration.ExportACHDetails.CreateTriggerFile);
             dg.AddInParameter(cmd, "@ImmediateDestRoutingNumber", System.Data.SqlDbType.VarChar, exportConfiguration.ExportACHDetails.ImmediateDestRoutingNumber);
             dg.AddInParameter(cmd, "@ImmediateOriginRoutingNumber", System.Data.SqlDbType.VarChar, exportConfiguration.ExportACHDetails.ImmediateOriginRoutingNumber);
             dg.AddInParameter(cmd, "@ImmediateDestName", System.Data.SqlDbType.VarChar, exportConfiguration.ExportACHDetails.ImmediateDestName);
             dg.AddInParameter(cmd, "@ImmediateOriginName", System.Data.SqlDbType.VarChar, exportConfiguration.ExportACHDetails.ImmediateOriginName);
             dg.AddInParameter(cmd, "@ReferenceCode", System.Data.SqlDbType.VarChar, exportConfiguration.ExportACHDetails.ReferenceCode);
             dg.AddInParameter(cmd, "@CompanyDescriptiveDate", System.Data.SqlDbType.VarChar, exportConfiguration.ExportACHDetails.CompanyDescriptiveDate);
             dg.AddInParameter(cmd, "@EntryDateOffset", System.Data.SqlDbType.Int, exportConfiguration.ExportACHDetails.EntryDateOffset);
             dg.AddInParameter(cmd, "@OriginatingDFIIdentification", System.Data.SqlDbType.VarChar, exportConfiguration.ExportACHDetails.OriginatingDFIIdentification);
 
             return dg.ExecuteNonQuery(cmd, transaction);
         }
 
         /// <summary>
         /// Reads the IV detail of one configuration; with no row it returns a new, unfilled
         /// ExportConfigurationDetailIV rather than null.
         /// </summary>
         private static ExportConfigurationDetailIV GetExportDetailImageVision(Guid exportConfigId)
         {
             ExportConfigurationDetailIV exportConfigurationDetail;
 
             SqlDatabase dg = GetDatabase();
             DbCommand cmd = dg.GetStoredProcCommand("GetExportDetailImageVision");
             dg.AddInParameter(cmd, "@ExportConfigId", System.Data.SqlDbType.UniqueIdentifier, exportConfigId);
 
             using (IDataReader dataReader = dg.ExecuteReader(cmd))
             {
                 exportConfigurationDetail = new ExportConfigurationDetailIV();
                 if (dataReader.Read())
                 {
                     exportConfigurationDetail.RunFileMask = (string)dataReader["RunFileMask"];
                     exportConfigurationDetail.OpenRunFile = (bool)dataReader["OpenRunFile"];
                     exportConfigurationDetail.EndOfDayTime = (System.DateTime)dataReader["EndOfDayTime"];
                     exportConfigurationDetail.EndOfDayGracePeriod = (int)dataReader["EndOfDayGracePeriod"];
                     exportConfigurationDetail.AutoOpenIVDate = (bool)dataReader["AutoOpenIVDate"];
                     exportConfigurationDetail.StrictItemCount = (bool)dataReader["StrictItemCount"];
                     exportConfigurationDetail.EnforcePreDatedWork = (bool)dataReader["EnforcePreDatedWork"];
                     exportConfigurationDetail.PreDatedRunFileMask = (string)dataReader["PreDatedRunFileMask"];
                     exportConfigurationDetail.PreDatedSortPatternId = (int)dataReader["PreDatedSortPatternId"];
                     exportConfigurationDetail.IVDataServer = (string)dataReader["IVDataServer"];
                     exportConfigurationDetail.IVImageServer = (string)dataReader["IVImageServer"];
                     exportConfigurationDetail.CreateTriggerFile = (bool)dataReader["CreateTriggerFile"];
                     exportConfigurationDetail.IVScanServer = (string)dataReader["IVScanServer"];
                     exportConfigurationDetail.IVParmsServer = (string)dataReader["IVParmsServer"];
                     // InstitutionSpecificRescan may be NULL and then reads as false;
                     // LastProcessingDate keeps its initial value when NULL. Every other column
                     // here is cast directly and must be present.
                     object val = dataReader["InstitutionSpecificRescan"];
                     exportConfigurationDetail.InstitutionSpecificRescan = ((val != System.DBNull.Value) ? (bool)val : false);
                     if (dataReader["LastProcessingDate"] != DBNull.Value)
                     {
                         exportConfigurationDetail.LastProcessingDate = (DateTime)dataReader["LastProcessingDate"];
                     }
                 }
             }
             return exportConfigurationDetail;
         }
 
         /// <summary>
         /// Reads the X937 detail of one configuration; a missing row returns a new, unfilled
         /// ExportConfigurationDetailX937. The result columns carry record suffixes, such as
         /// FileHeaderR01, which the properties drop.
         /// </summary>
         private static ExportConfigurationDetailX937 GetExportDetailX937(Guid exportConfigId)
         {
             ExportConfigurationDetailX937 exportConfigurationDetail;
 
             SqlDatabase dg = GetDatabase();
             DbCommand cmd = dg.GetStoredProcCommand("GetExportDetailX937");
             // This lookup uses the DbType.Guid overload rather than SqlDbType.UniqueIdentifier;
             // both send the id as a GUID.
             dg.AddInParameter(cmd, "@ExportConfigId", System.Data.DbType.Guid, exportConfigId);
 
             using (IDataReader dataReader = dg.ExecuteReader(cmd))
             {
                 exportConfigurationDetail = new ExportConfigurationDetailX937();
 
                 if (dataReader.Read())
                 {
                     exportConfigurationDetail.Path = (string)dataReader["Path"];
                     exportConfigurationDetail.FileMask = (string)dataReader["FileMask"];
                     exportConfigurationDetail.CreateTriggerFile = (bool)dataReader["CreateTriggerFile"];
                     exportConfigurationDetail.FileEncoding = (string)dataReader["FileEncoding"];
                     exportConfigurationDetail.CreateRecord61 = (bool)dataReader["CreateRecord61"];
                     exportConfigurationDetail.FileHeader = (string)dataReader["FileHeaderR01"];
                     exportConfigurationDetail.CashLetterHeader = (string)dataReader["CashLetterHeaderR10"];
                     exportConfigurationDetail.BundleHeader = (string)dataReader["BundleHeaderR20"];
                     exportConfigurationDetail.CashLetterControl = (string)dataReader["CashLetterControlR90"];
                     exportConfigurationDetail.FileControl = (string)dataReader["FileControlR99"];
                     exportConfigurationDetail.InvalidTR = (string)dataReader["InvalidTR"];
                     exportConfigurationDetail.EnableValidation = (bool)dataReader["EnableValidation"];
                     exportConfigurationDetail.MaxImageSize = (int)dataReader["MaxImageSize"];
                     exportConfigurationDetail.MaxBundleSize = (int)dataReader["MaxBundleSize"];
                     // Enum.Parse accepts either a member name or its numeric text, so a stored 2
                     // and a stored member name both parse; anything else throws
                     // ArgumentException.
                     exportConfigurationDetail.BundlingOptions = (BundleOptions)Enum.Parse(typeof(BundleOptions), dataReader["BundlingOptions"].ToString());
                     exportConfigurationDetail.X937Format = (X937ExportFormat)Enum.Parse(typeof(X937ExportFormat), dataReader["X937Format"].ToString());
 
                     // MaxBundleCount, CreateRecord68 and ItemDetailR25 may be NULL and then keep
                     // their initial values.
                     object val = dataReader["MaxBundleCount"];
                     if (val != System.DBNull.Value)
                     {
                         exportConfigurationDetail.MaxBundleCount = (int)val;
                     }
 
                     // Writing into Record68Configuration requires the new detail object to
                     // already hold a Record68Configuration instance.
                     if (dataReader["CreateRecord68"] != DBNull.Value)
                     {
                         exportConfigurationDetail.Record68Configuration.CreateRecord68 = (bool)dataReader["CreateRecord68"];
                     }
 
                     if (dataReader["ItemDetailR25"] != DBNull.Value)
                     {
                         exportConfigurationDetail.ItemDetail = (string)dataReader["ItemDetailR25"];
                     }
 
                     // The Record 68 columns are read only when CreateRecord68 is true; otherwise
                     // those settings keep their initial values even if the row holds stored ones.
                     // Each of them may be NULL, which likewise leaves the initial value.
                     if (exportConfigurationDetail.Record68Configuration.CreateRecord68)
                     {
                         if (dataReader["UserField"] != DBNull.Value)
                         {
                             exportConfigurationDetail.Record68Configuration.UserField = (string)dataReader["UserField"];
                         }
 
                         if (dataReader["OwnerIdIndicator"] != DBNull.Value)
                         {
                             exportConfigurationDetail.Record68Configuration.OwnerIdIndicator = (int)dataReader["OwnerIdIndicator"];
                         }
 
                         if (dataReader["OwnerId"] != DBNull.Value)
                         {
                             exportConfigurationDetail.Record68Configuration.OwnerId = (string)dataReader["OwnerId"];
                         }
 
                         if (dataReader["OwnerIdModifier"] != DBNull.Value)
                         {
                             exportConfigurationDetail.Record68Configuration.OwnerIdModifier = (string)dataReader["OwnerIdModifier"];
                         }
 
                         if (dataReader["RecordFormatType"] != DBNull.Value)
                         {
                             exportConfigurationDetail.Record68Configuration.RecordFormatType = (string)dataReader["RecordFormatType"];
                         }
 
                         if (dataReader["FormatTypeVersion"] != DBNull.Value)
                         {
                             exportConfigurationDetail.Record68Configuration.FormatTypeVersion = (int)dataReader["FormatTypeVersion"];
                         }
 
                         if (dataReader["EnableCouponExport"] != DBNull.Value)
                         {
                             exportConfigurationDetail.Record68Configuration.EnableCouponExport = (bool)dataReader["EnableCouponExport"];
                         }
                     }
                 }
             }
 
             return exportConfigurationDetail;
         }
 
         /// <summary>
         /// Reads the ACH details of one configuration; with no row it returns a new, unfilled
         /// ExportDetailACH. All mapped columns are cast directly and must not be NULL.
         /// </summary>
         private static ExportDetailACH GetExportACHDetails(Guid exportConfigId)
         {
             ExportDetailACH exportDetailACH;
 
             SqlDatabase dg = GetDatabase();
             DbCommand cmd = dg.GetStoredProcCommand("GetExportACHDetails");
             dg.AddInParameter(cmd, "@ExportConfigId", System.Data.DbType.Guid, exportConfigId);
 
             using (IDataReader dataReader = dg.ExecuteReader(cmd))
             {
                 exportDetailACH = new ExportDetailACH();
                 if (dataReader.Read())
                 {
                     exportDetailACH.ExportConfigId = (Guid)dataReader["ExportConfigID"];
                     exportDetailACH.OutputFilePath = (string)dataReader["OutputFilePath"];
                     exportDetailACH.OutputFileMask = (string)dataReader["OutputFileMask"];
                     exportDetailACH.CreateTriggerFile = (bool)dataReader["CreateTriggerFile"];
                     exportDetailACH.ImmediateDestRoutingNumber = (string)dataReader["ImmediateDestRoutingNumber"];
                     exportDetailACH.ImmediateOriginRoutingNumber = (string)dataReader["ImmediateOriginRoutingNumber"];
                     exportDetailACH.ImmediateDestName = (string)dataReader["ImmediateDestName"];
                     exportDetailACH.ImmediateOriginName = (string)dataReader["ImmediateOriginName"];
                     exportDetailACH.ReferenceCode = (string)dataReader["ReferenceCode"];
                     exportDetailACH.CompanyDescriptiveDate = (string)dataReader["CompanyDescriptiveDate"];
                     exportDetailACH.EntryDateOffset = (int)dataReader["EffectiveEntryDateOffset"];
                     exportDetailACH.OriginatingDFIIdentification = (string)dataReader["OriginatingDFIIdentification"];
                 }
             }
             return exportDetailACH;
         }
 
         /// <summary>
         /// Reads the memo-post schedule of one configuration, or returns an unfilled
         /// MemoPostSchedule when there is none. LoadExportConfig stores the result in
         /// MemoPostScheduleInfo, which the add and update paths write back.
         /// </summary>
         private static MemoPostSchedule GetMemoPostSchedule(Guid exportConfigId)
         {
             MemoPostSchedule memoPostSchedule;
 
             SqlDatabase dg = GetDatabase();
             DbCommand cmd = dg.GetStoredProcCommand("GetMemoPostScheduleByExportConfigId");
             dg.AddInParameter(cmd, "@ExportConfigId", System.Data.DbType.Guid, exportConfigId);
 
             using (IDataReader dataReader = dg.ExecuteReader(cmd))
             {
                 memoPostSchedule = new MemoPostSchedule();
                 if (dataReader.Read())
                 {
                     memoPostSchedule.ScheduleId = (Guid)dataReader["ScheduleId"];
                     memoPostSchedule.ExportConfigId = (Guid)dataReader["ExportConfigId"];
                     memoPostSchedule.Description = (string)dataReader["Description"];
                     memoPostSchedule.Interval = (int)dataReader["Interval"];
                     memoPostSchedule.StartTime = (DateTime)dataReader["StartTime"];
                     memoPostSchedule.EndTime = (DateTime)dataReader["EndTime"];
                     memoPostSchedule.Enabled = (bool)dataReader["Enabled"];
                 }
             }
             return memoPostSchedule;
         }
 
         /// <summary>
         /// Writes the memo-post schedule of a new Merchant configuration within the caller's
         /// transaction. MemoPostScheduleInfo must not be null, and its ScheduleId comes from the
         /// object, so the caller supplies it.
         /// </summary>
         private static int AddMemoPostSchedule(ExportConfiguration exportConfiguration, DbTransaction transaction)
         {
             SqlDatabase dg = GetDatabase();
             string cmdText = "UpdateMemoPostSchedule";
             DbCommand cmd = dg.GetStoredProcCommand(cmdText);
 
             dg.AddInParameter(cmd, "@ExportConfigId", System.Data.SqlDbType.UniqueIdentifier, exportConfiguration.ExportConfigId);
             dg.AddInParameter(cmd, "@ScheduleId", System.Data.SqlDbType.UniqueIdentifier, exportConfiguration.MemoPostScheduleInfo.ScheduleId);
             dg.AddInParameter(cmd, "@Description", System.Data.SqlDbType.VarChar, exportConfiguration.MemoPostScheduleInfo.Description);
             dg.AddInParameter(cmd, "@Interval", System.Data.SqlDbType.Int, exportConfiguration.MemoPostScheduleInfo.Interval);
             dg.AddInParameter(cmd, "@StartTime", System.Data.SqlDbType.DateTime, exportConfiguration.MemoPostScheduleInfo.StartTime);
             dg.AddInParameter(cmd, "@EndTime", System.Data.SqlDbType.DateTime, exportConfiguration.MemoPostScheduleInfo.EndTime);
             dg.AddInParameter(cmd, "@Enabled", System.Data.SqlDbType.Bit, exportConfiguration.MemoPostScheduleInfo.Enabled);
 
             return dg.ExecuteNonQuery(cmd, transaction);
         }
 
         /// <summary>
         /// Writes the memo-post schedule during an update, within the caller's transaction, with
         /// the same parameters as the add path; the caller ignores the returned count.
         /// </summary>
         private static int UpdateMemoPostSchedule(ExportConfiguration exportConfiguration, DbTransaction transaction)
         {
             SqlDatabase dg = GetDatabase();
             string cmdText = "UpdateMemoPostSchedule";
             DbCommand cmd = dg.GetStoredProcCommand(cmdText);
 
             dg.AddInParameter(cmd, "@ExportConfigId", System.Data.SqlDbType.UniqueIdentifier, exportConfiguration.ExportConfigId);
             dg.AddInParameter(cmd, "@ScheduleId", System.Data.SqlDbType.UniqueIdentifier, exportConfiguration.MemoPostScheduleInfo.ScheduleId);
             dg.AddInParameter(cmd, "@Description", System.Data.SqlDbType.VarChar, exportConfiguration.MemoPostScheduleInfo.Description);
             dg.AddInParameter(cmd, "@Interval", System.Data.SqlDbType.Int, exportConfiguration.MemoPostScheduleInfo.Interval);
             dg.AddInParameter(cmd, "@StartTime", System.Data.SqlDbType.DateTime, exportConfiguration.MemoPostScheduleInfo.StartTime);
             dg.AddInParameter(cmd, "@EndTime", System.Data.SqlDbType.DateTime, exportConfiguration.MemoPostScheduleInfo.EndTime);
             dg.AddInParameter(cmd, "@Enabled", System.Data.SqlDbType.Bit, exportConfiguration.MemoPostScheduleInfo.Enabled);
 
             return dg.ExecuteNonQuery(cmd, transaction);
         }
 
         /// <summary>
         /// Turns the stored deadline fragment into a list of DateTime values. The fragment is
         /// wrapped in an ArrayOfDateTime root with xsi and xsd declared, the root XmlSerializer
         /// uses for a List of DateTime, and XmlResolver is cleared so nothing external is fetched.
         /// XmlFactory.FromXmlNode builds the result, which is cast to List&lt;DateTime&gt;; an
         /// empty fragment still gives a well-formed document.
         /// </summary>
         private static List<DateTime> LoadDeadlines(string deadlinesXML)
         {
             List<DateTime> deadlines = null;
 
             XmlSerializer xmlser = new XmlSerializer(typeof(List<DateTime>));
             XmlDocument rsDeadlines = new XmlDocument();
             rsDeadlines.XmlResolver = null;
             rsDeadlines.LoadXml(string.Format("<?xml version=\"1.0\"?><{0} xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">{1}</{0}>", "ArrayOfDateTime", deadlinesXML));
             deadlines = (List<DateTime>)(XmlFactory.FromXmlNode(rsDeadlines, typeof(List<DateTime>)));
             return deadlines;
         }
     }
 }
