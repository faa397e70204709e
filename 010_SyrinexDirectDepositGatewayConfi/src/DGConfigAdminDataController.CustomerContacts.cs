/*
 * Persists merchant accounts, customer contacts, customer addresses and scanner orders through
 * named stored procedures on an Enterprise Library SqlDatabase, and reads contacts, addresses and
 * scanner orders back into objects marked Unchanged. Email recipients are held as string lists on
 * the objects and as one semicolon-joined string in the database; GetStringFromList and
 * GetStringList convert between the two forms. Most writes take a DbTransaction from the caller,
 * so several saves can commit or roll back together. UpdateDepositNotificationAdminContacts is the
 * public entry point here: it opens its own connection and transaction, saves the merchant and any
 * edited locations, commits, and then reloads them so the caller gets stored values.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Configuration;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Syrinex.Direct.Utility;
using Syrinex.EvvaDex;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;

namespace Syrinex.Direct.DepositGateway.Configuration
{
    public partial class DGConfigAdminDataController
    {
        /// <summary>
        /// Walks every account of the merchant and picks one database action for each, based on the
        /// account State, whether its contact was edited, and the change origin. Every command runs
        /// on the caller's transaction, so a failure part way through can be rolled back by the
        /// caller. After the loop, the merchant's user-account links are cleared in the same
        /// transaction, so the caller must commit for any of this to persist.
        /// </summary>
        private static void UpdateMerchantAccounts(Merchant merchant, SqlDatabase db, DbTransaction transaction, ChangeOrigin changeOrigin)
        {
            // One command variable is reused across iterations; each branch assigns a fresh stored
            // procedure command to it before adding parameters, so no parameters carry over from a
            // previous account.
            DbCommand dbCommand = null;

            // A null entry in the list is skipped, because the null check makes isAccountNew false
            // for it.
            foreach (MerchantAccount merchantAccount in merchant.Accounts)
            {
                // An account counts as changed when its own state is not Unchanged, or when only
                // its contact was edited; a contact-only edit still takes this path even though
                // the account state is Unchanged.
                bool isAccountNew = merchantAccount != null && (merchantAccount.State != ObjectState.Unchanged
                                        || (merchantAccount.AccountContact != null && merchantAccount.AccountContact.ObjectState == ObjectState.Update));

                if (isAccountNew)
                {
                    // Every branch below runs with isAccountNew true; the contact emails are read
                    // only when AccountContact is present, otherwise the second arms are used.
                    string emailTo = merchantAccount.AccountContact != null ? GetStringFromList(merchantAccount.AccountContact.EmailTo, ";") : "";
                    // Without a contact, Cc and Bcc go to the database as DBNull but To goes as an
                    // empty string. With a contact, GetStringFromList turns a null or empty list
                    // into "", so an empty Cc list is stored as "" rather than NULL.
                    object emailCc = merchantAccount.AccountContact != null ? (object)GetStringFromList(merchantAccount.AccountContact.EmailCc, ";") : System.DBNull.Value;
                    object emailBcc = merchantAccount.AccountContact != null ? (object)GetStringFromList(merchantAccount.AccountContact.EmailBcc, ";") : System.DBNull.Value;

                    // Changes from the merchant web client only touch name, display order and
                    // contact emails, regardless of the account state, so deletes and inserts from
                    // that origin never reach the database here.
                    if (isAccountNew && changeOrigin == ChangeOrigin.MerchantWebClient)
                    {
                        // This procedure receives only the id, name, display order and the three
                        // email fields. Account number, routing id, limits and approval options
                        // are not sent from this origin.
                        dbCommand = db.GetStoredProcCommand("UpdateMerchantAccountByAccountId");
                        db.AddInParameter(dbCommand, "@AccountId", System.Data.SqlDbType.UniqueIdentifier, merchantAccount.AccountId);
                        db.AddInParameter(dbCommand, "@Name", System.Data.SqlDbType.VarChar, merchantAccount.Name);
                        db.AddInParameter(dbCommand, "@DisplayOrder", System.Data.SqlDbType.Int, merchantAccount.DisplayOrder);
                        db.AddInParameter(dbCommand, "@EmailTo", System.Data.SqlDbType.VarChar, emailTo);
                        db.AddInParameter(dbCommand, "@EmailCc", System.Data.SqlDbType.VarChar, emailCc);
                        db.AddInParameter(dbCommand, "@EmailBcc", System.Data.SqlDbType.VarChar, emailBcc);

                        // The affected row count is not checked here, so this branch does not
                        // report whether any row matched the AccountId.
                        db.ExecuteNonQuery(dbCommand, transaction);
                    }
                    else
                    {
                        // For any other origin, an account whose State is Unchanged but whose
                        // contact was edited matches neither the Delete branch nor the New/Update
                        // branch. Such a contact-only edit writes nothing here.
                        if (merchantAccount.State == ObjectState.Delete)
                        {
                            dbCommand = db.GetStoredProcCommand("RemoveMerchantAccountByAccountId");
                            db.AddInParameter(dbCommand, "@AccountId", System.Data.SqlDbType.UniqueIdentifier, merchantAccount.AccountId);
                            // A deletion log entry is written only when the procedure reports at
                            // least one affected row. Deleting an account that is already gone
                            // therefore leaves no log entry.
                            if (db.ExecuteNonQuery(dbCommand, transaction) > 0)
                            {
                                AddEntityDeletionLogs(AccountEntity, merchantAccount.Account, merchant.MerchantId.ToString(), merchantAccount.CreatedDate, null);
                            }
                        }
                        else if (merchantAccount.State == ObjectState.New || merchantAccount.State == ObjectState.Update)
                        {
                            // A blank routing id is resolved from the routing number inside the
                            // same transaction before the insert or update, since the procedure
                            // needs the id and not the raw number.
                            if (merchantAccount.InstitutionRoutingNumberId.Equals(Guid.Empty))
                            {
                                // The resolved id is written back onto the account object, so the
                                // caller's object holds it afterwards. The lookup throws if the
                                // procedure finds no routing number for this merchant.
                                merchantAccount.InstitutionRoutingNumberId = GetRoutingNumberIdByMerchant(merchant.MerchantId, merchantAccount.RoutingNumber, transaction);
                            }

                            // Insert and update send the same parameter list; only the procedure
                            // name depends on State, so New calls AddMerchantAccount and Update
                            // calls UpdateMerchantAccount.
                            string storedProcName = merchantAccount.State == ObjectState.New ? "AddMerchantAccount" : "UpdateMerchantAccount";
                            dbCommand = db.GetStoredProcCommand(storedProcName);
                            db.AddInParameter(dbCommand, "@MerchantId", System.Data.SqlDbType.UniqueIdentifier, merchant.MerchantId);
                            db.AddInParameter(dbCommand, "@AccountId", System.Data.SqlDbType.UniqueIdentifier, merchantAccount.AccountId);
                            db.AddInParameter(dbCommand, "@Account", System.Data.SqlDbType.VarChar, merchantAccount.Account);
                            db.AddInParameter(dbCommand, "@Name", System.Data.SqlDbType.VarChar, merchantAccount.Name);
                            db.AddInParameter(dbCommand, "@InstitutionRoutingNumberId", System.Data.SqlDbType.UniqueIdentifier, merchantAccount.InstitutionRoutingNumberId);
                            db.AddInParameter(dbCommand, "@Serial", System.Data.SqlDbType.VarChar, merchantAccount.Serial);
                            db.AddInParameter(dbCommand, "@TranCode", System.Data.SqlDbType.VarChar, merchantAccount.TranCode);
                            db.AddInParameter(dbCommand, "@DisplayOrder", System.Data.SqlDbType.Int, merchantAccount.DisplayOrder);
                            db.AddInParameter(dbCommand, "@FirstTransmissionDate", System.Data.SqlDbType.DateTime, merchantAccount.FirstTransmissionDate);
                            db.AddInParameter(dbCommand, "@CurrencyType", System.Data.SqlDbType.VarChar, merchantAccount.CurrencyType);
                            // A new account is stamped with the local server time; an update
                            // resends the stored CreatedDate so the procedure does not lose it.
                            DateTime? createdDate = merchantAccount.State == ObjectState.New ? (DateTime?)DateTime.Now : merchantAccount.CreatedDate;
                            // The DateTime? is passed as it stands, so an update whose CreatedDate
                            // is null sends a null value rather than a date.
                            db.AddInParameter(dbCommand, "@CreatedDate", System.Data.SqlDbType.DateTime, createdDate);
                            db.AddInParameter(dbCommand, "@EmailTo", System.Data.SqlDbType.VarChar, emailTo);
                            db.AddInParameter(dbCommand, "@EmailCc", System.Data.SqlDbType.VarChar, emailCc);
                            db.AddInParameter(dbCommand, "@EmailBcc", System.Data.SqlDbType.VarChar, emailBcc);
                            // The hierarchy level sent for a merchant account is always 3.
                            db.AddInParameter(dbCommand, "@HierarchyLevel", System.Data.SqlDbType.TinyInt, 3);
                            // Limits are held in major units and stored scaled by 100, so a hard
                            // deposit limit of 250.75 is sent as 25075; a null limit is sent as
                            // DBNull so the column stays empty rather than zero.
                            db.AddInParameter(dbCommand, "@HardDepositLimit", System.Data.SqlDbType.Decimal, merchantAccount.AccountInheritableOptions.AmountLimits.DepositLimit.Hard != null ? (object)(merchantAccount.AccountInheritableOptions.AmountLimits.DepositLimit.Hard.Value * 100d) : DBNull.Value);
                            // Item and daily limits use the same scaling by 100 and the same
                            // DBNull rule as the deposit limit, and so do the soft limits below.
                            // For example, a soft daily limit of 40 is sent as 4000.
                            db.AddInParameter(dbCommand, "@HardItemLimit", System.Data.SqlDbType.Decimal, merchantAccount.AccountInheritableOptions.AmountLimits.ItemLimit.Hard != null ? (object)(merchantAccount.AccountInheritableOptions.AmountLimits.ItemLimit.Hard.Value * 100d) : DBNull.Value);
                            db.AddInParameter(dbCommand, "@HardDailyLimit", System.Data.SqlDbType.Decimal, merchantAccount.AccountInheritableOptions.AmountLimits.DailyLimit.Hard != null ? (object)(merchantAccount.AccountInheritableOptions.AmountLimits.DailyLimit.Hard.Value * 100d) : DBNull.Value);
                            // MultiDayAmountLimit is cast to AmountLimit to reach Hard and Soft,
                            // while Days is read from it uncast on the next lines.
                            db.AddInParameter(dbCommand, "@HardMultiDayLimit", System.Data.SqlDbType.Decimal, ((AmountLimit)merchantAccount.AccountInheritableOptions.AmountLimits.MultiDayAmountLimit).Hard != null ? (object)(((AmountLimit)merchantAccount.AccountInheritableOptions.AmountLimits.MultiDayAmountLimit).Hard.Value * 100d) : DBNull.Value);
                            db.AddInParameter(dbCommand, "@SoftDepositLimit", System.Data.SqlDbType.Decimal, merchantAccount.AccountInheritableOptions.AmountLimits.DepositLimit.Soft != null ? (object)(merchantAccount.AccountInheritableOptions.AmountLimits.DepositLimit.Soft.Value * 100d) : DBNull.Value);
                            db.AddInParameter(dbCommand, "@SoftItemLimit", System.Data.SqlDbType.Decimal, merchantAccount.AccountInheritableOptions.AmountLimits.ItemLimit.Soft != null ? (object)(merchantAccount.AccountInheritableOptions.AmountLimits.ItemLimit.Soft.Value * 100d) : DBNull.Value);
                            db.AddInParameter(dbCommand, "@SoftDailyLimit", System.Data.SqlDbType.Decimal, merchantAccount.AccountInheritableOptions.AmountLimits.DailyLimit.Soft != null ? (object)(merchantAccount.AccountInheritableOptions.AmountLimits.DailyLimit.Soft.Value * 100d) : DBNull.Value);
                            db.AddInParameter(dbCommand, "@SoftMultiDayLimit", System.Data.SqlDbType.Decimal, ((AmountLimit)merchantAccount.AccountInheritableOptions.AmountLimits.MultiDayAmountLimit).Soft != null ? (object)(((AmountLimit)merchantAccount.AccountInheritableOptions.AmountLimits.MultiDayAmountLimit).Soft.Value * 100d) : DBNull.Value);
                            // Days is a plain count and is not scaled, so a multi-day window of 5
                            // days is sent as 5. A missing value becomes DBNull.
                            db.AddInParameter(dbCommand, "@DaysMultiDayLimit", System.Data.SqlDbType.Int, merchantAccount.AccountInheritableOptions.AmountLimits.MultiDayAmountLimit.Days.HasValue ? (object)merchantAccount.AccountInheritableOptions.AmountLimits.MultiDayAmountLimit.Days : DBNull.Value);
                            // Deposit and item count limits are whole counts sent as Int without
                            // scaling, and each null count becomes DBNull.
                            db.AddInParameter(dbCommand, "@SoftDepositCountLimit", System.Data.SqlDbType.Int, merchantAccount.AccountInheritableOptions.SoftDepositCountLimit.HasValue ? (object)merchantAccount.AccountInheritableOptions.SoftDepositCountLimit : DBNull.Value);
                            db.AddInParameter(dbCommand, "@HardDepositCountLimit", System.Data.SqlDbType.Int, merchantAccount.AccountInheritableOptions.HardDepositCountLimit.HasValue ? (object)merchantAccount.AccountInheritableOptions.HardDepositCountLimit : DBNull.Value);
                            db.AddInParameter(dbCommand, "@SoftItemCountLimit", System.Data.SqlDbType.Int, merchantAccount.AccountInheritableOptions.SoftItemCountLimit.HasValue ? (object)merchantAccount.AccountInheritableOptions.SoftItemCountLimit : DBNull.Value);
                            db.AddInParameter(dbCommand, "@HardItemCountLimit", System.Data.SqlDbType.Int, merchantAccount.AccountInheritableOptions.HardItemCountLimit.HasValue ? (object)merchantAccount.AccountInheritableOptions.HardItemCountLimit : DBNull.Value);
                            // Approval options travel as one XML document in a single Xml
                            // parameter.
                            XmlNode xmlApprovalOptions = XmlFactory.ToXmlDoc(merchantAccount.ApprovalOptions);
                            // The XML is sent as its OuterXml string, so the whole document
                            // including the root element reaches the procedure.
                            db.AddInParameter(dbCommand, "@ApprovalOptions", System.Data.SqlDbType.Xml, xmlApprovalOptions.OuterXml);

                            // As in the web-client branch, the affected row count from the insert
                            // or update is ignored.
                            db.ExecuteNonQuery(dbCommand, transaction);
                        }
                    }
                }
            }

            // Runs once per save after all accounts are processed, even when no account changed,
            // and inside the same transaction.
            RemoveMerchantUserAccountByAccount(merchant.MerchantId, db, transaction);
        }

        /// <summary>
        /// Opens its own SqlDatabase but runs on the caller's transaction; the cast throws if the
        /// procedure returns no row, since ExecuteScalar then yields null.
        /// </summary>
        private static Guid GetRoutingNumberIdByMerchant(Guid merchantId, string routingNumber, DbTransaction transaction)
        {
            SqlDatabase db = GetDatabase();
            // This SqlDatabase comes from GetDatabase rather than from the caller, but the command
            // executes on the transaction passed in. That lets the lookup see rows written earlier
            // in the same save.
            DbCommand dbCommand = db.GetStoredProcCommand("GetRoutingNumberIdByMerchant");

            db.AddInParameter(dbCommand, "@MerchantId", System.Data.SqlDbType.UniqueIdentifier, merchantId);
            db.AddInParameter(dbCommand, "@RoutingNumber", System.Data.SqlDbType.VarChar, routingNumber);

            // A row whose value is NULL also fails, because ExecuteScalar then returns
            // DBNull.Value and the unbox to Guid throws InvalidCastException.
            return (Guid)db.ExecuteScalar(dbCommand, transaction);
        }

        /// <summary>
        /// Sends only the merchant id; which user-account rows the procedure removes is decided
        /// inside it. It is called once per account save, inside that save's transaction.
        /// </summary>
        private static void RemoveMerchantUserAccountByAccount(Guid merchantId, SqlDatabase db, DbTransaction transaction)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("RemoveMerchantUserAccountsByAccount");
            db.AddInParameter(dbCommand, "@MerchantId", System.Data.SqlDbType.UniqueIdentifier, merchantId);
            db.ExecuteNonQuery(dbCommand, transaction);
        }

        /// <summary>
        /// Matches accounts by account number against a reference list and copies over the stored
        /// id, display order, serial and tran code; an unmatched account becomes New with a fresh
        /// id and the given deposit serial and tran code. Accounts being deleted or already
        /// carrying a unique id are left alone.
        /// </summary>
        private static void FixMerchantAccountsData(List<MerchantAccount> operatingList,
                                                        List<MerchantAccount> referenceList,
                                                        string depositSerial,
                                                        string depositTranCode)
        {
            // Keys use the default string comparer, which is ordinal and case-sensitive. Account
            // numbers that differ only in case or spacing therefore do not match.
            Dictionary<string, MerchantAccount> dic = new Dictionary<string, MerchantAccount>();

            foreach (MerchantAccount ma in referenceList)
            {
                // Dictionary.Add throws on a duplicate account number, so the reference list must
                // hold each account once.
                dic.Add(ma.Account, ma);
            }

            foreach (MerchantAccount ma in operatingList)
            {
                // Example: an operating account with State Update, no UniqueAccountId flag, and an
                // account number found in the reference list takes the stored AccountId. It keeps
                // State Update, so a later save updates the existing row instead of inserting a
                // new one.
                if (ma.State != ObjectState.Delete
                    && !ma.IsPropertySet(MerchantAccount.PropertyFlags.UniqueAccountId))
                {
                    MerchantAccount refMa = null;
                    // TryGetValue leaves refMa null when there is no match, which selects the
                    // new-account branch.
                    dic.TryGetValue(ma.Account, out refMa);

                    if (refMa != null)
                    {
                        // State is not touched on a match, so the operating account keeps whatever
                        // state it already had.
                        ma.AccountId = refMa.AccountId;
                        ma.DisplayOrder = refMa.DisplayOrder;
                        ma.Serial = refMa.Serial;
                        ma.TranCode = refMa.TranCode;
                    }
                    else
                    {
                        // Example: an account number missing from the reference list gets State
                        // New and a new Guid, so UpdateMerchantAccounts sends it to
                        // AddMerchantAccount with the given deposit serial and tran code.
                        ma.State = ObjectState.New;
                        ma.AccountId = Guid.NewGuid();
                        ma.Serial = depositSerial;
                        ma.TranCode = depositTranCode;
                    }
                }
            }
        }

        // CustomerContact
        private static CustomerContact GetCustomerContact(Guid customerContactId)
        {
            // Stays null unless the reader returns a row. Callers such as
            // GetScannerOrdersByMerchant can therefore receive null for an unknown id.
            CustomerContact customerContact = null;
            SqlDatabase db = GetDatabase();
            // Reads one contact; returns null when the id has no row.
            DbCommand dbCommand = db.GetStoredProcCommand("[GetCustomerContact]");
            db.AddInParameter(dbCommand, "@CustomerContactId", System.Data.SqlDbType.UniqueIdentifier, customerContactId);

            // The reader runs without a transaction, on a connection managed by the SqlDatabase.
            // Disposing it when the using block ends closes the reader even if a cast throws.
            using (IDataReader dataReader = db.ExecuteReader(dbCommand))
            {
                if (dataReader.Read())
                {
                    // The contact is marked Unchanged because it mirrors the stored row as read.
                    customerContact = new CustomerContact(ObjectState.Unchanged);
                    customerContact.CustomerContactId = (Guid)dataReader["CustomerContactId"];
                    // Name and Description are cast straight to string with no DBNull check, so a
                    // NULL in either column throws InvalidCastException. The same holds for Phone
                    // and Fax below.
                    customerContact.Name = (string)dataReader["Name"];
                    customerContact.Description = (string)dataReader["Description"];

                    // Stored emails are one semicolon-joined string; null or empty leaves the list
                    // unset, so "a;b" becomes two entries and "" becomes no list at all.
                    if (dataReader["EmailTo"] != System.DBNull.Value)
                    {
                        string emailTo = (string)dataReader["EmailTo"];
                        if (emailTo.Length > 0)
                        {
                            // String.Split keeps empty parts, so a stored value of "a;;b" gives
                            // three entries, the middle one empty.
                            customerContact.EmailTo = GetStringList(emailTo.Split(new char[] { ';' }));
                        }
                    }

                    if (dataReader["EmailCc"] != System.DBNull.Value)
                    {
                        string emailCc = (string)dataReader["EmailCc"];
                        if (emailCc.Length > 0)
                        {
                            // Cc and Bcc follow the same rule as To: NULL or "" leaves the list
                            // unset, and "x;y" becomes two entries.
                            customerContact.EmailCc = GetStringList(emailCc.Split(new char[] { ';' }));
                        }
                    }

                    if (dataReader["EmailBcc"] != System.DBNull.Value)
                    {
                        string emailBcc = (string)dataReader["EmailBcc"];
                        if (emailBcc.Length > 0)
                        {
                            customerContact.EmailBcc = GetStringList(emailBcc.Split(new char[] { ';' }));
                        }
                    }

                    // Phone and Fax have no DBNull check, unlike the email columns above, so these
                    // columns must hold values.
                    customerContact.Phone = (string)dataReader["Phone"];
                    customerContact.Fax = (string)dataReader["Fax"];
                }
            }

            return customerContact;
        }

        /// <summary>
        /// Copies the split parts as they are, so empty parts from "a;;b" are kept as empty
        /// strings.
        /// </summary>
        private static List<string> GetStringList(string[] stringArray)
        {
            // The list is sized to the array length up front, and the parts are copied in their
            // original order.
            List<string> strList = new List<string>(stringArray.Length);
            for (int i = 0; i < stringArray.Length; i++)
            {
                strList.Add(stringArray[i]);
            }

            return strList;
        }

        /// <summary>
        /// Joins with the delimiter and no trailing separator, so ["a","b"] with ";" gives "a;b"; a
        /// null or empty list gives an empty string, never null.
        /// </summary>
        private static string GetStringFromList(List<string> stringList, string delimiter)
        {
            // A null list and an empty list both skip the loop and return string.Empty, so the
            // database never receives null from this helper.
            if (stringList != null && stringList.Count > 0)
            {
                StringBuilder sb = null;
                foreach (string s in stringList)
                {
                    // The builder is created on the first element, so the null check doubles as a
                    // first-item flag and no leading delimiter is written. For example,
                    // ["a","b","c"] gives "a" and then ";b" and ";c", producing "a;b;c".
                    if (sb == null)
                    {
                        sb = new StringBuilder();
                        sb.Append(s);
                    }
                    else
                    {
                        // A list holding one empty string returns "", which is the same result as
                        // an empty list.
                        sb.Append(delimiter + s);
                    }
                }

                return sb.ToString();
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns the affected row count from ExecuteNonQuery so the caller can check for exactly
        /// one insert. The command runs on the caller's transaction although this method opens its
        /// own SqlDatabase.
        /// </summary>
        private static int AddCustomerContact(CustomerContact customerContact, DbTransaction dbTransaction)
        {

            SqlDatabase db = GetDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("AddCustomerContact");
            db.AddInParameter(dbCommand, "@CustomerContactId", System.Data.SqlDbType.UniqueIdentifier, customerContact.CustomerContactId);
            db.AddInParameter(dbCommand, "@Name", System.Data.SqlDbType.VarChar, customerContact.Name);
            db.AddInParameter(dbCommand, "@Description", System.Data.SqlDbType.VarChar, customerContact.Description);
            // Each email list is joined with ";" and an empty or null list is sent as "", never as
            // DBNull. This differs from the DBNull Cc and Bcc that UpdateMerchantAccounts sends
            // when a contact is missing.
            db.AddInParameter(dbCommand, "@EmailTo", System.Data.SqlDbType.VarChar, GetStringFromList(customerContact.EmailTo, ";"));
            db.AddInParameter(dbCommand, "@EmailCc", System.Data.SqlDbType.VarChar, GetStringFromList(customerContact.EmailCc, ";"));
            db.AddInParameter(dbCommand, "@EmailBcc", System.Data.SqlDbType.VarChar, GetStringFromList(customerContact.EmailBcc, ";"));
            db.AddInParameter(dbCommand, "@Phone", System.Data.SqlDbType.VarChar, customerContact.Phone);
            db.AddInParameter(dbCommand, "@Fax", System.Data.SqlDbType.VarChar, customerContact.Fax);

            return db.ExecuteNonQuery(dbCommand, dbTransaction);
        }

        /// <summary>
        /// Sends the same eight parameters as AddCustomerContact, keyed by CustomerContactId. It
        /// returns the affected row count, which is 0 when no row has that id, assuming the
        /// procedure does not change the count.
        /// </summary>
        private static int UpdateCustomerContact(CustomerContact customerContact, DbTransaction dbTransaction)
        {
            SqlDatabase db = GetDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("UpdateCustomerContact");
            db.AddInParameter(dbCommand, "@CustomerContactId", System.Data.SqlDbType.UniqueIdentifier, customerContact.CustomerContactId);
            db.AddInParameter(dbCommand, "@Name", System.Data.SqlDbType.VarChar, customerContact.Name);
            db.AddInParameter(dbCommand, "@Description", System.Data.SqlDbType.VarChar, customerContact.Description);
            db.AddInParameter(dbCommand, "@EmailTo", System.Data.SqlDbType.VarChar, GetStringFromList(customerContact.EmailTo, ";"));
            db.AddInParameter(dbCommand, "@EmailCc", System.Data.SqlDbType.VarChar, GetStringFromList(customerContact.EmailCc, ";"));
            db.AddInParameter(dbCommand, "@EmailBcc", System.Data.SqlDbType.VarChar, GetStringFromList(customerContact.EmailBcc, ";"));
            db.AddInParameter(dbCommand, "@Phone", System.Data.SqlDbType.VarChar, customerContact.Phone);
            db.AddInParameter(dbCommand, "@Fax", System.Data.SqlDbType.VarChar, customerContact.Fax);

            return db.ExecuteNonQuery(dbCommand, dbTransaction);
        }

        /// <summary>
        /// The default of null lets callers delete a contact without opening a transaction.
        /// </summary>
        private static void RemoveCustomerContact(Guid customerContactId, DbTransaction dbTransaction = null)
        {
            SqlDatabase db = GetDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("RemoveCustomerContact");
            db.AddInParameter(dbCommand, "@CustomerContactId", System.Data.SqlDbType.UniqueIdentifier, customerContactId);
            // Runs in the caller's transaction when one is given, else on its own connection.
            if (dbTransaction == null)
                db.ExecuteNonQuery(dbCommand);
            else
                db.ExecuteNonQuery(dbCommand, dbTransaction);
        }

        /// <summary>
        /// Saves the merchant and any updated locations in one transaction and returns the
        /// configuration reloaded from the database; returns null when any save reports failure.
        /// </summary>
        public static MerchantWebClientConfiguration UpdateDepositNotificationAdminContacts(MerchantWebClientConfiguration merchantConfig, string userName)
        {
            // The connection is opened and the transaction begun before the try block, so a
            // failure to open or begin propagates without a rollback call.
            SqlDatabase db = GetDatabase();
            DbConnection dbConnection = db.CreateConnection();
            dbConnection.Open();

            // These flags record which parts were written, so only those parts are reloaded after
            // the commit.
            bool merchWasUpdated = false;
            bool lochWasUpdated = false;

            // Holds the result of the most recent save. Because every failure returns at once, it
            // can only be true here if at least one save ran and all of them succeeded.
            bool updateSuccess = false;
            DbTransaction dbTransaction = dbConnection.BeginTransaction();

            try
            {
                // Merchant
                if (merchantConfig.Merchant != null
                    && merchantConfig.Merchant.ObjectState == ObjectState.Update)
                {
                    // UpdateMerchant is not given this transaction, so the rollback here only
                    // covers work done on dbConnection itself.
                    updateSuccess = UpdateMerchant(merchantConfig.Merchant, userName, ChangeOrigin.MerchantWebClient) == CRUDOperationStatus.Success;

                    if (!updateSuccess)
                    {
                        // Closing early is harmless because the finally block closes the
                        // connection again.
                        dbTransaction.Rollback();
                        dbConnection.Close();
                        return null;
                    }

                    merchWasUpdated = true;
                }

                // Merchant Locations
                if (merchantConfig.MerchantLocations != null)
                {
                    // Locations are saved in list order, and the first failure rolls back and
                    // returns null without trying the rest.
                    foreach (MerchantLocation mLoc in merchantConfig.MerchantLocations)
                    {
                        // Only locations marked Update are saved; New, Delete and Unchanged
                        // locations are passed over by this method.
                        if (mLoc.ObjectState == ObjectState.Update)
                        {
                            updateSuccess = UpdateMerchantLocation(mLoc, userName, ChangeOrigin.MerchantWebClient) == CRUDOperationStatus.Success;

                            if (!updateSuccess)
                            {
                                dbTransaction.Rollback();
                                dbConnection.Close();
                                return null;
                            }

                            lochWasUpdated = true;
                        }
                   }
                }

                // updateSuccess stays false when nothing was marked for update, so an empty
                // request rolls back and returns null rather than the input.
                if (updateSuccess)
                {
                    // The commit comes before the reloads, so the reloads read committed data and
                    // any reload exception reaches the catch after the commit has already
                    // happened.
                    dbTransaction.Commit();

                    // Refresh some data
                    // Merchant
                    if (merchWasUpdated)
                    {
                        // Reloading happens after commit so the caller sees stored values; a
                        // failed reload keeps the submitted object.
                        Merchant merchCheck = GetMerchant(merchantConfig.Merchant.MerchantId);
                        if (merchCheck != null)
                        {
                            merchantConfig.Merchant = merchCheck;
                        }
                    }

                    // Merchant Locations
                    if (lochWasUpdated)
                    {
                        // Keeps the submitted locations when the reload returns nothing.
                        List<MerchantLocation> loCheck = GetMerchantLocations(merchantConfig.Merchant.MerchantId, null);
                        if (loCheck != null
                            && loCheck.Count > 0)
                        {
                            merchantConfig.MerchantLocations = loCheck;
                        }
                    }
                }
                else
                {
                    dbTransaction.Rollback();
                    dbConnection.Close();
                    return null;
                }
            }
            catch
            {
                // Any exception rolls back and is rethrown; the connection is still closed in
                // finally.
                dbTransaction.Rollback();
                throw;
            }
            finally
            {
                // The connection is closed on every exit path, including the early null returns
                // inside try, so closing it a second time after an early Close is expected.
                dbConnection.Close();
            }

            // Returns the same configuration object that was passed in, with the merchant and
            // locations replaced by the reloaded ones when available.
            return merchantConfig;
        }

        // CustomerAddress
        private static CustomerAddress GetCustomerAddress(Guid customerAddressId)
        {
            // Stays null when the id has no row, so a scanner order that points to a missing
            // address gets a null ShippingAddress.
            CustomerAddress customerAddress = null;
            SqlDatabase db = GetDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("GetCustomerAddress");
            db.AddInParameter(dbCommand, "@CustomerAddressId", System.Data.SqlDbType.UniqueIdentifier, customerAddressId);

            // Every column is cast straight to string or Guid with no DBNull check, so a NULL in
            // any address column, such as Address3, throws InvalidCastException.
            using (IDataReader dataReader = db.ExecuteReader(dbCommand))
            {
                if (dataReader.Read())
                {
                    customerAddress = new CustomerAddress(ObjectState.Unchanged);
                    customerAddress.CustomerAddressId = (Guid)dataReader["CustomerAddressId"];
                    customerAddress.Address1 = (string)dataReader["Address1"];
                    customerAddress.Address2 = (string)dataReader["Address2"];
                    customerAddress.Address3 = (string)dataReader["Address3"];
                    customerAddress.City = (string)dataReader["City"];
                    customerAddress.State = (string)dataReader["State"];
                    customerAddress.Zip = (string)dataReader["Zip"];
                    customerAddress.CountryCode = (string)dataReader["CountryCode"];
                }
            }

            return customerAddress;
        }

        private static int AddCustomerAddress(CustomerAddress customerAddress, DbTransaction dbTransaction)
        {
            SqlDatabase db = GetDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("AddCustomerAddress");
            // Returns the affected row count, and the insert joins the caller's transaction.
            db.AddInParameter(dbCommand, "@CustomerAddressId", System.Data.SqlDbType.UniqueIdentifier, customerAddress.CustomerAddressId);
            // Address text is sent as NVarChar while contact fields use VarChar; the country code
            // is fixed-length Char.
            db.AddInParameter(dbCommand, "@Address1", System.Data.SqlDbType.NVarChar, customerAddress.Address1);
            db.AddInParameter(dbCommand, "@Address2", System.Data.SqlDbType.NVarChar, customerAddress.Address2);
            db.AddInParameter(dbCommand, "@Address3", System.Data.SqlDbType.NVarChar, customerAddress.Address3);
            db.AddInParameter(dbCommand, "@City", System.Data.SqlDbType.NVarChar, customerAddress.City);
            db.AddInParameter(dbCommand, "@State", System.Data.SqlDbType.NVarChar, customerAddress.State);
            db.AddInParameter(dbCommand, "@Zip", System.Data.SqlDbType.NVarChar, customerAddress.Zip);
            // Char is a fixed-length type, so a country code shorter than the column may be padded
            // with spaces by the database.
            db.AddInParameter(dbCommand, "@CountryCode", System.Data.SqlDbType.Char, customerAddress.CountryCode);

            return db.ExecuteNonQuery(dbCommand, dbTransaction);
        }

        private static int UpdateCustomerAddress(CustomerAddress customerAddress, DbTransaction dbTransaction)
        {
            SqlDatabase db = GetDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("UpdateCustomerAddress");
            // Sends the same parameter types as AddCustomerAddress, keyed by CustomerAddressId,
            // and returns the affected row count.
            db.AddInParameter(dbCommand, "@CustomerAddressId", System.Data.SqlDbType.UniqueIdentifier, customerAddress.CustomerAddressId);
            db.AddInParameter(dbCommand, "@Address1", System.Data.SqlDbType.NVarChar, customerAddress.Address1);
            db.AddInParameter(dbCommand, "@Address2", System.Data.SqlDbType.NVarChar, customerAddress.Address2);
            db.AddInParameter(dbCommand, "@Address3", System.Data.SqlDbType.NVarChar, customerAddress.Address3);
            db.AddInParameter(dbCommand, "@City", System.Data.SqlDbType.NVarChar, customerAddress.City);
            db.AddInParameter(dbCommand, "@State", System.Data.SqlDbType.NVarChar, customerAddress.State);
            db.AddInParameter(dbCommand, "@Zip", System.Data.SqlDbType.NVarChar, customerAddress.Zip);
            db.AddInParameter(dbCommand, "@CountryCode", System.Data.SqlDbType.Char, customerAddress.CountryCode);
            return db.ExecuteNonQuery(dbCommand, dbTransaction);
        }

        private static void RemoveCustomerAddress(Guid customerAddressId, DbTransaction dbTransaction = null)
        {
            SqlDatabase db = GetDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("RemoveCustomerAddress");
            // Address removal takes the same optional transaction as RemoveCustomerContact.
            db.AddInParameter(dbCommand, "@CustomerAddressId", System.Data.SqlDbType.UniqueIdentifier, customerAddressId);
            // Like contact removal, this runs in the caller's transaction when one is given.
            if (dbTransaction == null)
                db.ExecuteNonQuery(dbCommand);
            else
                db.ExecuteNonQuery(dbCommand, dbTransaction);
        }

        // Scanner Order
        private static List<ScannerOrder> GetScannerOrdersByMerchant(Guid merchantId)
        {
            // Returns an empty list, never null, when the merchant has no scanner orders.
            List<ScannerOrder> scOrderList = new List<ScannerOrder>();
            SqlDatabase db = GetDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("GetScannerOrderListByMerchant");
            db.AddInParameter(dbCommand, "@MerchantId", System.Data.SqlDbType.UniqueIdentifier, merchantId);

            using (IDataReader dataReader = db.ExecuteReader(dbCommand))
            {
                // Each row can trigger further queries for its address and contact while this
                // reader is still open, so one list load can run several commands.
                while (dataReader.Read())
                {
                    ScannerOrder scannerOrder = new ScannerOrder(ObjectState.Unchanged);
                    scannerOrder.ScannerOrderId = (Guid)dataReader["ScannerOrderId"];
                    scannerOrder.MerchantId = (Guid)dataReader["MerchantId"];

                    // Optional columns are copied only when not NULL; otherwise the property keeps
                    // the value set by the ScannerOrder constructor.
                    if (dataReader["MerchantLocationId"] != System.DBNull.Value)
                    {
                        scannerOrder.MerchantLocationId = (Guid)dataReader["MerchantLocationId"];
                    }

                    if (dataReader["ShippingAddressId"] != System.DBNull.Value)
                    {
                        // GetCustomerAddress returns null when the id has no matching row, so
                        // ShippingAddress can be null even though the row carries an id. The
                        // contact lookup below behaves the same way.
                        scannerOrder.ShippingAddress = GetCustomerAddress((Guid)dataReader["ShippingAddressId"]);
                    }

                    if (dataReader["ShippingContactId"] != System.DBNull.Value)
                    {
                        scannerOrder.ShippingContact = GetCustomerContact((Guid)dataReader["ShippingContactId"]);
                    }

                    // These casts unbox, so ScannerCount must come back as int and ScannerUnitCost
                    // as decimal. A NULL in either column, or in any string column below, throws.
                    scannerOrder.ScannerCount = (int)dataReader["ScannerCount"];
                    scannerOrder.ScannerUnitCost = (decimal)dataReader["ScannerUnitCost"];
                    scannerOrder.PaymentMethod = (string)dataReader["PaymentMethod"];
                    scannerOrder.MaintenanceAgreement = (string)dataReader["MaintenanceAgreement"];
                    scannerOrder.ScannerBillingAccount = (string)dataReader["ScannerBillingAccount"];
                    scannerOrder.ProductBillingAccount = (string)dataReader["ProductBillingAccount"];

                    if (dataReader["DeliveryDate"] != System.DBNull.Value)
                    {
                        scannerOrder.DeliveryDate = (DateTime)dataReader["DeliveryDate"];
                    }

                    // OrderDate has no DBNull check, unlike DeliveryDate, so every order row must
                    // carry one.
                    scannerOrder.OrderDate = (DateTime)dataReader["OrderDate"];
                    // CreatedDate is cast without a DBNull check, so the column must not be null.
                    scannerOrder.CreatedDate = (DateTime?)dataReader["CreatedDate"];
                    scannerOrder.CreatedBy = (string)dataReader["CreatedBy"];

                    if (dataReader["LastModified"] != System.DBNull.Value)
                    {
                        scannerOrder.LastModified = (DateTime?)dataReader["LastModified"];
                    }

                    if (dataReader["ModifiedBy"] != System.DBNull.Value)
                    {
                        scannerOrder.ModifiedBy = (string)dataReader["ModifiedBy"];
                    }

                    scannerOrder.Comments = (string)dataReader["Comments"];

                    // The scanner is built from columns of the same row, and the unqualified Name,
                    // Description, Brand and Model columns fill it.
                    scannerOrder.Scanner = new Scanner();
                    scannerOrder.Scanner.ScannerId = (Guid)dataReader["ScannerId"];
                    scannerOrder.Scanner.Name = (string)dataReader["Name"];
                    scannerOrder.Scanner.Description = (string)dataReader["Description"];
                    scannerOrder.Scanner.Brand = (string)dataReader["Brand"];
                    scannerOrder.Scanner.Model = (string)dataReader["Model"];

                    // Orders are added in the order the procedure returns them.
                    scOrderList.Add(scannerOrder);
                }
            }

            return scOrderList;
        }

        /// <summary>
        /// Stops at the first insert or update that does not affect exactly one row and returns
        /// false, leaving earlier orders written; the caller owns the transaction and must roll it
        /// back.
        /// </summary>
        private static bool SaveScannerOrders(List<ScannerOrder> scannerOrders, DbTransaction dbTransaction, string userName)
        {
            // Orders are handled in list order, and any order whose state is not New, Update or
            // Delete is skipped.
            foreach (ScannerOrder scanOrder in scannerOrders)
            {
                if (scanOrder.ObjectState == ObjectState.New)
                {
                    // Example: an add that affects 0 rows returns false at once. Orders after it
                    // in the list are not attempted, while orders before it have already been
                    // written in the transaction.
                    if (AddScannerOrder(scanOrder, dbTransaction, userName) != 1)
                    {
                        return false;
                    }
                }
                else if (scanOrder.ObjectState == ObjectState.Update)
                {
                    if (UpdateScannerOrder(scanOrder, dbTransaction, userName) != 1)
                    {
                        return false;
                    }
                }
                else if (scanOrder.ObjectState == ObjectState.Delete)
                {
                    // Deletion ignores the affected row count and runs outside dbTransaction, so a
                    // rollback of the caller does not undo it.
                    RemoveScannerOrder(scanOrder.ScannerOrderId);
                }
            }

            return true;
        }
    }
}
