/*
 * Static data-access methods that call named SQL Server stored procedures through the SqlDatabase
 * returned by GetDatabase. They cover merchant user devices and geolocation properties, client
 * scanner and location lookups, sequence prefixes, country and reject-reason lists, merchant
 * searches, and a merchant account update that runs in a transaction. Each method builds a
 * command, adds its parameters and then does one of three things: reads only the first row, maps
 * every row into a LightWeightConfigObject, or runs a non-query. Readers are disposed by using
 * blocks. FindMerchants dispatches to the private search helpers, and the name-list methods reuse
 * the object-list methods.
 */
namespace Syrinex.Direct.DepositGateway.Configuration
{
    using Syrinex.Direct.Utility;
    using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using System.Xml;
    using System.Xml.Serialization;

    public partial class DGConfigAdminDataController
    {
        /// <summary>
        /// Records the scanner id and host used by a client at a merchant location. lastAccessed is
        /// always sent as SQL NULL, so any timestamp is left to the procedure. The method returns
        /// the int in column 0 of the first row the procedure yields, or -1 when it yields no row.
        /// </summary>
        public static int InsertOrUpdateMerchantUserDevice(Guid clientId, Guid merchantLocationId, Guid scannerId, string scannerHost)
        {
            var db = GetDatabase();
            var dbCommand = db.GetStoredProcCommand("InsertOrUpdateMerchantUserDevice");
            db.AddInParameter(dbCommand, "clientId", DbType.Guid, clientId);
            db.AddInParameter(dbCommand, "merchantLocationId", DbType.Guid, merchantLocationId);
            db.AddInParameter(dbCommand, "scannerId", DbType.Guid, scannerId);
            db.AddInParameter(dbCommand, "scannerHost", DbType.String, scannerHost);
            // DBNull.Value sends the parameter explicitly as SQL NULL rather than leaving it
            // without a value.
            db.AddInParameter(dbCommand, "lastAccessed", DbType.DateTime, DBNull.Value);
            int result = -1;
            using (IDataReader reader = db.ExecuteReader(dbCommand))
            {
                // Only the first row is read; any further rows or result sets are ignored when the
                // reader is disposed.
                if (reader.Read())
                {
                    result = reader.GetInt32(0);
                }
            }
            return result;
        }

        /// <summary>
        /// Stores a geolocation string on a merchant for a given user through the generic
        /// users-property procedure. It is stored as the property named "Geolocation", with
        /// MerchantEntity as the entity type and merchantId as the entity id. The same
        /// first-column-or-minus-one result rule applies as in the device method above.
        /// </summary>
        public static int InsertOrUpdateMerchantUserGeolocation(Guid merchantId, string merchantUserGeolocation, string userName)
        {
            var db = GetDatabase();
            var dbCommand = db.GetStoredProcCommand("InsertUpdateUsersPropertyDetails");
            db.AddInParameter(dbCommand, "EntityType", DbType.String, MerchantEntity);
            db.AddInParameter(dbCommand, "EntityId", DbType.Guid, merchantId);
            db.AddInParameter(dbCommand, "UserName", DbType.String, userName);
            // The property name is fixed here, so every geolocation written by this method lands
            // under the same key for the merchant and user.
            db.AddInParameter(dbCommand, "PropertyName", DbType.String, "Geolocation");
            db.AddInParameter(dbCommand, "PropertyValue", DbType.String, merchantUserGeolocation);
            int result = -1;
            using (IDataReader reader = db.ExecuteReader(dbCommand))
            {
                if (reader.Read())
                {
                    result = reader.GetInt32(0);
                }
            }
            return result;
        }

        /// <summary>
        /// Stores a default geolocation keyed by a source name and user name instead of a merchant
        /// id. It returns column 0 of the first row, or -1 when the procedure returns no row.
        /// </summary>
        public static int InsertUserDefaultGeolocation(string sourceName, string merchantUserGeolocation, string userName)
        {
            var db = GetDatabase();
            var dbCommand = db.GetStoredProcCommand("InsertUserDefaultGeolocation");
            db.AddInParameter(dbCommand, "SourceName", DbType.String, sourceName);
            db.AddInParameter(dbCommand, "UserName", DbType.String, userName);
            db.AddInParameter(dbCommand, "PropertyValue", DbType.String, merchantUserGeolocation);
            int result = -1;
            using (IDataReader reader = db.ExecuteReader(dbCommand))
            {
                if (reader.Read())
                {
                    result = reader.GetInt32(0);
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the Geolocation column of the first row for the user, or an empty string when no
        /// row comes back. The direct cast to string throws InvalidCastException if that column is
        /// DBNull.
        /// </summary>
        public static string GetMerchantUserGeolocationByUserName(string userName)
        {
            string result = string.Empty;
            var db = GetDatabase();
            var dbCommand = db.GetStoredProcCommand("GetMerchantUserGeolocationByUserName");
            // This overload takes a SqlDbType rather than a DbType, which SqlDatabase's
            // AddInParameter accepts.
            db.AddInParameter(dbCommand, "@Username", SqlDbType.VarChar, userName);
            using (IDataReader reader = db.ExecuteReader(dbCommand))
            {
                if (reader.Read())
                {
                    result = (string)reader["Geolocation"];
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the value reported by ExecuteNonQuery, which is the number of rows SQL Server
        /// reports as affected. It is -1 when the procedure reports no count.
        /// </summary>
        public static int MigrateMerchantUserDevice(Guid clientId)
        {
            var db = GetDatabase();
            var dbCommand = db.GetStoredProcCommand("MigrateMerchantUserDevice");
            db.AddInParameter(dbCommand, "existingClientId", DbType.Guid, clientId);
            return db.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Nothing is returned, so callers cannot tell a client that had devices from one that had
        /// none.
        /// </summary>
        public static void RemoveMerchantUserDevicesByClientId(Guid clientId)
        {
            var db = GetDatabase();
            var dbCommand = db.GetStoredProcCommand("RemoveMerchantUserDevicesByClientId");
            db.AddInParameter(dbCommand, "@ClientId", DbType.Guid, clientId);
            db.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// EntityId is always sent as SQL NULL, so the call identifies the rows only by user name.
        /// Unlike EntityId, a null or omitted userName is passed through as a plain null rather
        /// than DBNull.Value.
        /// </summary>
        public static void RemoveUsersPropertyDetailsByUserName(string userName = null)
        {
            var db = GetDatabase();
            var dbCommand = db.GetStoredProcCommand("RemoveUsersPropertyDetailsByUserName");
            db.AddInParameter(dbCommand, "@EntityId", SqlDbType.UniqueIdentifier, DBNull.Value);
            db.AddInParameter(dbCommand, "@UserName", SqlDbType.NVarChar, userName);
            db.ExecuteNonQuery(dbCommand);
        }
        
        /// <summary>
        /// Looks up the client's scanner in two steps: GetClientScannerId yields a scanner id in
        /// column 0 of the first row, then GetScanner loads the full Scanner. The method throws a
        /// general Exception when there is no row or GetScanner returns null, so it never returns
        /// null.
        /// </summary>
        public static Scanner GetClientScanner(Guid clientId)
        {
            Scanner scanner = null;
            SqlDatabase db = GetDatabase();
            DbCommand deviceCommand = db.GetStoredProcCommand("GetClientScannerId");
            db.AddInParameter(deviceCommand, "ClientID", DbType.Guid, clientId);
            using (IDataReader reader = db.ExecuteReader(deviceCommand))
            {
                if (reader.Read())
                {
                    // GetScanner runs while this reader is still open; the reader is disposed only
                    // after it returns.
                    scanner = GetScanner(reader.GetGuid(0));
                }
            }
            if (scanner == null)
            {
                throw new Exception("could not retrieve client scanner");
            }
            return scanner;
        }

        /// <summary>
        /// Uses the same two-step pattern as GetClientScanner: a location id comes from
        /// GetClientLocationId, then GetMerchantLocation loads the object. It throws instead of
        /// returning null when either step yields nothing.
        /// </summary>
        public static MerchantLocation GetClientLocation(Guid clientId)
        {
            MerchantLocation location = null;
            SqlDatabase db = GetDatabase();
            DbCommand deviceCommand = db.GetStoredProcCommand("GetClientLocationId");
            db.AddInParameter(deviceCommand, "ClientID", DbType.Guid, clientId);
            using (IDataReader reader = db.ExecuteReader(deviceCommand))
            {
                if (reader.Read())
                {
                    // The location is loaded while the outer reader is still open, as in the
                    // scanner lookup.
                    location = GetMerchantLocation(reader.GetGuid(0));
                }
            }
            if (location == null)
            {
                throw new Exception("could not retrieve client location");
            }
            return location;
        }

        /// <summary>
        /// Returns the merchant-level sequence prefix from column 0 of the first row. -1 is the
        /// only sign that the procedure returned no row for the client.
        /// </summary>
        public static int GetMerchantClientSequencePrefix(Guid clientId)
        {
            SqlDatabase db = GetDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("GetMerchantClientSequencePrefix");
            db.AddInParameter(dbCommand, "ClientID", DbType.Guid, clientId);
            int result = -1;
            using (IDataReader reader = db.ExecuteReader(dbCommand))
            {
                if (reader.Read())
                {
                    result = reader.GetInt32(0);
                }
            }
            return result;
        }

        /// <summary>
        /// This is the branch-level counterpart of GetMerchantClientSequencePrefix, with the same
        /// -1 result when no row is returned.
        /// </summary>
        public static int GetBranchClientSequencePrefix(Guid clientId)
        {
            SqlDatabase db = GetDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("GetBranchClientSequencePrefix");
            db.AddInParameter(dbCommand, "ClientID", DbType.Guid, clientId);
            int result = -1;
            using (IDataReader reader = db.ExecuteReader(dbCommand))
            {
                if (reader.Read())
                {
                    result = reader.GetInt32(0);
                }
            }
            return result;
        }

        /// <summary>
        /// Builds a country pick list. For a row with Code "AB", CountryCode "12" and DisplayName
        /// "Sample", Name becomes "(AB)+12" and DisplayName becomes "Sample (12)". Id and
        /// ConfigType stay at their defaults.
        /// </summary>
        public static List<LightWeightConfigObject> GetCountriesData()
        {
            List<LightWeightConfigObject> CountryData = new List<LightWeightConfigObject>();

            SqlDatabase db = GetDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("GetCountriesData");
            using (IDataReader reader = db.ExecuteReader(dbCommand))
            {
                while (reader.Read())
                {
                    LightWeightConfigObject country = new LightWeightConfigObject();
                    // ToString on a DBNull column gives an empty string, so a null Code or
                    // CountryCode yields "()+" pieces rather than an exception.
                    country.Name = "(" + reader["Code"].ToString() + ")+" + reader["CountryCode"].ToString();
                    // DisplayName is cast directly, so a null DisplayName column throws
                    // InvalidCastException.
                    country.DisplayName = (string)reader["DisplayName"] + " (" + reader["CountryCode"].ToString() + ")";
                    CountryData.Add(country);
                }
            }

            return CountryData;
        }

        /// <summary>
        /// Values other than TaxId and DisplayName return an empty list without touching the
        /// database.
        /// </summary>
        public static List<LightWeightConfigObject> FindMerchants(MerchantSearchField searchField, string searchValue)
        {
            switch (searchField)
            {
                case MerchantSearchField.TaxId:
                    return FindMerchantsByTaxId(searchValue);
                case MerchantSearchField.DisplayName:
                    return FindMerchantsByDisplayName(searchValue);
                default:
                    return new List<LightWeightConfigObject>();
            }
        }

        /// <summary>
        /// Every column is cast directly, so a null in FIRejectReasonId, Name or DisplayName throws
        /// while the list is being built.
        /// </summary>
        public static List<LightWeightConfigObject> GetFIRejectReasons()
        {
            List<LightWeightConfigObject> rejectReasons = new List<LightWeightConfigObject>();

            SqlDatabase db = GetDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("GetFIRejectReasons");
            using (IDataReader reader = db.ExecuteReader(dbCommand))
            {
                while (reader.Read())
                {
                    LightWeightConfigObject rejectReason = new LightWeightConfigObject();
                    rejectReason.Id = (Guid)reader["FIRejectReasonId"];
                    rejectReason.Name = (string)reader["Name"];
                    rejectReason.DisplayName = (string)reader["DisplayName"];
                    rejectReason.ConfigType = ConfigObjectType.FIRejectReason;
                    rejectReasons.Add(rejectReason);
                }
            }

            return rejectReasons;
        }

        /// <summary>
        /// Opens its own connection and transaction, updates the merchant's accounts through the
        /// overload that takes them, then writes a Modify change-log entry in the same transaction,
        /// so the update and the log entry commit or roll back together. It returns true after
        /// commit and false when any exception occurs inside the try block; the exception itself is
        /// not rethrown.
        /// </summary>
        public static bool UpdateMerchantAccounts(Merchant merchant, string userName)
        {
            bool result = false;

            SqlDatabase db = GetDatabase();
            DbConnection database = db.CreateConnection();
            database.Open();
            // The transaction belongs to this connection, and both the account update and the
            // change-log write receive it so they join the same unit of work.
            DbTransaction transaction = database.BeginTransaction();

            try
            {
                // ChangeOrigin.MerchantWebClient is passed here and again to the log entry, so the
                // update and its log record carry the same origin.
                UpdateMerchantAccounts(merchant, db, transaction, ChangeOrigin.MerchantWebClient);
            
                // The entry records the user name, merchant id and display name, and
                // merchant.ModifiedData as the changed data.
                ConfigurationChangeLogEntry entry = new ConfigurationChangeLogEntry(userName, ConfigObjectType.Merchant, merchant.MerchantId, merchant.DisplayName, OperationType.Modify, merchant.ModifiedData, ChangeOrigin.MerchantWebClient);
                result |= AddConfigurationChangeLog(entry, transaction);

                // Commit happens only after both writes succeed, and the connection is closed
                // after the commit.
                transaction.Commit();
                database.Close();
                return true;
            }
            catch (Exception)
            {
                // Rollback discards both the account update and any change-log row written before
                // the failure.
                transaction.Rollback();
                database.Close();
                return false;
            }
        }

        /// <summary>
        /// Searches by tax id; Name is filled from the procedure's Name column.
        /// </summary>
        private static List<LightWeightConfigObject> FindMerchantsByTaxId(string searchValue)
        {
            List<LightWeightConfigObject> merchantList = new List<LightWeightConfigObject>();

            SqlDatabase db = GetDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("FindMerchantListByTaxId");
            db.AddInParameter(dbCommand, "@TaxId", SqlDbType.VarChar, searchValue);
            using (IDataReader reader = db.ExecuteReader(dbCommand))
            {
                while (reader.Read())
                {
                    LightWeightConfigObject merchant = new LightWeightConfigObject();
                    merchant.Id = (Guid)reader["MerchantId"];
                    merchant.Name = (string)reader["Name"];
                    merchant.ConfigType = ConfigObjectType.Merchant;
                    merchantList.Add(merchant);
                }
            }

            return merchantList;
        }

        /// <summary>
        /// Name is filled from the DisplayName column, so results of this search carry display
        /// names in Name.
        /// </summary>
        private static List<LightWeightConfigObject> FindMerchantsByDisplayName(string searchValue)
        {
            List<LightWeightConfigObject> merchantList = new List<LightWeightConfigObject>();

            SqlDatabase db = GetDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("FindMerchantListByDisplayName");
            db.AddInParameter(dbCommand, "@DisplayName", SqlDbType.VarChar, searchValue);
            using (IDataReader reader = db.ExecuteReader(dbCommand))
            {
                while (reader.Read())
                {
                    LightWeightConfigObject merchant = new LightWeightConfigObject();
                    merchant.Id = (Guid)reader["MerchantId"];
                    merchant.Name = (string)reader["DisplayName"];
                    merchant.ConfigType = ConfigObjectType.Merchant;
                    merchantList.Add(merchant);
                }
            }

            return merchantList;
        }

        /// <summary>
        /// Narrows the display-name search to one institution; Name again holds the DisplayName
        /// column.
        /// </summary>
        public static List<LightWeightConfigObject> FindMerchantsByDisplayNameAndInstitution(string displayName, Guid institutionId)
        {
            List<LightWeightConfigObject> merchantList = new List<LightWeightConfigObject>();

            SqlDatabase db = GetDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("FindMerchantListByDisplayNameAndInstitution");
            db.AddInParameter(dbCommand, "@DisplayName", SqlDbType.VarChar, displayName);
            db.AddInParameter(dbCommand, "@InstitutionId", SqlDbType.UniqueIdentifier, institutionId);
            using (IDataReader reader = db.ExecuteReader(dbCommand))
            {
                while (reader.Read())
                {
                    LightWeightConfigObject merchant = new LightWeightConfigObject();
                    merchant.Id = (Guid)reader["MerchantId"];
                    merchant.Name = (string)reader["DisplayName"];
                    merchant.ConfigType = ConfigObjectType.Merchant;
                    merchantList.Add(merchant);
                }
            }

            return merchantList;
        }

        /// <summary>
        /// Matches a merchant number within one institution; results are mapped the same way as the
        /// display-name searches.
        /// </summary>
        public static List<LightWeightConfigObject> FindMerchantsByMerchantNumberAndInstitution(int merchantNumber, Guid institutionId)
        {
            List<LightWeightConfigObject> merchantList = new List<LightWeightConfigObject>();

            SqlDatabase db = GetDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("FindMerchantListByMerchantNumberAndInstitution");
            db.AddInParameter(dbCommand, "@MerchantNumber", SqlDbType.Int, merchantNumber);
            db.AddInParameter(dbCommand, "@InstitutionId", SqlDbType.UniqueIdentifier, institutionId);
            using (IDataReader reader = db.ExecuteReader(dbCommand))
            {
                while (reader.Read())
                {
                    LightWeightConfigObject merchant = new LightWeightConfigObject();
                    merchant.Id = (Guid)reader["MerchantId"];
                    merchant.Name = (string)reader["DisplayName"];
                    merchant.ConfigType = ConfigObjectType.Merchant;
                    merchantList.Add(merchant);
                }
            }

            return merchantList;
        }

        /// <summary>
        /// Matches a merchant number across all institutions, with Name taken from DisplayName.
        /// </summary>
        public static List<LightWeightConfigObject> FindMerchantsByMerchantNumber(int merchantNumber)
        {
            List<LightWeightConfigObject> merchantList = new List<LightWeightConfigObject>();

            SqlDatabase db = GetDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("FindMerchantListByMerchantNumber");
            db.AddInParameter(dbCommand, "@MerchantNumber", SqlDbType.Int, merchantNumber);
            using (IDataReader reader = db.ExecuteReader(dbCommand))
            {
                while (reader.Read())
                {
                    LightWeightConfigObject merchant = new LightWeightConfigObject();
                    merchant.Id = (Guid)reader["MerchantId"];
                    merchant.Name = (string)reader["DisplayName"];
                    merchant.ConfigType = ConfigObjectType.Merchant;
                    merchantList.Add(merchant);
                }
            }

            return merchantList;
        }

        /// <summary>
        /// Packs the names into one XML string so a single procedure call can match them all. For
        /// ["A","B"] the parameter is
        /// "&lt;Names&gt;&lt;Name&gt;A&lt;/Name&gt;&lt;Name&gt;B&lt;/Name&gt;&lt;/Names&gt;", and
        /// an empty list sends only the empty root element.
        /// </summary>
        public static List<LightWeightConfigObject> GetMerchantsByNames(List<string> names)
        {
            XmlDocument xmlDoc = new XmlDocument();
            XmlElement xmlElem = xmlDoc.CreateElement("", "Names", "");
            xmlDoc.AppendChild(xmlElem);
            XmlElement xmlNameElem;
            XmlText xmlText;
            foreach (string item in names)
            {
                xmlNameElem = xmlDoc.CreateElement("", "Name", "");
                // CreateTextNode escapes characters such as & and <, so names containing them
                // still produce well-formed XML.
                xmlText = xmlDoc.CreateTextNode(item);
                xmlNameElem.AppendChild(xmlText);
                xmlElem.AppendChild(xmlNameElem);
            }

            List<LightWeightConfigObject> merchantList = new List<LightWeightConfigObject>();

            SqlDatabase db = GetDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("GetMerchantListByNames");
            // InnerXml serializes the whole document, root included, into the single VarChar
            // parameter.
            db.AddInParameter(dbCommand, "@MerchantNamesXml", SqlDbType.VarChar, xmlDoc.InnerXml);
            using (IDataReader reader = db.ExecuteReader(dbCommand))
            {
                while (reader.Read())
                {
                    LightWeightConfigObject merchant = new LightWeightConfigObject();
                    merchant.Id = (Guid)reader["MerchantId"];
                    merchant.Name = (string)reader["Name"];
                    merchant.ConfigType = ConfigObjectType.Merchant;
                    merchantList.Add(merchant);
                }
            }

            return merchantList;
        }

        /// <summary>
        /// Besides Id and Name, each merchant gets a Properties dictionary with up to three entries
        /// taken from the row.
        /// </summary>
        public static List<LightWeightConfigObject> GetMerchantsByMerchantGroup(Guid merchantGroupId)
        {
            List<LightWeightConfigObject> merchantList = new List<LightWeightConfigObject>();

            SqlDatabase db = GetDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("GetMerchantListByMerchantGroup");
            db.AddInParameter(dbCommand, "@MerchantGroupId", SqlDbType.UniqueIdentifier, merchantGroupId);
            using (IDataReader reader = db.ExecuteReader(dbCommand))
            {
                while (reader.Read())
                {
                    LightWeightConfigObject merchant = new LightWeightConfigObject {
                        Id = (Guid)reader["MerchantId"],
                        Name = (string)reader["Name"], 
                        ConfigType = ConfigObjectType.Merchant
                    };
                    // Properties is created only when the object does not already have a
                    // dictionary.
                    if (merchant.Properties == null)
                    {
                        merchant.Properties = new XmlSerializableDictionary();
                    }
                    // DepositApprovalEnabled is added only when the column is non-null, so
                    // consumers must allow for the key being absent.
                    if (reader["DepositApprovalEnabled"] != DBNull.Value)
                    {
                        merchant.Properties.Add("DepositApprovalEnabled", reader["DepositApprovalEnabled"].ToString());
                    }
                    // MerchantNumber is always added; a null column becomes an empty string
                    // through ToString.
                    merchant.Properties.Add("MerchantNumber", reader["MerchantNumber"].ToString());
                    // A null BatchEnabled is stored as "False" (the text of false.ToString()), so
                    // this key is always present.
                    merchant.Properties.Add("BatchEnabled", reader["BatchEnabled"] != DBNull.Value ? reader["BatchEnabled"].ToString() : false.ToString());
                    merchantList.Add(merchant);
                }
            }

            return merchantList;
        }

        /// <summary>
        /// Maps only Id, Name and ConfigType for each merchant the procedure returns for the group.
        /// </summary>
        public static List<LightWeightConfigObject> GetMerchantsByMerchantGroupWithInheritedDeploymentGroup(Guid merchantGroupId)
        {
            List<LightWeightConfigObject> merchantList = new List<LightWeightConfigObject>();

            SqlDatabase db = GetDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("GetMerchantListByMerchantGroupWithInheritedDeploymentGroup");
            db.AddInParameter(dbCommand, "@MerchantGroupId", SqlDbType.UniqueIdentifier, merchantGroupId);
            using (IDataReader reader = db.ExecuteReader(dbCommand))
            {
                while (reader.Read())
                {
                    LightWeightConfigObject merchant = new LightWeightConfigObject();
                    merchant.Id = (Guid)reader["MerchantId"];
                    merchant.Name = (string)reader["Name"];
                    merchant.ConfigType = ConfigObjectType.Merchant;
                    merchantList.Add(merchant);
                }
            }

            return merchantList;
        }

        /// <summary>
        /// Reduces the group's merchant list to names, keeping the order the rows arrived in.
        /// </summary>
        public static List<string> GetMerchantNamesByMerchantGroupWithInheritedDeploymentGroup(Guid merchantGroupId)
        {
            var merchantList = GetMerchantsByMerchantGroupWithInheritedDeploymentGroup(merchantGroupId);
            List<string> retMerchantList = new List<string>();
            foreach (var merchant in merchantList)
            {
                retMerchantList.Add(merchant.Name);
            }

            return retMerchantList;
        }

        /// <summary>
        /// Reduces the institution's merchant list to names, in row order.
        /// </summary>
        public static List<string> GetMerchantNamesByInstitutionWithInheritedDeploymentGroup(Guid institutionId)
        {
            var merchantList = GetMerchantsByInstitutionWithInheritedDeploymentGroup(institutionId);
            List<string> retMerchantList = new List<string>();
            foreach (var merchant in merchantList)
            {
                retMerchantList.Add(merchant.Name);
            }

            return retMerchantList;
        }

        /// <summary>
        /// Returns the institution's merchants, mapped with Id, Name and Merchant config type as in
        /// the group variant.
        /// </summary>
        public static List<LightWeightConfigObject> GetMerchantsByInstitutionWithInheritedDeploymentGroup(Guid institutionId)
        {
            List<LightWeightConfigObject> merchantList = new List<LightWeightConfigObject>();

            SqlDatabase db = GetDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("GetMerchantListByInstitutionWithInheritedDeploymentGroup");
            db.AddInParameter(dbCommand, "@InstitutionId", SqlDbType.UniqueIdentifier, institutionId);
            using (IDataReader reader = db.ExecuteReader(dbCommand))
            {
                while (reader.Read())
                {
                    LightWeightConfigObject merchant = new LightWeightConfigObject();
                    merchant.Id = (Guid)reader["MerchantId"];
                    merchant.Name = (string)reader["Name"];
                    merchant.ConfigType = ConfigObjectType.Merchant;
                    merchantList.Add(merchant);
                }
            }

            return merchantList;
        }

        /// <summary>
        /// Returns the scalar result unboxed to Guid. When the procedure returns no row,
        /// ExecuteScalar gives null and the unbox throws NullReferenceException; a DBNull result
        /// throws InvalidCastException.
        /// </summary>
        public static Guid GetMerchantIdFromMerchantName(string merchantName)
        {
            SqlDatabase db = GetDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("GetMerchantIdFromMerchantName");
            db.AddInParameter(dbCommand, "@MerchantName", SqlDbType.VarChar, merchantName);

            return (Guid)db.ExecuteScalar(dbCommand);
        }

        /// <summary>
        /// Flattens each row into three entries in a fixed order: merchant, merchant group, then
        /// institution. One row gives data[0] as the merchant, data[1] as its group and data[2] as
        /// its institution; k rows give 3k entries in repeating triples.
        /// </summary>
        public static List<LightWeightConfigObject> GetMerchantGroupInstitutionForMerchant(Guid merchantId)
        {
            List<LightWeightConfigObject> data = new List<LightWeightConfigObject>();

            SqlDatabase db = GetDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("GetMerchantGroupInstitutionForMerchant");
            db.AddInParameter(dbCommand, "@merchantId", SqlDbType.UniqueIdentifier, merchantId);
            using (IDataReader reader = db.ExecuteReader(dbCommand))
            {
                while (reader.Read())
                {
                    LightWeightConfigObject merchant = new LightWeightConfigObject();
                    merchant.Id = (Guid)reader["MerchantId"];
                    // Names use ToString, so a null name becomes an empty string, while each id is
                    // cast directly and throws on null.
                    merchant.Name = reader["MerchantName"].ToString();
                    merchant.ConfigType = ConfigObjectType.Merchant;
                    data.Add(merchant);

                    LightWeightConfigObject merchantGroup = new LightWeightConfigObject();
                    merchantGroup.Id = (Guid)reader["MerchantGroupId"];
                    merchantGroup.Name = reader["MerchantGroupName"].ToString();
                    merchantGroup.ConfigType = ConfigObjectType.MerchantGroup;
                    data.Add(merchantGroup);

                    LightWeightConfigObject institution = new LightWeightConfigObject();
                    institution.Id = (Guid)reader["InstitutionId"];
                    institution.Name = reader["InstitutionName"].ToString();
                    institution.ConfigType = ConfigObjectType.Institution;
                    data.Add(institution);
                }
            }

            return data;
        }

    }

}
