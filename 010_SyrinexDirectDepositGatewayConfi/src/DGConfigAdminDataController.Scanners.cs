/*
 * Reads and writes scanner orders, the scanner lists linked to institutions and merchants, lookup
 * lists and custom-field definitions, all through stored procedures on the database returned by
 * GetDatabase. The order add and update methods and the scanner-list replace methods take the
 * caller's DbTransaction, so their writes commit or roll back together with the caller's other
 * work. The reads and RemoveScannerOrder run without a transaction. Guid.Empty and
 * DateTime.MinValue mark absent values, which are sent as SQL NULL. The field-list methods read
 * column names from a procedure's result schema rather than its rows, and the custom-field methods
 * merge institution-level and merchant-group-level groups into one result.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using System.Data.Common;
using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Configuration
{
    public partial class DGConfigAdminDataController
    {	
        #region ScannerOrder

        /// <summary>
        /// Inserts an order through the AddScannerOrder procedure inside the caller's transaction
        /// and returns the row count it reports. It returns 0 when the shipping address step does
        /// not report exactly one row. ShippingAddress, ShippingContact and Scanner must be
        /// non-null, because their ids are read while the parameters are built. The contact is
        /// referenced only by id and is not saved here, unlike the address.
        /// </summary>
        private static int AddScannerOrder(ScannerOrder scannerOrder, DbTransaction dbTransaction, string userName)
        {
            // Create the database object, using the default database service. The
            // default database service is determined through configuration.
            SqlDatabase dbAC = GetDatabase();
            DbCommand comm = dbAC.GetStoredProcCommand("AddScannerOrder");

            dbAC.AddInParameter(comm, "@ScannerOrderId", SqlDbType.UniqueIdentifier, scannerOrder.ScannerOrderId);
            dbAC.AddInParameter(comm, "@MerchantId", SqlDbType.UniqueIdentifier, scannerOrder.MerchantId);

            // Guid.Empty stands for no location and is sent as SQL NULL instead of as an
            // identifier.
            if (scannerOrder.MerchantLocationId != Guid.Empty)
            {
                dbAC.AddInParameter(comm, "@MerchantLocationId", SqlDbType.UniqueIdentifier, scannerOrder.MerchantLocationId);
            }
            else
            {
                dbAC.AddInParameter(comm, "@MerchantLocationId", SqlDbType.UniqueIdentifier, DBNull.Value);
            }

            // Only the address id is taken here; the address itself is written further down if it
            // is new or modified.
            dbAC.AddInParameter(comm, "@ShippingAddressId", SqlDbType.UniqueIdentifier, scannerOrder.ShippingAddress.CustomerAddressId);
            dbAC.AddInParameter(comm, "@ShippingContactId", SqlDbType.UniqueIdentifier, scannerOrder.ShippingContact.CustomerContactId);
            dbAC.AddInParameter(comm, "@ScannerId", SqlDbType.UniqueIdentifier, scannerOrder.Scanner.ScannerId);
            dbAC.AddInParameter(comm, "@ScannerCount", SqlDbType.Int, scannerOrder.ScannerCount);
            dbAC.AddInParameter(comm, "@ScannerUnitCost", SqlDbType.Money, scannerOrder.ScannerUnitCost);
            dbAC.AddInParameter(comm, "@PaymentMethod", SqlDbType.VarChar, scannerOrder.PaymentMethod);
            dbAC.AddInParameter(comm, "@MaintenanceAgreement", SqlDbType.VarChar, scannerOrder.MaintenanceAgreement);
            dbAC.AddInParameter(comm, "@ScannerBillingAccount", SqlDbType.VarChar, scannerOrder.ScannerBillingAccount);
            dbAC.AddInParameter(comm, "@ProductBillingAccount", SqlDbType.VarChar, scannerOrder.ProductBillingAccount);

            // DateTime.MinValue, the default of an unset DateTime, marks no delivery date and
            // becomes SQL NULL. OrderDate below has no such check and is always sent as given.
            if (scannerOrder.DeliveryDate != DateTime.MinValue)
            {
                dbAC.AddInParameter(comm, "@DeliveryDate", SqlDbType.DateTime, scannerOrder.DeliveryDate);
            }
            else
            {
                dbAC.AddInParameter(comm, "@DeliveryDate", SqlDbType.DateTime, DBNull.Value);
            }

            dbAC.AddInParameter(comm, "@OrderDate", SqlDbType.DateTime, scannerOrder.OrderDate);
            dbAC.AddInParameter(comm, "@Comments", SqlDbType.VarChar, scannerOrder.Comments);
            dbAC.AddInParameter(comm, "@UserName", SqlDbType.VarChar, userName);

            // Shipping Address.
            if (scannerOrder.ShippingAddress.ObjectState == ObjectState.New)
            {
                // The address is saved in the same transaction before the order procedure runs, so
                // the order row can reference it. An address in any state other than New or
                // Modified is not written.
                if (AddCustomerAddress(scannerOrder.ShippingAddress, dbTransaction) != 1)
                {
                    // Returning 0 skips the order insert entirely and discards the command built
                    // above. Nothing here commits or rolls back, so the transaction is left to the
                    // caller.
                    return 0;
                }
            }
            else if (scannerOrder.ShippingAddress.ObjectState == ObjectState.Modified)
            {
                if (UpdateCustomerAddress(scannerOrder.ShippingAddress, dbTransaction) != 1)
                {
                    return 0;
                }
            }

            // Passing dbTransaction enlists the procedure in the caller's transaction. The result
            // is the affected-row count the procedure reports, which callers can compare with 1,
            // as this method does for the address.
            return dbAC.ExecuteNonQuery(comm, dbTransaction);
        }

        /// <summary>
        /// Uses the same parameter set and address handling as AddScannerOrder, but calls
        /// UpdateScannerOrder, so the row with ScannerOrderId is changed instead of created. A New
        /// address is still inserted first, so an existing order can point to a fresh shipping
        /// address within one transaction.
        /// </summary>
        private static int UpdateScannerOrder(ScannerOrder scannerOrder, DbTransaction dbTransaction, string userName)
        {
            // Create the database object, using the default database service. The
            // default database service is determined through configuration.
            SqlDatabase dbAC = GetDatabase();
            DbCommand comm = dbAC.GetStoredProcCommand("UpdateScannerOrder");

            dbAC.AddInParameter(comm, "@ScannerOrderId", SqlDbType.UniqueIdentifier, scannerOrder.ScannerOrderId);
            dbAC.AddInParameter(comm, "@MerchantId", SqlDbType.UniqueIdentifier, scannerOrder.MerchantId);

            if (scannerOrder.MerchantLocationId != Guid.Empty)
            {
                dbAC.AddInParameter(comm, "@MerchantLocationId", SqlDbType.UniqueIdentifier, scannerOrder.MerchantLocationId);
            }
            else
            {
                dbAC.AddInParameter(comm, "@MerchantLocationId", SqlDbType.UniqueIdentifier, DBNull.Value);
            }

            dbAC.AddInParameter(comm, "@ShippingAddressId", SqlDbType.UniqueIdentifier, scannerOrder.ShippingAddress.CustomerAddressId);
            dbAC.AddInParameter(comm, "@ShippingContactId", SqlDbType.UniqueIdentifier, scannerOrder.ShippingContact.CustomerContactId);
            dbAC.AddInParameter(comm, "@ScannerId", SqlDbType.UniqueIdentifier, scannerOrder.Scanner.ScannerId);
            dbAC.AddInParameter(comm, "@ScannerCount", SqlDbType.Int, scannerOrder.ScannerCount);
            dbAC.AddInParameter(comm, "@ScannerUnitCost", SqlDbType.Money, scannerOrder.ScannerUnitCost);
            dbAC.AddInParameter(comm, "@PaymentMethod", SqlDbType.VarChar, scannerOrder.PaymentMethod);
            dbAC.AddInParameter(comm, "@MaintenanceAgreement", SqlDbType.VarChar, scannerOrder.MaintenanceAgreement);
            dbAC.AddInParameter(comm, "@ScannerBillingAccount", SqlDbType.VarChar, scannerOrder.ScannerBillingAccount);
            dbAC.AddInParameter(comm, "@ProductBillingAccount", SqlDbType.VarChar, scannerOrder.ProductBillingAccount);

            if (scannerOrder.DeliveryDate != DateTime.MinValue)
            {
                dbAC.AddInParameter(comm, "@DeliveryDate", SqlDbType.DateTime, scannerOrder.DeliveryDate);
            }
            else
            {
                dbAC.AddInParameter(comm, "@DeliveryDate", SqlDbType.DateTime, DBNull.Value);
            }

            dbAC.AddInParameter(comm, "@OrderDate", SqlDbType.DateTime, scannerOrder.OrderDate);
            dbAC.AddInParameter(comm, "@Comments", SqlDbType.VarChar, scannerOrder.Comments);
            dbAC.AddInParameter(comm, "@UserName", SqlDbType.VarChar, userName);

            // Shipping Address.
            if (scannerOrder.ShippingAddress.ObjectState == ObjectState.New)
            {
                // As in AddScannerOrder, a failed address write returns 0 before the order row is
                // touched.
                if (AddCustomerAddress(scannerOrder.ShippingAddress, dbTransaction) != 1)
                {
                    return 0;
                }
            }
            else if (scannerOrder.ShippingAddress.ObjectState == ObjectState.Modified)
            {
                if (UpdateCustomerAddress(scannerOrder.ShippingAddress, dbTransaction) != 1)
                {
                    return 0;
                }
            }

            return dbAC.ExecuteNonQuery(comm, dbTransaction);
        }

        /// <summary>
        /// Deletes one order by id through RemoveScannerOrder. No transaction is passed, so this
        /// runs on its own and cannot be rolled back together with other changes. Nothing is
        /// returned, so a missing id goes unreported here.
        /// </summary>
        private static void RemoveScannerOrder(Guid scannerOrderId)
        {
            // Create the database object, using the default database service. The
            // default database service is determined through configuration.
            SqlDatabase dbAC = GetDatabase();
            DbCommand comm = dbAC.GetStoredProcCommand("RemoveScannerOrder");

            dbAC.AddInParameter(comm, "@ScannerOrderId", SqlDbType.UniqueIdentifier, scannerOrderId);

            dbAC.ExecuteNonQuery(comm);
        }

        #endregion

        #region Institution Scanners

        /// <summary>
        /// Loads the scanners linked to one institution, mapping each row to a new Scanner by
        /// column name. An institution with no scanners yields an empty list rather than null.
        /// </summary>
        private static List<Scanner> GetScannersByInstitution(Guid institutionId)
        {
            List<Scanner> scanners = new List<Scanner>();

            // Create the database object, using the default database service. The
            // default database service is determined through configuration.
            SqlDatabase dbAC = GetDatabase();
            DbCommand comm = dbAC.GetStoredProcCommand("GetScannerListByInstitution");

            dbAC.AddInParameter(comm, "@InstitutionId", SqlDbType.UniqueIdentifier, institutionId);

            using (IDataReader dataReader = dbAC.ExecuteReader(comm))
            {
                while (dataReader.Read())
                {
                    Scanner scanner = new Scanner();
                    scanner.ScannerId = (Guid)dataReader["ScannerId"];
                    // The direct casts require Name, Description, Brand, Model, DeviceLibrary and
                    // the bit columns to be non-NULL; a DBNull value would throw
                    // InvalidCastException.
                    scanner.Name = (string)dataReader["Name"];
                    scanner.Description = (string)dataReader["Description"];
                    scanner.Brand = (string)dataReader["Brand"];
                    scanner.Model = (string)dataReader["Model"];
                    scanner.DeviceLibrary = (string)dataReader["DeviceLibrary"];
                    scanner.DreamInLine = (bool)dataReader["DreamInline"];
                    scanner.DreamDownStream = (bool)dataReader["DreamDownStream"];
                    scanner.IsAvailable = (bool)dataReader["Available"];
                    // DriverUC32 is cast without a NULL check, so it must be present, whereas
                    // DriverUC64 below is optional.
                    scanner.DriverUC32 = (Guid)dataReader["DriverUC32"];

                    // When DriverUC64 is NULL, the property keeps whatever value a new Scanner
                    // starts with.
                    if (dataReader["DriverUC64"] != DBNull.Value)
                    {
                        scanner.DriverUC64 = (Guid)dataReader["DriverUC64"];
                    }

                    scanner.Is64BitSupported = (bool)dataReader["SupportFor64Bit"];
                    scanner.IsNetworkEnabled = (bool)dataReader["IsNetworkEnabled"];

                    scanners.Add(scanner);
                }
            }

            return scanners;
        }

        /// <summary>
        /// Replaces an institution's scanner set. All existing links are removed, then one link is
        /// added for each entry in institution.Scanners, all inside the given transaction, so the
        /// caller can roll back to the previous set if a step fails partway.
        /// </summary>
        private static void UpdateInstitutionScanners(Institution institution, DbTransaction transaction)
        {
            // Create the database object, using the default database service. The
            // default database service is determined through configuration.
            SqlDatabase dbAC = GetDatabase();
            DbCommand comm;

            // Remove the existing list of scanners for an institution.
            comm = dbAC.GetStoredProcCommand("RemoveInstitutionScanners");

            dbAC.AddInParameter(comm, "@InstitutionId", SqlDbType.UniqueIdentifier, institution.InstitutionId);

            // The removal must run before the inserts so the new list fully replaces the old one.
            // An empty Scanners list leaves the institution with no scanners.
            dbAC.ExecuteNonQuery(comm, transaction);

            // Add the institution scanners to the institution.
            foreach (Scanner scanner in institution.Scanners)
            {
                // A fresh command is built for each scanner because each one carries its own
                // parameters. A scanner listed twice is sent twice.
                comm = dbAC.GetStoredProcCommand("AddInstitutionScanner");

                dbAC.AddInParameter(comm, "@InstitutionId", SqlDbType.UniqueIdentifier, institution.InstitutionId);
                dbAC.AddInParameter(comm, "@ScannerId", SqlDbType.UniqueIdentifier, scanner.ScannerId);

                dbAC.ExecuteNonQuery(comm, transaction);
            }
        }

        #endregion

        #region Merchant Scanners

        /// <summary>
        /// Uses the same column-to-property mapping as GetScannersByInstitution, but filters by
        /// merchant through GetScannerListByMerchant. The two mappings have to be changed together
        /// to stay consistent.
        /// </summary>
        private static List<Scanner> GetScannersByMerchant(Guid merchantId)
        {
            List<Scanner> scanners = new List<Scanner>();

            // Create the database object, using the default database service. The
            // default database service is determined through configuration.
            SqlDatabase dbAC = GetDatabase();
            DbCommand comm = dbAC.GetStoredProcCommand("GetScannerListByMerchant");

            dbAC.AddInParameter(comm, "@MerchantId", SqlDbType.UniqueIdentifier, merchantId);

            using (IDataReader dataReader = dbAC.ExecuteReader(comm))
            {
                while (dataReader.Read())
                {
                    Scanner scanner = new Scanner();
                    scanner.ScannerId = (Guid)dataReader["ScannerId"];
                    scanner.Name = (string)dataReader["Name"];
                    scanner.Description = (string)dataReader["Description"];
                    scanner.Brand = (string)dataReader["Brand"];
                    scanner.Model = (string)dataReader["Model"];
                    scanner.DeviceLibrary = (string)dataReader["DeviceLibrary"];
                    scanner.DreamInLine = (bool)dataReader["DreamInline"];
                    scanner.DreamDownStream = (bool)dataReader["DreamDownStream"];
                    scanner.IsAvailable = (bool)dataReader["Available"];
                    scanner.DriverUC32 = (Guid)dataReader["DriverUC32"];

                    if (dataReader["DriverUC64"] != DBNull.Value)
                    {
                        scanner.DriverUC64 = (Guid)dataReader["DriverUC64"];
                    }

                    scanner.Is64BitSupported = (bool)dataReader["SupportFor64Bit"];
                    scanner.IsNetworkEnabled = (bool)dataReader["IsNetworkEnabled"];

                    scanners.Add(scanner);
                }
            }

            return scanners;
        }

        /// <summary>
        /// Replaces a merchant's approved scanner list with merchant.Scanners, using the same
        /// delete-then-insert pattern as UpdateInstitutionScanners inside the caller's transaction.
        /// </summary>
        private static void UpdateMerchantScanners(Merchant merchant, DbTransaction transaction)
        {
            // Create the database object, using the default database service. The
            // default database service is determined through configuration.
            SqlDatabase dbAC = GetDatabase();
            DbCommand comm;

            // Remove the existing list of scanners that a merchant can use issue queries.
            comm = dbAC.GetStoredProcCommand("RemoveMerchantScanners");
            dbAC.AddInParameter(comm, "@MerchantId", SqlDbType.UniqueIdentifier, merchant.MerchantId);

            // The old list is removed first, so an empty merchant.Scanners leaves the merchant
            // with no approved scanners.
            dbAC.ExecuteNonQuery(comm, transaction);

            // Add the approved list of scanners that a merchant can use to issue queries.
            foreach (Scanner scanner in merchant.Scanners)
            {
                comm = dbAC.GetStoredProcCommand("AddMerchantScanner");
                dbAC.AddInParameter(comm, "@MerchantId", SqlDbType.UniqueIdentifier, merchant.MerchantId);
                dbAC.AddInParameter(comm, "@ScannerId", SqlDbType.UniqueIdentifier, scanner.ScannerId);

                dbAC.ExecuteNonQuery(comm, transaction);
            }
        }

        #endregion

        #region PaymentMethod

        /// <summary>
        /// Returns one name per row from GetPaymentMethodList, in row order. The list is empty, not
        /// null, when there are no rows, and a NULL name would fail the cast.
        /// </summary>
        private static List<String> GetPaymentMethods()
        {
            List<string> paymentMethods = new List<string>();

            // Create the database object, using the default database service. The
            // default database service is determined through configuration.
            SqlDatabase dbAC = GetDatabase();
            DbCommand comm = dbAC.GetStoredProcCommand("GetPaymentMethodList");

            using (IDataReader dataReader = dbAC.ExecuteReader(comm))
            {
                while (dataReader.Read())
                {
                    paymentMethods.Add((string)dataReader["PaymentMethodName"]);
                }
            }

            return paymentMethods;
        }

        #endregion

        #region MaintainenceAgreement

        /// <summary>
        /// Works the same way as GetPaymentMethods, reading MaintenanceAgreementName from each row
        /// of GetMaintenanceAgreementList.
        /// </summary>
        private static List<String> GetMaintainenceAgreements()
        {
            List<string> maintainenceAgreements = new List<string>();

            // Create the database object, using the default database service. The
            // default database service is determined through configuration.
            SqlDatabase dbAC = GetDatabase();
            DbCommand comm = dbAC.GetStoredProcCommand("GetMaintenanceAgreementList");

            using (IDataReader dataReader = dbAC.ExecuteReader(comm))
            {
                while (dataReader.Read())
                {
                    maintainenceAgreements.Add((string)dataReader["MaintenanceAgreementName"]);
                }
            }

            return maintainenceAgreements;
        }

        #endregion

        #region Branch Deposit Fields

        /// <summary>
        /// Collects the column names of the GetBranchDepositItemsFields result, not its data. Only
        /// the reader's schema is used and Read is never called, so the list is filled even when
        /// the procedure returns zero rows.
        /// </summary>
        private static List<String> GetBranchSystemFields()
        {
            List<string> fields = new List<string>();

            // Create the database object, using the default database service. The
            // default database service is determined through configuration.
            SqlDatabase dbDG = GetDatabase();
            DbCommand comm = dbDG.GetStoredProcCommand("GetBranchDepositItemsFields");

            using (IDataReader dataReader = dbDG.ExecuteReader(comm))
            {
                // Columns are taken by index, in result order, from 0 to FieldCount - 1.
                for(int i=0; i<dataReader.FieldCount; ++i)
                    fields.Add(dataReader.GetName(i));
            }

            return fields;
        }

        #endregion

        #region Merchant Deposit Fields

        /// <summary>
        /// Builds the merchant field list as the union of two result schemas: deposit columns
        /// first, then any item columns not already present.
        /// </summary>
        private static List<String> GetMerchantSystemFields()
        {
            List<string> fields = new List<string>();

            // Create the database object, using the default database service. The
            // default database service is determined through configuration.
            SqlDatabase dbDG = GetDatabase();
            DbCommand comm = dbDG.GetStoredProcCommand("GetDepositsFields");

            using (IDataReader dataReader = dbDG.ExecuteReader(comm))
            {
                for(int i=0; i<dataReader.FieldCount; ++i)
                    fields.Add(dataReader.GetName(i));
            }

            comm = dbDG.GetStoredProcCommand("GetMerchantDepositItemsFields");

            using (IDataReader dataReader = dbDG.ExecuteReader(comm))
            {
                for (int i = 0; i < dataReader.FieldCount; ++i)
                {
                    // Contains compares names case-sensitively. For example, deposit columns
                    // {DepositId, Amount} and item columns {ItemId, Amount} give {DepositId,
                    // Amount, ItemId}, but an item column named amount would be added as a
                    // separate entry.
                    if(!fields.Contains(dataReader.GetName(i)))
                        fields.Add(dataReader.GetName(i));
                }
            }

            return fields;
        }

        #endregion

        #region Merchant Client Export Fields


        /// <summary>
        /// Describes each exportable system column as a ClientExportField, with Category System.
        /// Deposit columns are tagged Type Deposit and item columns Type Item. Unlike
        /// GetMerchantSystemFields, a name found in both results is kept twice, once for each Type.
        /// </summary>
        public static List<ClientExportField> GetMerchantSystemClientExportFields()
        {
            List<ClientExportField> fields = new List<ClientExportField>();

            // Create the database object, using the default database service. The
            // default database service is determined through configuration.
            SqlDatabase dbDG = GetDatabase();
            DbCommand comm = dbDG.GetStoredProcCommand("GetDepositsFields");

            using (IDataReader dataReader = dbDG.ExecuteReader(comm))
            {
                for(int i=0; i<dataReader.FieldCount; ++i)
                {
                    var name = dataReader.GetName(i);
                    // The CustomFields column is skipped whatever its casing, because both sides
                    // are upper-cased before the comparison; for example, customfields and
                    // CUSTOMFIELDS both match.
                    if(name.ToUpper().Equals("CustomFields".ToUpper()))
                    {
                        continue;
                    }

                    var clientExportField = new ClientExportField();
                    clientExportField.Name = name;
                    clientExportField.DisplayName = clientExportField.Name;
                    // DataType is the short CLR type name of the column, so a SQL int column gives
                    // Int32 and a varchar column gives String.
                    clientExportField.DataType = dataReader.GetFieldType(i).Name;
                    clientExportField.Category = "System";
                    clientExportField.Type = "Deposit";

                    fields.Add(clientExportField);
                }
            }

            // ApprovalStatus is appended as a String deposit field when the deposit result lacks
            // it, so the returned list contains it either way. The check matches DisplayName
            // exactly, so a column named approvalstatus would not prevent the extra entry.
            if (fields.Find(x => x.Category == "System" && x.Type == "Deposit" && x.DisplayName == "ApprovalStatus") == null)
            {
                var clientExportField = new ClientExportField();
                clientExportField.Name = "ApprovalStatus";
                clientExportField.DisplayName = "ApprovalStatus";
                clientExportField.DataType = "String";
                clientExportField.Category = "System";
                clientExportField.Type = "Deposit";

                fields.Add(clientExportField);
            }

            // The comm variable is reused for the second procedure; the first reader was already
            // disposed by its using block.
            comm = dbDG.GetStoredProcCommand("GetMerchantDepositItemsFields");

            using (IDataReader dataReader = dbDG.ExecuteReader(comm))
            {
                for (int i = 0; i < dataReader.FieldCount; ++i)
                {
                    var name = dataReader.GetName(i);
                    if(name.ToUpper().Equals("CustomFields".ToUpper()))
                    {
                        continue;
                    }

                    var clientExportField = new ClientExportField();
                    clientExportField.Name = name;
                    clientExportField.DisplayName = clientExportField.Name;
                    clientExportField.DataType = dataReader.GetFieldType(i).Name;
                    clientExportField.Category = "System";
                    // Item columns are added without checking for names already listed under
                    // Deposit.
                    clientExportField.Type = "Item";

                    fields.Add(clientExportField);
                }
            }

            return fields;
        }
                
        #endregion

        #region Country

        /// <summary>
        /// Maps each GetCountryList row to a CountryInfo in row order. Name, Code and DisplayName
        /// must be non-NULL for the casts to succeed.
        /// </summary>
        private static List<CountryInfo> GetCountries()
        {
            List<CountryInfo> countryList = new List<CountryInfo>();

            // Create the database object, using the default database service. The
            // default database service is determined through configuration.
            SqlDatabase dbAC = GetDatabase();
            DbCommand comm = dbAC.GetStoredProcCommand("GetCountryList");

            using (IDataReader dataReader = dbAC.ExecuteReader(comm))
            {
                while (dataReader.Read())
                {
                    CountryInfo country = new CountryInfo();
                    country.Name = (string)dataReader["Name"];
                    country.Code = (string)dataReader["Code"];
                    country.DisplayName = (string)dataReader["DisplayName"];

                    countryList.Add(country);
                }
            }

            return countryList;
        }

        #endregion

        #region MerchantInheritedFields


        /// <summary>
        /// Builds the inherited custom fields for a merchant group. The group's row supplies up to
        /// six field-group ids (deposit, item and batch, at institution and merchant-group level),
        /// and each non-empty id is expanded with GetCustomFieldGroup for merchantId. Institution
        /// fields come first, and merchant-group fields are appended unless instLevelOnly is true.
        /// A kind with no group id at either level keeps its default value, and CouponFields is
        /// never set here.
        /// </summary>
        public static CustomFieldGroupEx GetMerchantInheritedFields(Guid merchantGroupId, Guid merchantId, bool instLevelOnly)
        {
            CustomFieldGroupEx customFieldGroupEx = new CustomFieldGroupEx();

            SqlDatabase dbAC = GetDatabase();
            DbCommand comm = dbAC.GetStoredProcCommand("GetMerchantGroupCustomFieldGroupIDs");

            dbAC.AddInParameter(comm, "@MerchantGroupId", SqlDbType.UniqueIdentifier, merchantGroupId);

            // Guid.Empty stands for no group here, and a NULL column leaves the matching variable
            // unchanged.
            Guid mgDepositFieldGroupId = Guid.Empty;
            Guid mgItemFieldGroupId = Guid.Empty;
            Guid iDepositFieldGroupId = Guid.Empty;
            Guid iItemFieldGroupId = Guid.Empty;
            Guid mgBatchFieldGroupId = Guid.Empty;
            Guid iBatchFieldGroupId = Guid.Empty;

            using (IDataReader dataReader = dbAC.ExecuteReader(comm))
            {
                // If the procedure returns several rows, each non-NULL column overwrites the
                // earlier value, so the last non-NULL value wins for each column. With no rows,
                // every id stays Guid.Empty and the result has no lists assigned.
                while (dataReader.Read())
                {
                    if(dataReader["MerchantGroupDepositFieldsId"] != DBNull.Value)
                    {
                        mgDepositFieldGroupId = (Guid)dataReader["MerchantGroupDepositFieldsId"];
                    }

                    if (dataReader["MerchantGroupItemFieldsId"] != DBNull.Value)
                    {
                        mgItemFieldGroupId = (Guid)dataReader["MerchantGroupItemFieldsId"];
                    }

                    if(dataReader["InstitutionDepositFieldsId"] != DBNull.Value)
                    {
                        iDepositFieldGroupId = (Guid)dataReader["InstitutionDepositFieldsId"];
                    }

                    if (dataReader["InstitutionItemFieldsId"] != DBNull.Value)
                    {
                        iItemFieldGroupId = (Guid)dataReader["InstitutionItemFieldsId"];
                    }

                    if (dataReader["MerchantGroupBatchFieldId"] != DBNull.Value)
                    {
                        mgBatchFieldGroupId = (Guid)dataReader["MerchantGroupBatchFieldId"];
                    }

                    if (dataReader["InstitutionBatchFieldsId"] != DBNull.Value)
                    {
                        iBatchFieldGroupId = (Guid)dataReader["InstitutionBatchFieldsId"];
                    }
                }
            }

            if(iDepositFieldGroupId != Guid.Empty)
            {
                customFieldGroupEx.DepositFields = GetCustomFieldGroup(iDepositFieldGroupId, merchantId);
            }

            if(iItemFieldGroupId != Guid.Empty)
            {
                customFieldGroupEx.ItemFields = GetCustomFieldGroup(iItemFieldGroupId, merchantId);
            }

            if (iBatchFieldGroupId != Guid.Empty)
            {
                customFieldGroupEx.BatchFields = GetCustomFieldGroup(iBatchFieldGroupId, merchantId);
            }


            // For example, an institution deposit group of 2 fields and a merchant-group deposit
            // group of 3 give DepositFields 5 entries, with the institution ones first. When the
            // institution level had no group, the merchant-group list is used as it is.
            if(!instLevelOnly)
            {
                if(mgDepositFieldGroupId != Guid.Empty)
                {
                    var fields = GetCustomFieldGroup(mgDepositFieldGroupId, merchantId);
                    if(customFieldGroupEx.DepositFields != null)
                    {
                        // AddRange extends the list that GetCustomFieldGroup returned for the
                        // institution. There is no de-duplication, so a field defined at both
                        // levels appears twice.
                        customFieldGroupEx.DepositFields.AddRange(fields);
                    }
                    else
                    {
                        customFieldGroupEx.DepositFields = fields;
                    }
                }

                if(mgItemFieldGroupId != Guid.Empty)
                {
                    var fields = GetCustomFieldGroup(mgItemFieldGroupId, merchantId);
                    if(customFieldGroupEx.ItemFields != null)
                    {
                        customFieldGroupEx.ItemFields.AddRange(fields);
                    }
                    else
                    {
                        customFieldGroupEx.ItemFields = fields;
                    }
                }

                if (mgBatchFieldGroupId != Guid.Empty)
                {
                    var fields = GetCustomFieldGroup(mgBatchFieldGroupId, merchantId);
                    if (customFieldGroupEx.BatchFields != null)
                    {
                        customFieldGroupEx.BatchFields.AddRange(fields);
                    }
                    else
                    {
                        customFieldGroupEx.BatchFields = fields;
                    }
                }
            }

            return customFieldGroupEx;
        }

       
        #endregion

        #region GetCustomFieldGroup

        /// <summary>
        /// Loads the fields of one custom-field group for the given merchant, and sends a
        /// Guid.Empty merchantId as SQL NULL. Each row goes to LoadCustomField with a running
        /// number that starts at 1 in row order. The number restarts on every call, so lists
        /// combined by GetMerchantInheritedFields can repeat numbers.
        /// </summary>
        public static List<CustomField> GetCustomFieldGroup(Guid fieldGroupId, Guid merchantId)
        {
            List<CustomField> customFields = new List<CustomField>();

            SqlDatabase dbAC = GetDatabase();
            DbCommand comm = dbAC.GetStoredProcCommand("GetCustomFieldGroup");

            dbAC.AddInParameter(comm, "@CustomFieldGroupId", SqlDbType.UniqueIdentifier, fieldGroupId);

            if (!merchantId.Equals(Guid.Empty))
                dbAC.AddInParameter(comm, "@MerchantId", SqlDbType.UniqueIdentifier, merchantId);
            else
                dbAC.AddInParameter(comm, "@MerchantId", SqlDbType.UniqueIdentifier, DBNull.Value);

            using (IDataReader dataReader = dbAC.ExecuteReader(comm))
            {
                int id = 1;
                while (dataReader.Read())
                {
                    customFields.Add(LoadCustomField(dataReader, id++));
                }
            }

            return customFields;
        }

        #endregion

        #region MerchantAllLevelCustomFields

        /// <summary>
        /// Fills all four field kinds for either a merchant group (entity "Group") or a merchant
        /// (entity equal to MerchantEntity), sending the other ids as NULL. The comparisons are
        /// case-sensitive. Any other entity value returns an object whose lists were not assigned
        /// here, and a null entity throws on Equals.
        /// </summary>
        public static CustomFieldGroupEx GetAllLevelCustomFieldGroup(Guid entityId, string entity)
        {
            CustomFieldGroupEx customFieldGroupEx = new CustomFieldGroupEx();

            // The merchant-group branch passes entityId in the second position, the
            // merchantGroupId parameter, while the merchant branch below passes it first.
            if (entity.Equals("Group"))
            {
                customFieldGroupEx.DepositFields = GetAllLevelCustomFields(Guid.Empty, entityId, Guid.Empty, "Deposit");
                customFieldGroupEx.ItemFields = GetAllLevelCustomFields(Guid.Empty, entityId, Guid.Empty, "Item");
                customFieldGroupEx.BatchFields = GetAllLevelCustomFields(Guid.Empty, entityId, Guid.Empty, "Batch");
                customFieldGroupEx.CouponFields = GetAllLevelCustomFields(Guid.Empty, entityId, Guid.Empty, "Coupon");
            }

            if (entity.Equals(MerchantEntity))
            {
                customFieldGroupEx.DepositFields = GetAllLevelCustomFields(entityId, Guid.Empty, Guid.Empty, "Deposit");
                customFieldGroupEx.ItemFields = GetAllLevelCustomFields(entityId, Guid.Empty, Guid.Empty, "Item");
                customFieldGroupEx.BatchFields = GetAllLevelCustomFields(entityId, Guid.Empty, Guid.Empty, "Batch");
                customFieldGroupEx.CouponFields = GetAllLevelCustomFields(entityId, Guid.Empty, Guid.Empty, "Coupon");
            }

            return customFieldGroupEx;
        }

        /// <summary>
        /// Runs GetAllLevelCustomFields for one level string, such as Deposit, Item, Batch or
        /// Coupon as used above. Each Guid.Empty id becomes SQL NULL, so callers pass only the ids
        /// that define the scope. Rows become CustomField objects numbered from 1 in row order.
        /// </summary>
        public static List<CustomField> GetAllLevelCustomFields(Guid merchantId, Guid merchantGroupId, Guid institutionId, string level)
        {
            List<CustomField> customFields = new List<CustomField>();

            SqlDatabase dbAC = GetDatabase();
            DbCommand comm = dbAC.GetStoredProcCommand("GetAllLevelCustomFields");

            if (!merchantId.Equals(Guid.Empty))
                dbAC.AddInParameter(comm, "@MerchantId", SqlDbType.UniqueIdentifier, merchantId);
            else
                dbAC.AddInParameter(comm, "@MerchantId", SqlDbType.UniqueIdentifier, DBNull.Value);

            if (!merchantGroupId.Equals(Guid.Empty))
                dbAC.AddInParameter(comm, "@MerchantGroupId", SqlDbType.UniqueIdentifier, merchantGroupId);
            else
                dbAC.AddInParameter(comm, "@MerchantGroupId", SqlDbType.UniqueIdentifier, DBNull.Value);

            if (!institutionId.Equals(Guid.Empty))
                dbAC.AddInParameter(comm, "@InstitutionId", SqlDbType.UniqueIdentifier, institutionId);
            else
                dbAC.AddInParameter(comm, "@InstitutionId", SqlDbType.UniqueIdentifier, DBNull.Value);

            dbAC.AddInParameter(comm, "@Level", SqlDbType.VarChar, level);

            using (IDataReader dataReader = dbAC.ExecuteReader(comm))
            {
                int id = 1;
                while (dataReader.Read())
                {
                    customFields.Add(LoadCustomField(dataReader, id++));
                }
            }

            return customFields;
        }

        #endregion

        #region LoadCustomField

        /// <summary>
        /// Overload for a single row: it delegates with 1, the same first number the list loaders
        /// use.
        /// </summary>
        public static CustomField LoadCustomField(IDataReader dataReader)
        {
            return LoadCustomField(dataReader, 1);
        }

        #endregion
    }
}
