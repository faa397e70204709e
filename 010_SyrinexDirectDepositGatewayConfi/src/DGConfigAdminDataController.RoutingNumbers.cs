/*
 * Loads and saves an institution's risk review configurations, client export templates and routing
 * numbers, and records and applies merchant moves between groups and institutions, all through
 * stored procedures on the database returned by GetDatabase. Readers map each result row to an
 * object by column name with direct casts and return a list that is empty when no rows match. The
 * Save methods walk a list and act on each object's state (add, modify, delete). Inserts and
 * updates go through the caller's DbTransaction, and the first one that does not affect exactly
 * one row makes the method return false so the caller can roll back. MoveEntryInfo moves a
 * merchant forward or restores it: it snapshots or reloads the entry details, retargets group and
 * ticket settings, remaps account routing numbers between institutions, and persists through
 * MoveMerchant.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Xml;
using System.Xml.Linq;
using System.Linq;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Xml.Serialization;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using Syrinex.EvvaDex;
using Syrinex.Direct.Utility;
using Syrinex.Imaging;

namespace Syrinex.Direct.DepositGateway.Configuration
{
    public partial class DGConfigAdminDataController
    {
        /// <summary>
        /// Returns one RiskReviewConfiguration per row for the institution, or an empty list when
        /// it has none. The plain casts on the Guid and name columns expect non-null values,
        /// because a DBNull in any of them makes the cast throw.
        /// </summary>
        public static List<RiskReviewConfiguration> GetRiskReviewConfigurations(Guid institutionId)
        {
            List<RiskReviewConfiguration> RiskReviewConfigurationList = new List<RiskReviewConfiguration>();

            SqlDatabase db = GetDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("GetRiskReviewConfigurations");
            db.AddInParameter(dbCommand, "@InstitutionId", SqlDbType.UniqueIdentifier, institutionId);

            using (IDataReader reader = db.ExecuteReader(dbCommand))
            {
                while (reader.Read())
                {
                    RiskReviewConfiguration riskReviewConfiguration = new RiskReviewConfiguration();
                    riskReviewConfiguration.RiskReviewConfigurationId = (Guid)reader["RiskReviewConfigurationId"];
                    riskReviewConfiguration.InstitutionId = (Guid)reader["InstitutionId"];
                    riskReviewConfiguration.RiskReviewConfigurationName = (string)reader["RiskReviewConfigurationName"];
                    riskReviewConfiguration.CaptureItemTypeName = (string)reader["CaptureItemTypeName"];
                    // The column is read as decimal and cast to Int64, so any fractional part is
                    // dropped before the Currency is built. The writers below send
                    // AmountThreshold.Value * 100: a Value of 12.34 is stored as 1234, and 1234 is
                    // what this line passes to Currency.
                    riskReviewConfiguration.AmountThreshold = new Currency((Int64)(decimal)reader["AmountThreshold"]);
                    // The writers store the enum as an int, so the column holds a number such as
                    // "3". Enum.Parse accepts a numeric string and yields that value even when it
                    // is a combination rather than a single named member.
                    riskReviewConfiguration.AnalysisTest = (RiskAnalysisType)Enum.Parse(typeof(RiskAnalysisType), reader["AnalysisTests"].ToString());
                    // AnalysisTestInputs is optional, and when the column is null the property
                    // keeps its default.
                    if (reader["AnalysisTestInputs"] != DBNull.Value)
                    {
                        riskReviewConfiguration.AnalysisTestInputs = (string)reader["AnalysisTestInputs"];
                    }
                    RiskReviewConfigurationList.Add(riskReviewConfiguration);
                }
            }
            return RiskReviewConfigurationList;
        }

        /// <summary>
        /// Inserts a configuration under the caller's transaction. The id is taken from the object
        /// as given and is not generated here, and the affected-row count is not returned.
        /// </summary>
        private static void AddRiskReviewConfiguration(RiskReviewConfiguration riskReviewConfig, DbTransaction transaction)
        {
            SqlDatabase db = GetDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("AddRiskReviewConfiguration");
            db.AddInParameter(dbCommand, "@RiskReviewConfigurationId", SqlDbType.UniqueIdentifier, riskReviewConfig.RiskReviewConfigurationId);
            db.AddInParameter(dbCommand, "@InstitutionId", SqlDbType.UniqueIdentifier, riskReviewConfig.InstitutionId);
            db.AddInParameter(dbCommand, "@RiskReviewConfigurationName", SqlDbType.VarChar, riskReviewConfig.RiskReviewConfigurationName);
            db.AddInParameter(dbCommand, "@CaptureItemTypeName", SqlDbType.VarChar, riskReviewConfig.CaptureItemTypeName);
            // Scaled by 100 to match the truncating read in GetRiskReviewConfigurations.
            db.AddInParameter(dbCommand, "@AmountThreshold", SqlDbType.Decimal, (riskReviewConfig.AmountThreshold.Value * 100));
            // The enum is passed as-is to an Int parameter, so its underlying integer value is
            // what gets stored.
            db.AddInParameter(dbCommand, "@AnalysisTests", SqlDbType.Int, riskReviewConfig.AnalysisTest);
            db.AddInParameter(dbCommand, "@AnalysisTestInputs", SqlDbType.Xml, riskReviewConfig.AnalysisTestInputs);

            db.ExecuteNonQuery(dbCommand, transaction);
        }

        /// <summary>
        /// Updates by RiskReviewConfigurationId. InstitutionId is not sent, so this call cannot
        /// move a configuration to another institution.
        /// </summary>
        private static void UpdateRiskReviewConfiguration(RiskReviewConfiguration riskReviewConfig, DbTransaction transaction)
        {
            SqlDatabase db = GetDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("UpdateRiskReviewConfiguration");
            db.AddInParameter(dbCommand, "@RiskReviewConfigurationId", SqlDbType.UniqueIdentifier, riskReviewConfig.RiskReviewConfigurationId);
            db.AddInParameter(dbCommand, "@RiskReviewConfigurationName", SqlDbType.VarChar, riskReviewConfig.RiskReviewConfigurationName);
            db.AddInParameter(dbCommand, "@CaptureItemTypeName", SqlDbType.VarChar, riskReviewConfig.CaptureItemTypeName);
            db.AddInParameter(dbCommand, "@AmountThreshold", SqlDbType.Decimal, (riskReviewConfig.AmountThreshold.Value * 100));
            db.AddInParameter(dbCommand, "@AnalysisTests", SqlDbType.Int, riskReviewConfig.AnalysisTest);
            db.AddInParameter(dbCommand, "@AnalysisTestInputs", SqlDbType.Xml, riskReviewConfig.AnalysisTestInputs);

            db.ExecuteNonQuery(dbCommand, transaction);
        }

        /// <summary>
        /// Deletes by id only, inside the caller's transaction, and no other field of the object is
        /// read.
        /// </summary>
        private static void RemoveRiskReviewConfiguration(RiskReviewConfiguration riskReviewConfig, DbTransaction transaction)
        {
            SqlDatabase db = GetDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("RemoveRiskReviewConfiguration");
            db.AddInParameter(dbCommand, "@RiskReviewConfigurationId", SqlDbType.UniqueIdentifier, riskReviewConfig.RiskReviewConfigurationId);

            db.ExecuteNonQuery(dbCommand, transaction);
        }

        /// <summary>
        /// Parses the text, rebuilds it without namespaces and serializes it again. Malformed XML
        /// makes XElement.Parse throw.
        /// </summary>
        private static string RemoveAllNamespaces(string xmlDocument)
        {
            return RemoveAllNamespaces(XElement.Parse(xmlDocument)).ToString();
        }

        /// <summary>
        /// Rebuilds the tree recursively using only local names. A leaf keeps its text value. An
        /// element with children keeps only its child elements, so attributes and any text mixed in
        /// beside the children are dropped. For example, &lt;a:x xmlns:a="u"
        /// id="1"&gt;&lt;a:y&gt;5&lt;/a:y&gt;&lt;/a:x&gt; becomes
        /// &lt;x&gt;&lt;y&gt;5&lt;/y&gt;&lt;/x&gt;.
        /// </summary>
        private static XElement RemoveAllNamespaces(XElement xmlDocument)
        {
            if (!xmlDocument.HasElements)
            {
                XElement xElement = new XElement(xmlDocument.Name.LocalName);
                xElement.Value = xmlDocument.Value;
                return xElement;
            }
            return new XElement(xmlDocument.Name.LocalName, xmlDocument.Elements().Select(el => RemoveAllNamespaces(el)));
        }

        /// <summary>
        /// Returns the templates for an entity, optionally together with its parent entity, ordered
        /// by the list's default sort.
        /// </summary>
        private static List<ClientExportTemplate> GetClientExportTemplates(Guid entityId, Guid parentEntityId)
        {
            List<ClientExportTemplate> templateList = new List<ClientExportTemplate>();

            SqlDatabase db = GetDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("GetClientExportTemplates");
            db.AddInParameter(dbCommand, "@EntityId", SqlDbType.UniqueIdentifier, entityId);
            // Guid.Empty means "no parent" and is sent as a database NULL rather than as the
            // all-zero Guid.
            if (!parentEntityId.Equals(Guid.Empty))
            {
                db.AddInParameter(dbCommand, "@ParentEntityId", SqlDbType.UniqueIdentifier, parentEntityId);
            }
            else
            {
                db.AddInParameter(dbCommand, "@ParentEntityId", SqlDbType.UniqueIdentifier, DBNull.Value);
            }

            using (IDataReader reader = db.ExecuteReader(dbCommand))
            {
                while (reader.Read())
                {
                    ClientExportTemplate template = new ClientExportTemplate();
                    template.Id = (Guid)reader["Id"];
                    template.Name = (string)reader["Name"];
                    template.EntityId = (Guid)reader["EntityId"];
                    // ExportOptionsType must be set before ReadExportOptions, which is given the
                    // parsed type to decide how to read the options XML.
                    template.ExportOptionsType = (ClientExportOptionsType)Enum.Parse(typeof(ClientExportOptionsType), reader["ClientExportOptionsType"].ToString());
                    template.ReadExportOptions((string)reader["ClientExportOptions"], template.ExportOptionsType);
                    template.ReadExportFields((string)reader["ClientExportFields"]);
                    templateList.Add(template);
                }
            }

            // List.Sort with no comparer relies on ClientExportTemplate's own comparison. It
            // throws if the type provides none.
            templateList.Sort();
            return templateList;
        }

        /// <summary>
        /// Applies each template's pending state. Templates in any other state are skipped, and an
        /// empty list returns true.
        /// </summary>
        private static bool SaveClientExportTemplates(List<ClientExportTemplate> templates, Guid entityId, DbTransaction dbTransaction,Guid grpentityId)
        {
            foreach (ClientExportTemplate template in templates)
            {
                if (template.State == ObjectState.Add)
                {
                    // Only new templates that belong to entityId, or that are not owned by
                    // grpentityId, are inserted. With entityId E and group G, a template whose
                    // EntityId is G is skipped, while one whose EntityId is E or any third id is
                    // inserted under E.
                    if ((template.EntityId == entityId) || (template.EntityId != grpentityId))
                    {
                        if (AddClientExportTemplate(template, entityId, dbTransaction) != 1)
                            return false;
                    }
                }
                else if (template.State == ObjectState.Modify)
                {
                    if (UpdateClientExportTemplate(template, dbTransaction) != 1)
                        return false;
                }
                else if (template.State == ObjectState.Delete)
                {
                    // The delete is not enlisted in dbTransaction and its row count is not
                    // checked, so a failed or missing delete does not make this method return
                    // false.
                    RemoveClientExportTemplate(template);
                }
            }

            return true;
        }

        /// <summary>
        /// Inserts a template and returns the affected-row count, which SaveClientExportTemplates
        /// expects to be 1. The row is written under the entityId argument rather than
        /// template.EntityId, and options and fields are sent as the XML produced by the template's
        /// writers.
        /// </summary>
        private static int AddClientExportTemplate(ClientExportTemplate template, Guid entityId, DbTransaction dbTransaction)
        {
            SqlDatabase db = GetDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("AddClientExportTemplate");
            db.AddInParameter(dbCommand, "@Id", SqlDbType.UniqueIdentifier, template.Id);
            db.AddInParameter(dbCommand, "@Name", SqlDbType.VarChar, template.Name);
            db.AddInParameter(dbCommand, "@EntityId", SqlDbType.UniqueIdentifier, entityId);
            db.AddInParameter(dbCommand, "@ClientExportOptionsType", SqlDbType.Int, template.ExportOptionsType);
            db.AddInParameter(dbCommand, "@ClientExportOptions", SqlDbType.Xml, template.WriteExportOptions());
            db.AddInParameter(dbCommand, "@ClientExportFields", SqlDbType.Xml, template.WriteExportFields());

            return db.ExecuteNonQuery(dbCommand, dbTransaction);
        }

        /// <summary>
        /// Updates by Id and keeps the template's own EntityId. It returns the affected-row count,
        /// which the caller expects to be 1.
        /// </summary>
        private static int UpdateClientExportTemplate(ClientExportTemplate template, DbTransaction dbTransaction)
        {
            SqlDatabase db = GetDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("UpdateClientExportTemplate");
            db.AddInParameter(dbCommand, "@Id", SqlDbType.UniqueIdentifier, template.Id);
            db.AddInParameter(dbCommand, "@Name", SqlDbType.VarChar, template.Name);
            db.AddInParameter(dbCommand, "@EntityId", SqlDbType.UniqueIdentifier, template.EntityId);
            db.AddInParameter(dbCommand, "@ClientExportOptionsType", SqlDbType.Int, template.ExportOptionsType);
            db.AddInParameter(dbCommand, "@ClientExportOptions", SqlDbType.Xml, template.WriteExportOptions());
            db.AddInParameter(dbCommand, "@ClientExportFields", SqlDbType.Xml, template.WriteExportFields());

            return db.ExecuteNonQuery(dbCommand, dbTransaction);
        }

        /// <summary>
        /// Deletes a template by Id only, on its own command without the caller's transaction.
        /// </summary>
        private static void RemoveClientExportTemplate(ClientExportTemplate template)
        {
            SqlDatabase db = GetDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("RemoveClientExportTemplate");
            db.AddInParameter(dbCommand, "@Id", SqlDbType.UniqueIdentifier, template.Id);

            db.ExecuteNonQuery(dbCommand);//no need the passing dbTransaction on delete
        }

        /// <summary>
        /// Loads the institution's routing numbers. Each one starts in ObjectState.None, so
        /// SaveInstitutionRoutingNumbers ignores it until it is marked Add, Modify or Delete.
        /// Description is cast directly and must not be null.
        /// </summary>
        private static List<InstitutionRoutingNumber> GetInstitutionRoutingNumbers(Guid institutionId)
        {
            List<InstitutionRoutingNumber> routingNumbers = new List<InstitutionRoutingNumber>();

            SqlDatabase db = GetDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("GetRoutingNumbersListByInstitution");
            db.AddInParameter(dbCommand, "@InstitutionId", SqlDbType.UniqueIdentifier, institutionId);

            using (IDataReader reader = db.ExecuteReader(dbCommand))
            {
                while (reader.Read())
                {
                    InstitutionRoutingNumber routingNumber = new InstitutionRoutingNumber(ObjectState.None);
                    routingNumber.InstitutionRoutingNumberId = (Guid)reader["InstitutionRoutingNumberId"];
                    routingNumber.RoutingNumber = (string)reader["RoutingNumber"];
                    routingNumber.Description = (string)reader["Description"];
                    routingNumbers.Add(routingNumber);
                }
            }
            return routingNumbers;
        }

        /// <summary>
        /// Applies the pending state of each of the institution's routing numbers. It stops and
        /// returns false at the first insert or update that does not affect exactly one row.
        /// </summary>
        private static bool SaveInstitutionRoutingNumbers(Institution institution, DbTransaction dbTransaction)
        {
            foreach (InstitutionRoutingNumber routingNumber in institution.RoutingNumbers)
            {
                if (routingNumber.ObjectState == ObjectState.Add)
                {
                    // An unset id is replaced with a new Guid before the insert, so the in-memory
                    // object carries the id the row was stored with.
                    if (routingNumber.InstitutionRoutingNumberId.Equals(Guid.Empty))
                        routingNumber.InstitutionRoutingNumberId = Guid.NewGuid();

                    if (AddInstitutionRoutingNumber(routingNumber, institution.InstitutionId, dbTransaction) != 1)
                        return false;
                }
                else if (routingNumber.ObjectState == ObjectState.Modify)
                {
                    // A modified entry with no id is resolved by looking up its institution and
                    // routing number inside the same transaction, so rows inserted earlier in that
                    // transaction are visible.
                    if (routingNumber.InstitutionRoutingNumberId.Equals(Guid.Empty))
                        routingNumber.InstitutionRoutingNumberId = GetRoutingNumberIdByInstitution(institution.InstitutionId, routingNumber.RoutingNumber, dbTransaction);

                    if (UpdateInstitutionRoutingNumber(routingNumber, dbTransaction) != 1)
                        return false;
                }
                else if (routingNumber.ObjectState == ObjectState.Delete)
                {
                    // Deletes run without the transaction and their result is not checked.
                    RemoveInstitutionRoutingNumber(routingNumber);
                }
            }

            return true;
        }

        /// <summary>
        /// Returns the id of the routing number row for an institution and number. When no row
        /// matches, ExecuteScalar yields null, and unboxing null to Guid throws.
        /// </summary>
        private static Guid GetRoutingNumberIdByInstitution(Guid institutionId, string routingNumber, DbTransaction dbTransaction)
        {
            SqlDatabase db = GetDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("GetRoutingNumberIdByInstitution");
            db.AddInParameter(dbCommand, "@InstitutionId", SqlDbType.UniqueIdentifier, institutionId);
            db.AddInParameter(dbCommand, "@RoutingNumber", SqlDbType.VarChar, routingNumber);

            return (Guid)db.ExecuteScalar(dbCommand, dbTransaction);
        }

        /// <summary>
        /// Inserts a routing number under the given institution id and returns the affected-row
        /// count.
        /// </summary>
        private static int AddInstitutionRoutingNumber(InstitutionRoutingNumber routingNumber, Guid institutionId, DbTransaction dbTransaction)
        {
            SqlDatabase db = GetDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("AddInstitutionRoutingNumber");
            db.AddInParameter(dbCommand, "@InstitutionRoutingNumberId", SqlDbType.UniqueIdentifier, routingNumber.InstitutionRoutingNumberId);
            db.AddInParameter(dbCommand, "@RoutingNumber", SqlDbType.VarChar, routingNumber.RoutingNumber);
            db.AddInParameter(dbCommand, "@InstitutionId", SqlDbType.UniqueIdentifier, institutionId);
            db.AddInParameter(dbCommand, "@Description", SqlDbType.VarChar, routingNumber.Description);

            return db.ExecuteNonQuery(dbCommand, dbTransaction);
        }

        /// <summary>
        /// Only the description is sent with the id, so a changed RoutingNumber value on a modified
        /// entry is not written by this call.
        /// </summary>
        private static int UpdateInstitutionRoutingNumber(InstitutionRoutingNumber routingNumber, DbTransaction dbTransaction)
        {
            SqlDatabase db = GetDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("UpdateInstitutionRoutingNumber");
            db.AddInParameter(dbCommand, "@InstitutionRoutingNumberId", SqlDbType.UniqueIdentifier, routingNumber.InstitutionRoutingNumberId);
            db.AddInParameter(dbCommand, "@Description", SqlDbType.VarChar, routingNumber.Description);

            return db.ExecuteNonQuery(dbCommand, dbTransaction);
        }

        /// <summary>
        /// Deletes one routing number by id, without the caller's transaction.
        /// </summary>
        private static void RemoveInstitutionRoutingNumber(InstitutionRoutingNumber routingNumber)
        {
            SqlDatabase db = GetDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("RemoveInstitutionRoutingNumber");
            db.AddInParameter(dbCommand, "@InstitutionRoutingNumberId", SqlDbType.UniqueIdentifier, routingNumber.InstitutionRoutingNumberId);

            db.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Deletes every routing number of the institution inside the transaction and returns how
        /// many rows went, which is 0 when there were none.
        /// </summary>
        private static int RemoveInstitutionRoutingNumbers(Guid institutionId, DbTransaction dbTransaction)
        {
            SqlDatabase db = GetDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("RemoveInstitutionRoutingNumbers");
            db.AddInParameter(dbCommand, "@InstitutionId", SqlDbType.UniqueIdentifier, institutionId);

            return db.ExecuteNonQuery(dbCommand, dbTransaction);
        }

        /// <summary>
        /// Copies each item type's Type from the reference configuration, matched by name. The
        /// lookup result is dereferenced directly, so every name in operatingConfig must resolve in
        /// referenceConfig.
        /// </summary>
        private static void FixItemTypeConfigurationData(ItemTypeConfiguration operatingConfig, ItemTypeConfiguration referenceConfig)
        {
            foreach (CaptureItemType item in operatingConfig.ItemTypeConfig.ItemTypes)
            {
                CaptureItemType referenceItem = referenceConfig.ItemTypeConfig.FindItemTypeByName(item.Name);
                item.Type = referenceItem.Type;
            }
        }

        /// <summary>
        /// Lists the logged entries of one move, filtered by whether it was restored, with entry
        /// details parsed according to entryType.
        /// </summary>
        private static List<MoveListEntry> GetMoveEntryList(int moveId, ConfigObjectType entryType, bool wasRestored)
        {
            List<MoveListEntry> entries = new List<MoveListEntry>();

            SqlDatabase db = GetDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("GetMoveListEntryLogs");
            db.AddInParameter(dbCommand, "@MoveId", SqlDbType.Int, moveId);
            db.AddInParameter(dbCommand, "@WasRestored", SqlDbType.Bit, wasRestored);

            using (IDataReader reader = db.ExecuteReader(dbCommand))
            {
                while (reader.Read())
                {
                    MoveListEntry entry = new MoveListEntry();
                    entry.ListEntryId = (Guid)reader["ListEntryId"];
                    entry.OldName = (string)reader["OldName"];
                    // NewName and ErrorMessage are optional columns, and their properties keep
                    // their defaults when the column is null.
                    if (reader["NewName"] != System.DBNull.Value)
                        entry.NewName = (string)reader["NewName"];
                    entry.WasMoved = (bool)reader["WasMoved"];
                    // The details can come back null, which is why the clear below is guarded.
                    entry.Details = MoveListEntry.ReadDetailsFromXml((string)reader["Details"], entryType);
                    // Account lists are emptied, so entries returned here never carry account
                    // data. GetMoveEntryDetails is the path that returns the full details.
                    if (entry.Details != null)
                        entry.Details.Accounts.Clear();
                    if (reader["ErrorMessage"] != System.DBNull.Value)
                        entry.ErrorMessage = (string)reader["ErrorMessage"];

                    entries.Add(entry);
                }
            }

            return entries;
        }

        /// <summary>
        /// Fetches the stored details XML of one entry of a move for restoration. ExecuteScalar
        /// returning null (no row) makes ToString throw, and a DBNull becomes an empty string.
        /// </summary>
        private static MoveListEntryDetails GetMoveEntryDetails(int moveId, Guid entryId, ConfigObjectType listEntryType)
        {
            MoveListEntryDetails details = null;
            SqlDatabase db = GetDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("GetMoveListEntryDetails");
            db.AddInParameter(dbCommand, "@ListEntryId", SqlDbType.UniqueIdentifier, entryId);
            db.AddInParameter(dbCommand, "@MoveId", SqlDbType.Int, moveId);
            string xml = ((object)db.ExecuteScalar(dbCommand)).ToString();
            // Only merchant entries are parsed. Any other entry type, or a parse that yields null,
            // ends in the exception below.
            if (listEntryType == ConfigObjectType.Merchant)
            {
                details = MoveListEntry.ReadDetailsFromXml(xml, listEntryType);
            }
            if (details == null)
            {
                throw new Exception("Unable to retrieve Move List Entry Details for restoration.");
            }
            return details;
        }

        private static int AddMoveLog(MoveLog log, DbTransaction dbTransaction)
        {
            SqlDatabase db = GetDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("AddMoveLog");
            // The size 4 matches an int, the type of the output parameter.
            db.AddOutParameter(dbCommand, "@MoveId", SqlDbType.Int, 4);
            db.AddInParameter(dbCommand, "@ListEntryType", SqlDbType.Int, (int)log.ListEntryType);
            db.AddInParameter(dbCommand, "@SourceInstitutionName", SqlDbType.VarChar, log.SourceInstitutionName);
            db.AddInParameter(dbCommand, "@SourceGroupName", SqlDbType.VarChar, log.SourceGroupName);
            db.AddInParameter(dbCommand, "@DestinationInstitutionName", SqlDbType.VarChar, log.DestinationInstitutionName);
            db.AddInParameter(dbCommand, "@DestinationGroupName", SqlDbType.VarChar, log.DestinationGroupName);
            db.AddInParameter(dbCommand, "@Details", SqlDbType.Xml, log.WriteDetailsToXml(log.ListEntryType));
            db.ExecuteNonQuery(dbCommand, dbTransaction);

            // Output parameter values are only available after ExecuteNonQuery has run, which is
            // why this read comes after it.
            return (int)dbCommand.Parameters["@MoveId"].Value;
        }

        /// <summary>
        /// Applies a merchant move when isRestored is false, or undoes it when true, and returns
        /// the combined result of the save calls. For any ListEntryType other than Merchant nothing
        /// happens and false is returned.
        /// </summary>
        private static bool MoveEntryInfo(MoveLog moveInfo, string userName, bool isRestored, SqlDatabase db, DbTransaction dbTransaction)
        {
            bool retval = false;
            
            if (moveInfo.ListEntryType == ConfigObjectType.Merchant)
            {
                // moveInfo.Details must be MerchantMoveDetails. Otherwise the as-cast gives null,
                // which is dereferenced below. Only the first entry of EntryList is processed, so
                // the list must not be empty.
                MerchantMoveDetails moveData = moveInfo.Details as MerchantMoveDetails;
                MoveListEntry entry = moveInfo.EntryList[0];
                Merchant merchant = GetMerchant(entry.ListEntryId);
                // On a forward move, the merchant's current accounts, number, ticket types and
                // account field are captured into entry.Details, so that a later restore can put
                // them back from the stored log.
                if (!isRestored)
                {
                    entry.Details = new MoveListEntryDetails();
                    // The third argument to GetMerchantUserAccounts is true only for the
                    // DontMigrateAccountInformation option.
                    if (moveData.AccountConversionOption == AccountConversionOption.DontMigrateAccountInformation)
                        entry.Details.Accounts = GetMerchantUserAccounts(merchant.MerchantId, merchant.Accounts, true);
                    else
                        entry.Details.Accounts = GetMerchantUserAccounts(merchant.MerchantId, merchant.Accounts, false);

                    entry.Details.MerchantNumber = merchant.MerchantNumber.ToString();
                    entry.Details.VirtualDepositTicketType = merchant.DepositTicketItemTypeName;
                    entry.Details.VirtualBatchTicketType = merchant.BatchTicketItemTypeName;
                    entry.Details.AccountField = merchant.DepositTicketAccountField;
                }
                else
                {
                    // On a restore, the snapshot taken during the forward move is read back from
                    // the log, keyed by move id and entry id.
                    entry.Details = GetMoveEntryDetails(moveInfo.MoveId, entry.ListEntryId, moveInfo.ListEntryType);
                }

                // A restore puts back the source group and the snapshotted ticket settings. The
                // display name returns to OldName only when the move had supplied a non-empty
                // NewName.
                if (isRestored)
                {
                    if (entry.NewName != string.Empty)
                        merchant.DisplayName = entry.OldName;
                    merchant.MerchantGroupId = moveData.SourceGroupId;
                    merchant.DepositTicketItemTypeName = entry.Details.VirtualDepositTicketType;
                    merchant.BatchTicketItemTypeName = entry.Details.VirtualBatchTicketType;
                    merchant.DepositTicketAccountField = entry.Details.AccountField;
                }
                else
                {
                    // A forward move renames the merchant only when a non-empty NewName was given,
                    // and takes its group and ticket settings from the move request.
                    if (entry.NewName != string.Empty)
                        merchant.DisplayName = entry.NewName;
                    merchant.MerchantGroupId = moveData.DestinationGroupId;
                    merchant.DepositTicketItemTypeName = moveData.VirtualDepositTicketType;
                    merchant.BatchTicketItemTypeName = moveData.VirtualBatchTicketType;
                    merchant.DepositTicketAccountField = moveData.AccountField;
                }

                // AssignNewAccountInformation: a forward move points every account at the chosen
                // routing number and overwrites TranCode and Serial unless they hold the "Keep
                // Existing" marker.
                if (moveData.AccountConversionOption == AccountConversionOption.AssignNewAccountInformation)
                {
                    if (!isRestored)
                    {
                        foreach (MerchantAccount account in merchant.Accounts)
                        {
                            account.InstitutionRoutingNumberId = moveData.RoutingNumber.InstitutionRoutingNumberId;
                            if (!moveData.TranCode.Equals("Keep Existing"))
                                account.TranCode = moveData.TranCode;
                            if (!moveData.Serial.Equals("Keep Existing"))
                                account.Serial = moveData.Serial;

                            account.State = ObjectState.Modify;
                        }
                    }
                    else
                    {
                        // Restoring assigned accounts: each snapshotted account's routing number
                        // id must still exist in the source institution, or the restore throws.
                        // The merchant account with the same AccountId gets the snapshot's routing
                        // id, TranCode and Serial back, and snapshot accounts with no match are
                        // skipped.
                        Institution refInstitution = GetInstitution(moveData.SourceInstitutionId);
                        foreach (MerchantUserAccount account in entry.Details.Accounts)
                        {
                            InstitutionRoutingNumber refRouting = null;
                            MerchantAccount newMerchantAccount = null;
                            foreach (InstitutionRoutingNumber routing in refInstitution.RoutingNumbers)
                            {
                                if (routing.InstitutionRoutingNumberId.Equals(account.InstitutionRoutingNumberId))
                                {
                                    refRouting = routing;
                                    break;
                                }
                            }
                            if(refRouting == null)
                                throw new Exception("The original routing number does not exist in the source institution.");
                            foreach (MerchantAccount mercAccount in merchant.Accounts)
                            {
                                if (mercAccount.AccountId.Equals(account.AccountId))
                                {
                                    newMerchantAccount = mercAccount;
                                    break;
                                }
                            }
                            if (newMerchantAccount != null)
                            {
                                newMerchantAccount.InstitutionRoutingNumberId = account.InstitutionRoutingNumberId;
                                newMerchantAccount.TranCode = account.TranCode;
                                newMerchantAccount.Serial = account.Serial;
                                newMerchantAccount.State = ObjectState.Modify;
                            }
                        }
                    }
                }
                else if (moveData.AccountConversionOption == AccountConversionOption.MigrateAccountInformation)
                {
                    // MigrateAccountInformation: on a restore the roles swap, so routing ids are
                    // resolved in the destination institution and matched against the source.
                    Institution refInstitution = null;  // This deals with cloning the merchant
                                                         // and migrating accounts to other 
                                                         // institutions.

                    Institution destInstitution = null;
                    if (isRestored)
                    {
                        refInstitution = GetInstitution(moveData.DestinationInstitutionId);
                        destInstitution = GetInstitution(moveData.SourceInstitutionId);
                    }
                    else
                    {
                        refInstitution = GetInstitution(moveData.SourceInstitutionId);
                        destInstitution = GetInstitution(moveData.DestinationInstitutionId);
                    }

                    // Each account's routing id is resolved to its routing number text in the
                    // reference institution, and then a routing number with the same text is
                    // looked up in the other institution. For example, if the account points at id
                    // A whose number is "X" and the other institution has id B with "X", the
                    // account is repointed to B.
                    foreach (MerchantAccount account in merchant.Accounts)
                    {
                        InstitutionRoutingNumber refRouting = null;
                        foreach (InstitutionRoutingNumber routing in refInstitution.RoutingNumbers)
                        {
                            if (routing.InstitutionRoutingNumberId.Equals(account.InstitutionRoutingNumberId))
                            {
                                refRouting = routing;
                                break;
                            }
                        }
                        if (refRouting == null)
                        {
                            throw new Exception("Error in retrieving source institution's RoutingNumber Information");
                        }
                        InstitutionRoutingNumber matchingRouting = null;
                        foreach (InstitutionRoutingNumber routing in destInstitution.RoutingNumbers)
                        {
                            if (refRouting.RoutingNumber.Equals(routing.RoutingNumber))
                            {
                                matchingRouting = routing;
                                break;
                            }
                        }
                        // If there are no matching routing numbers then we need to 
                        // create a new one with the original Merchant Account Information
                        if (matchingRouting == null)
                        {
                            matchingRouting = new InstitutionRoutingNumber();
                            matchingRouting.InstitutionRoutingNumberId = Guid.NewGuid();
                            matchingRouting.RoutingNumber = refRouting.RoutingNumber;
                            matchingRouting.Description = refRouting.Description;
                            matchingRouting.ObjectState = ObjectState.Add;
                            // A failed insert makes the method return false, leaving the open
                            // transaction for the caller to roll back.
                            if (AddInstitutionRoutingNumber(matchingRouting, destInstitution.InstitutionId, dbTransaction) != 1)
                                return false;
                            // Adding the new row to the in-memory list lets later accounts with
                            // the same routing number match it instead of inserting another row.
                            destInstitution.RoutingNumbers.Add(matchingRouting);
                        }
                        // Collect the new merchant account information.
                        account.InstitutionRoutingNumberId = matchingRouting.InstitutionRoutingNumberId;
                        // The "Keep Existing" marker leaves the account's current TranCode or
                        // Serial unchanged. Any other value replaces it.
                        if (!moveData.TranCode.Equals("Keep Existing"))
                            account.TranCode = moveData.TranCode;

                        if (!moveData.Serial.Equals("Keep Existing"))
                            account.Serial = moveData.Serial;

                        account.State = ObjectState.Modify;
                    }
                }
                else if (isRestored)
                {
                    // Remaining options on restore: each snapshotted account's routing id must
                    // exist in the source institution, or the restore throws. The merchant's
                    // accounts are then replaced by those rebuilt from the snapshot.
                    Institution destInstitution = GetInstitution(moveData.SourceInstitutionId);
                    foreach (MerchantAccount account in entry.Details.Accounts)
                    {
                        InstitutionRoutingNumber refRouting = null;
                        foreach (InstitutionRoutingNumber routing in destInstitution.RoutingNumbers)
                        {
                            if (routing.InstitutionRoutingNumberId.Equals(account.InstitutionRoutingNumberId))
                            {
                                refRouting = routing;
                                break;
                            }
                        }
                        if (refRouting == null)
                        {
                            throw new Exception("Routing Number associated with account does not exist in parent Institution.");
                        }
                        account.State = ObjectState.Modify;
                    }
                    merchant.Accounts = entry.Details.GetMerchantAccounts();
                }
                else
                {
                    // Simply remove the accounts from the destination 
                    // merchant. This is only in the case of cloning
                    // with original access information.
                    foreach (MerchantAccount account in merchant.Accounts)
                    {
                        // Remaining options on a forward move: every current account is marked for
                        // deletion when the merchant is saved.
                        account.State = ObjectState.Delete;
                    }
                }

                // The changelog text is built from the move and its direction before the merchant
                // is saved.
                merchant.ModifiedData = BuildMoveChangelogMessage(moveInfo, isRestored);
                // retval is OR-ed, so the method returns true when either MoveMerchant or the
                // user-account update below returns true.
                retval |= MoveMerchant(merchant, userName, db, dbTransaction);
                if (moveData.AccountConversionOption == AccountConversionOption.DontMigrateAccountInformation
                    && isRestored)
                {
                    // For DontMigrateAccountInformation on restore, the user accounts captured in
                    // the snapshot are written back within the same transaction.
                    retval |= UpdateMerchantUserAccounts(merchant.MerchantId, entry.Details.Accounts, dbTransaction);
                }
            }
            return retval;
        }
    }
}
