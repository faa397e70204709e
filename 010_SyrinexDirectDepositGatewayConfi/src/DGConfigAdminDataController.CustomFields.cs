/*
 * Maps custom field and survey question rows from data readers into objects, and writes edits back
 * through stored procedures on the database returned by GetDatabase. Save helpers walk a list and
 * act on each item's State (New, Modified or Removed), passing the caller's DbTransaction to every
 * command so a whole batch can share one transaction. Field types are stored as "DateTime" but
 * exposed as "Date": LoadCustomField maps one way, and the add and update helpers map back before
 * writing. Account defaults are written or removed in a second step after a field update. The
 * survey readers fill one shared SurveyData object row by row.
 */
namespace Syrinex.Direct.DepositGateway.Configuration
{
    #region Usings
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using System.Text;
    using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
    using Utility;
    #endregion

    /// <summary>
    /// Stores and retrieves all configuration requests and data in the Direct database.
    /// </summary>
    public partial class DGConfigAdminDataController
    {
        /// <summary>
        /// Builds one CustomField from the reader's current row. Required columns are cast
        /// directly, so a DBNull in any of them throws InvalidCastException. Optional columns are
        /// checked against DBNull first and otherwise keep the property's default. The display
        /// order is not read from the row; the caller supplies it.
        /// </summary>
        public static CustomField LoadCustomField(IDataReader dataReader, int displayOrder)
        {
            // The stored type "DateTime" becomes "Date" for the UI, and any other value passes
            // through unchanged. The comparison is case-sensitive, so "datetime" stays as it is.
            var customField = new CustomField
            {
                CustomFieldId = (Guid)dataReader["CustomFieldId"],
                CustomFieldGroupId = (Guid)dataReader["CustomFieldGroupId"],
                Name = (string)dataReader["Name"],
                DisplayName = (string)dataReader["DisplayName"],
                FieldType = ((string)dataReader["FieldType"]).Equals("DateTime")
                    ? "Date"
                    : (string)dataReader["FieldType"],
                Length = (int)dataReader["FieldLength"],
                Regex = (string)dataReader["RegexValidation"],
                DepositSchemaName = (string)dataReader["DepositSchemaName"],
                IsRequired = (bool)dataReader["IsRequired"],
            };

            // IntelKey is nullable in the row; when it is null the property keeps its default.
            if (dataReader["IntelKey"] != DBNull.Value)
            {
                customField.IntelKey = (bool)dataReader["IntelKey"];
            }

            if (dataReader["PickListItems"] != DBNull.Value)
            {
                // The pick list column holds a string parsed by the field's own ReadList;
                // WriteList is the matching call used when the field is saved.
                customField.PickListItems = customField.ReadList((string)dataReader["PickListItems"]);
            }

            // Nullable properties are optional.
            if (dataReader["DefaultValue"] != DBNull.Value)
            {
                customField.DefaultValue = (string)dataReader["DefaultValue"];
            }

            if (dataReader["AllowAccountDefaults"] != DBNull.Value)
            {
                customField.AllowAccountDefaults = (bool)dataReader["AllowAccountDefaults"];
            }

            if (dataReader["Constraints"] != DBNull.Value)
            {
                // The boxed column value is unboxed straight to the enum, so the stored type must
                // match the enum's underlying type. Saving sends this value back as an Int
                // parameter.
                customField.Constraints = (DefaultValueConstraints)dataReader["Constraints"];
            }

            if (dataReader["Inherited"] != DBNull.Value)
            {
                customField.Inherited = (bool)dataReader["Inherited"];
            }

            if (dataReader["AccountDefaults"] != DBNull.Value)
            {
                // Account defaults arrive as one string and are parsed by ReadAccountDefaults into
                // the collection that UpdateCustomField later checks with Count.
                customField.AccountDefaults = customField.ReadAccountDefaults((string)dataReader["AccountDefaults"]);
            }

            if (dataReader["LabelId"] != DBNull.Value)
            {
                customField.LabelId = (int)dataReader["LabelId"];
            }

            if (dataReader["X937Export"] != DBNull.Value)
            {
                customField.X937Export = (bool)dataReader["X937Export"];
            }

            // Set last from the argument, so it reflects the caller's row position rather than any
            // stored column.
            customField.DisplayOrder = displayOrder;

            return customField;
        }

        /// <summary>
        /// Splits a field list by inheritance using the field's predicate methods. A throwaway
        /// CustomField is created only to supply the predicate. A null input returns null, and an
        /// empty input returns an empty list. FindAll builds a new list, so the input list is left
        /// unchanged.
        /// </summary>
        private static List<CustomField> GetEntityCustomFields(List<CustomField> fields, bool inherited)
        {
            List<CustomField> entityfields = null;
            if (fields != null)
            {
                if (inherited)
                {
                    entityfields =
                        fields.FindAll(new CustomField().InheritedCustomFieldPredicate);
                }
                else
                {
                    entityfields =
                        fields.FindAll(new CustomField().NonInheritedCustomFieldPredicate);
                }
            }
            return entityfields;
        }
        
        /// <summary>
        /// Applies each field's pending change inside the given transaction. New fields are
        /// inserted, Modified fields are updated and Removed fields are deleted. Any other state is
        /// skipped. The fields are processed in list order, and their State values are not reset
        /// here.
        /// </summary>
        private static void UpdateCustomFieldGroup(List<CustomField> customFields,
            string Entity, Guid EntityId, DbTransaction transaction)
        {
            foreach (CustomField customField in customFields)
            {
                switch (customField.State)
                {
                    case ObjectState.New:
                        AddCustomField(customField, Entity, EntityId, transaction);
                        break;
                    case ObjectState.Modified:
                        UpdateCustomField(customField, Entity, EntityId, transaction);
                        break;
                    case ObjectState.Removed:
                        RemoveCustomField(customField, transaction);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Inserts one field row, tying it to its owner through the Entity and EntityId parameters,
        /// which the update procedure does not receive.
        /// </summary>
        private static void AddCustomField(CustomField customField,
                                            string Entity, Guid EntityId,
                                                DbTransaction transaction)
        {
            SqlDatabase db = GetDatabase();
            DbCommand sqlCommand = db.GetStoredProcCommand("AddCustomField");
            db.AddInParameter(sqlCommand, "@CustomFieldId", SqlDbType.UniqueIdentifier,
                                    customField.CustomFieldId);
            db.AddInParameter(sqlCommand, "@CustomFieldGroupId", SqlDbType.UniqueIdentifier,
                                    customField.CustomFieldGroupId);
            db.AddInParameter(sqlCommand, "@Name", SqlDbType.VarChar, customField.Name);
            db.AddInParameter(sqlCommand, "@DisplayName", SqlDbType.VarChar,
                                    customField.DisplayName);
            // Maps the UI type "Date" back to the stored "DateTime". This changes the caller's
            // object, so FieldType reads "DateTime" after the save until the field is reloaded.
            if (customField.FieldType.Equals("Date"))
            {
                customField.FieldType = "DateTime";
            }
            db.AddInParameter(sqlCommand, "@FieldType", SqlDbType.VarChar, customField.FieldType);
            db.AddInParameter(sqlCommand, "@FieldLength", SqlDbType.Int, customField.Length);
            db.AddInParameter(sqlCommand, "@RegexValidation", SqlDbType.VarChar, customField.Regex);
            db.AddInParameter(sqlCommand, "@DepositSchemaName", SqlDbType.VarChar,
                                    customField.DepositSchemaName);
            db.AddInParameter(sqlCommand, "@IsRequired", SqlDbType.Bit, customField.IsRequired);
            // PickListItems must be non-null here, because Count is read directly. An empty list
            // is stored as SQL NULL rather than as an empty XML document.
            if (customField.PickListItems.Count > 0)
            {
                db.AddInParameter(sqlCommand, "@PickListItems", SqlDbType.Xml,
                                    customField.WriteList(customField.PickListItems));
            }
            else
            {
                db.AddInParameter(sqlCommand, "@PickListItems", SqlDbType.Xml, DBNull.Value);
            }
            db.AddInParameter(sqlCommand, "@DefaultValue", SqlDbType.VarChar,
                                    customField.DefaultValue);
            db.AddInParameter(sqlCommand, "@Constraints", SqlDbType.Int,
                                    customField.Constraints);
            db.AddInParameter(sqlCommand, "@AllowAccountDefaults", SqlDbType.Bit,
                                    customField.AllowAccountDefaults);
            db.AddInParameter(sqlCommand, "@IntelKey", SqlDbType.Bit, customField.IntelKey);
            db.AddInParameter(sqlCommand, "@X937Export", SqlDbType.Bit, customField.X937Export);
            db.AddInParameter(sqlCommand, "@Entity", SqlDbType.VarChar, Entity);
            db.AddInParameter(sqlCommand, "@EntityId", SqlDbType.UniqueIdentifier, EntityId);

            db.ExecuteNonQuery(sqlCommand, transaction);
        }

        /// <summary>
        /// Sends one UpdateCustomFieldLabelId call for each field whose State is still New, passing
        /// the field id, schema name and owner. Fields in any other state get no call, and State is
        /// not changed here.
        /// </summary>
        private static void UpdateCustomFieldLabelId(List<CustomField> customFields,
                                                    string Entity, Guid EntityId,
                                                        DbTransaction transaction)
        {
            SqlDatabase db = GetDatabase();
            foreach (CustomField customField in customFields)
            {
                if (customField.State == ObjectState.New)
                {
                    DbCommand sqlCommand = db.GetStoredProcCommand("UpdateCustomFieldLabelId");

                    db.AddInParameter(sqlCommand, "@CustomFieldId", SqlDbType.UniqueIdentifier,
                                            customField.CustomFieldId);
                    db.AddInParameter(sqlCommand, "@DepositSchemaName", SqlDbType.VarChar,
                                            customField.DepositSchemaName);
                    db.AddInParameter(sqlCommand, "@Entity", SqlDbType.VarChar, Entity);
                    db.AddInParameter(sqlCommand, "@EntityId", SqlDbType.UniqueIdentifier, EntityId);

                    db.ExecuteNonQuery(sqlCommand, transaction);
                }
            }

        }

        /// <summary>
        /// Update a custom field in the data store.
        /// </summary>
        /// <param name="customField">Custom field being updated.</param>
        /// <param name="Entity">What type of object the custom field belongs to.</param>
        /// <param name="EntityId">The guid of the custom field's parent object.</param>
        /// <param name="transaction">Transaction to participate on.</param>
        private static void UpdateCustomField(CustomField customField,
                                                string Entity, Guid EntityId,
                                                    DbTransaction transaction)
        {
            // Updates the field's own row first. It then handles account defaults, which are
            // stored separately and keyed by field and merchant.
            SqlDatabase db = GetDatabase();
            DbCommand sqlCommand = db.GetStoredProcCommand("UpdateCustomField");
            db.AddInParameter(sqlCommand, "@CustomFieldId", SqlDbType.UniqueIdentifier,
                                    customField.CustomFieldId);
            db.AddInParameter(sqlCommand, "@CustomFieldGroupId", SqlDbType.UniqueIdentifier,
                                    customField.CustomFieldGroupId);
            db.AddInParameter(sqlCommand, "@Name", SqlDbType.VarChar, customField.Name);
            db.AddInParameter(sqlCommand, "@DisplayName", SqlDbType.VarChar,
                                    customField.DisplayName);
            // Same "Date" to "DateTime" mapping as in AddCustomField, and it likewise changes the
            // caller's object.
            if (customField.FieldType.Equals("Date"))
            {
                customField.FieldType = "DateTime";
            }
            db.AddInParameter(sqlCommand, "@FieldType", SqlDbType.VarChar, customField.FieldType);
            db.AddInParameter(sqlCommand, "@FieldLength", SqlDbType.Int, customField.Length);
            db.AddInParameter(sqlCommand, "@RegexValidation", SqlDbType.VarChar, customField.Regex);
            db.AddInParameter(sqlCommand, "@DepositSchemaName", SqlDbType.VarChar,
                                    customField.DepositSchemaName);
            db.AddInParameter(sqlCommand, "@IsRequired", SqlDbType.Bit, customField.IsRequired);
            if (customField.PickListItems.Count > 0)
            {
                db.AddInParameter(sqlCommand, "@PickListItems", SqlDbType.Xml,
                                    customField.WriteList(customField.PickListItems));
            }
            else
            {
                db.AddInParameter(sqlCommand, "@PickListItems", SqlDbType.Xml, DBNull.Value);
            }
            db.AddInParameter(sqlCommand, "@DefaultValue", SqlDbType.VarChar,
                                    customField.DefaultValue);
            db.AddInParameter(sqlCommand, "@Constraints", SqlDbType.Int,
                                    customField.Constraints);
            db.AddInParameter(sqlCommand, "@AllowAccountDefaults", SqlDbType.Bit,
                                    customField.AllowAccountDefaults);
            db.AddInParameter(sqlCommand, "@IntelKey", SqlDbType.Bit, customField.IntelKey);
            db.AddInParameter(sqlCommand, "@X937Export", SqlDbType.Bit, customField.X937Export);
            
            db.ExecuteNonQuery(sqlCommand, transaction);

            // Account defaults are touched only when AccountDefaultsChanged is true. For a
            // merchant field that allows defaults, a non-empty list is written and an empty list
            // is removed for this merchant. For a merchant field that does not allow defaults,
            // only an empty list triggers a removal. For example, with AllowAccountDefaults false,
            // AccountDefaultsChanged true and 3 defaults, no call is made. For other entities, an
            // empty list removes the inherited defaults for the field.
            if (Entity.Equals(MerchantEntity))
            {
                if (customField.AllowAccountDefaults && customField.AccountDefaultsChanged)
                {
                    if (customField.AccountDefaults.Count > 0)
                    {
                        UpdateAccountDefaults(customField, EntityId, transaction);
                    }
                    else
                    {
                        RemoveAccountDefaults(customField, EntityId, transaction);
                    }
                }
                else if (customField.AccountDefaultsChanged)
                {
                    if (customField.AccountDefaults.Count.Equals(0))
                    {
                        RemoveAccountDefaults(customField, EntityId, transaction);
                    }
                }
            }
            else if (customField.AccountDefaultsChanged)
            {
                if (customField.AccountDefaults.Count.Equals(0))
                {
                    RemoveInheritedAccountDefaults(customField, transaction);
                }
            }
        }

        /// <summary>
        /// Replaces the stored defaults for one field and merchant with the field's whole
        /// AccountDefaults list, serialized as XML by WriteAccountDefaults. EntityId is passed as
        /// the merchant id.
        /// </summary>
        private static void UpdateAccountDefaults(CustomField customField,
                                                    Guid EntityId,
                                                    DbTransaction transaction)
        {
            SqlDatabase db = GetDatabase();
            DbCommand sqlCommand = db.GetStoredProcCommand("UpdateCustomFieldAccountDefaults");
            db.AddInParameter(sqlCommand, "@CustomFieldId", SqlDbType.UniqueIdentifier,
                                    customField.CustomFieldId);
            db.AddInParameter(sqlCommand, "@MerchantId", SqlDbType.UniqueIdentifier,
                                    EntityId);
            db.AddInParameter(sqlCommand, "@AccountDefaults", SqlDbType.Xml,
                                    customField.WriteAccountDefaults(customField.AccountDefaults));

            db.ExecuteNonQuery(sqlCommand, transaction);
        }

        /// <summary>
        /// Removes the account defaults of one field for a single merchant, given by EntityId.
        /// </summary>
        private static void RemoveAccountDefaults(CustomField customField, 
                                                    Guid EntityId,
                                                    DbTransaction transaction)
        {
            SqlDatabase db = GetDatabase();
            DbCommand sqlCommand = db.GetStoredProcCommand("RemoveCustomFieldAccountDefaults");
            db.AddInParameter(sqlCommand, "@CustomFieldId", SqlDbType.UniqueIdentifier,
                                    customField.CustomFieldId);
            db.AddInParameter(sqlCommand, "@MerchantId", SqlDbType.UniqueIdentifier,
                                    EntityId);

            db.ExecuteNonQuery(sqlCommand, transaction);
        }

        /// <summary>
        /// Removes inherited account defaults by field id only; no owner is passed to scope the
        /// call.
        /// </summary>
        private static void RemoveInheritedAccountDefaults(CustomField customField, DbTransaction transaction)
        {
            SqlDatabase db = GetDatabase();
            DbCommand sqlCommand = db.GetStoredProcCommand("RemoveInheritedCustomFieldAccountDefaults");
            db.AddInParameter(sqlCommand, "@CustomFieldId", SqlDbType.UniqueIdentifier,
                                    customField.CustomFieldId);

            db.ExecuteNonQuery(sqlCommand, transaction);
        }

        /// <summary>
        /// Remove the custom field from the data store.
        /// </summary>
        /// <param name="customField">Custom field being removed.</param>
        /// <param name="transaction">Transaction to participate on.</param>
        private static void RemoveCustomField(CustomField customField, DbTransaction transaction)
        {
            // Deletes by field id alone. The owner is not passed, unlike on insert.
            SqlDatabase db = GetDatabase();
            DbCommand sqlCommand = db.GetStoredProcCommand("RemoveCustomField");
            db.AddInParameter(sqlCommand, "@CustomFieldId", SqlDbType.UniqueIdentifier,
                                    customField.CustomFieldId);

            db.ExecuteNonQuery(sqlCommand, transaction);
        }

        /// <summary>
        /// Fills in account-default data on incoming Modified fields that did not carry
        /// AccountDefaults, copying it from the matching field in the reference list. Without this
        /// step, UpdateCustomField would act on unset defaults. A Modified field with no match in
        /// the reference list is switched to New, so UpdateCustomFieldGroup inserts it instead of
        /// updating a row that is not there.
        /// </summary>
        private static void FixCustomFieldsData(List<CustomField> operatingList, List<CustomField> referenceList)
        {
            // Convert the reference list to a dictionary to help with searching.
            var referenceDictionary = new Dictionary<string, CustomField>();
            foreach (CustomField field in referenceList)
            {
                // Dictionary.Add throws ArgumentException if the reference list holds the same
                // field id twice.
                referenceDictionary.Add(field.CustomFieldId.ToString(), field);
            }

            foreach (CustomField field in operatingList)
            {
                // Fields in any other state, or ones whose AccountDefaults flag is set, are left
                // untouched.
                if (field.State == ObjectState.Modified
                    && !field.IsPropertySet(CustomField.PropertyFlags.AccountDefaults))
                {
                    CustomField reference = null;
                    referenceDictionary.TryGetValue(field.CustomFieldId.ToString(), out reference);

                    if (reference != null)
                    {
                        // Copies AccountDefaults, AccountDefaultsChanged, AllowAccountDefaults,
                        // Constraints and DefaultValue from the reference field; all other
                        // incoming values are kept.
                        field.AccountDefaults = reference.AccountDefaults;
                        field.AccountDefaultsChanged = reference.AccountDefaultsChanged;
                        field.AllowAccountDefaults = reference.AllowAccountDefaults;
                        field.Constraints = reference.Constraints;
                        field.DefaultValue = reference.DefaultValue;
                    }
                    else
                    {
                        // For example, a Modified field whose id is missing from the reference
                        // list becomes New and is later saved through AddCustomField.
                        field.State = ObjectState.New;
                    }
                }
            }
        }

        private static void UpdateCustomFieldDisplayOrder(List<CustomField> customFields,
                                                            Guid entityId, string type, string level,
                                                            DbTransaction transaction)
        {
            // Clears the stored order for this entity, type and level, then re-adds the order one
            // field at a time. Both steps run in the same transaction, so the delete must come
            // first or the add calls would stack on top of old rows.
            SqlDatabase db = GetDatabase();
            DbCommand sqlCommand = db.GetStoredProcCommand("RemoveCustomFieldDisplayOrder");
            db.AddInParameter(sqlCommand, "@EntityId", SqlDbType.UniqueIdentifier, entityId);
            db.AddInParameter(sqlCommand, "@Type", SqlDbType.VarChar, type);
            db.AddInParameter(sqlCommand, "@Level", SqlDbType.VarChar, level);

            db.ExecuteNonQuery(sqlCommand, transaction);

            // Order numbers start at 1 and follow list order, skipping Removed fields. For
            // example, states [New, Removed, Modified] give orders 1 and 2, with no gap.
            int displayOrder = 0;
            foreach (CustomField customField in customFields)
            {
                if (customField.State != ObjectState.Removed)
                {
                    displayOrder++;
                    sqlCommand = db.GetStoredProcCommand("AddCustomFieldDisplayOrder");
                    db.AddInParameter(sqlCommand, "@CustomFieldGroupId", SqlDbType.UniqueIdentifier,
                                            customField.CustomFieldGroupId);
                    db.AddInParameter(sqlCommand, "@CustomFieldId", SqlDbType.UniqueIdentifier,
                                            customField.CustomFieldId);
                    db.AddInParameter(sqlCommand, "@EntityId", SqlDbType.UniqueIdentifier, entityId);
                    db.AddInParameter(sqlCommand, "@DisplayOrder", SqlDbType.Int, displayOrder);
                    db.AddInParameter(sqlCommand, "@Inherited", SqlDbType.Bit, customField.Inherited);

                    db.ExecuteNonQuery(sqlCommand, transaction);
                }
            }
        }

        /// <summary>
        /// Check custom fields limits
        /// </summary>
        /// <returns>CRUDOperationStatus enum</returns>
        public static CRUDOperationStatus CheckCustomFieldLimits(Guid EntityId, string Entity, int CustomFieldCount, string CustomFieldType)
        {

            // Asks the CheckCustomFieldLimits procedure whether CustomFieldCount fields of the
            // given type fit the entity's limit. It runs without a transaction argument.
            SqlDatabase db = GetDatabase();
            DbCommand sqlCommand = db.GetStoredProcCommand("CheckCustomFieldLimits");
            db.AddInParameter(sqlCommand, "@EntityId", SqlDbType.UniqueIdentifier, EntityId);
            db.AddInParameter(sqlCommand, "@Entity", SqlDbType.VarChar, Entity);
            db.AddInParameter(sqlCommand, "@CustomFieldCount", SqlDbType.Int, CustomFieldCount);
            db.AddInParameter(sqlCommand, "@CustomFieldType", SqlDbType.VarChar, CustomFieldType);
            db.AddOutParameter(sqlCommand, "@ReturnValue", SqlDbType.Int, 8);
            db.ExecuteNonQuery(sqlCommand);

            // The output integer is unboxed into CRUDOperationStatus. A NULL output would be
            // DBNull and make this cast throw.
            return (CRUDOperationStatus)db.GetParameterValue(sqlCommand, "@ReturnValue");
        }

        /// <summary>
        /// Get custom field limits
        /// </summary>
        /// <returns>The custom field limit</returns>
        public static int GetCustomFieldLimits(Guid EntityId, string Entity, string Type)
        {

            // Reads the entity's limit for the given type from an output parameter. It runs
            // without a transaction argument.
            SqlDatabase db = GetDatabase();
            DbCommand sqlCommand = db.GetStoredProcCommand("GetCustomFieldLimits");
            db.AddInParameter(sqlCommand, "@EntityId", SqlDbType.UniqueIdentifier, EntityId);
            db.AddInParameter(sqlCommand, "@Entity", SqlDbType.VarChar, Entity);
            db.AddInParameter(sqlCommand, "@Type", SqlDbType.VarChar, Type);
            db.AddOutParameter(sqlCommand, "@ReturnValue", SqlDbType.Int, 99);
            db.ExecuteNonQuery(sqlCommand);

            // The value is read from the command's parameter collection and unboxed to Int32, so a
            // NULL output throws InvalidCastException.
            return (Int32)sqlCommand.Parameters["@ReturnValue"].Value;
        }

        /// <summary>
        /// Builds one survey question from the current row. SortOrder and ParentId may be NULL and
        /// then keep their defaults; the other columns are cast directly and throw on NULL.
        /// </summary>
        public static SurveyQuestions LoadQuestion(IDataReader dataReader)
        {
            var surveyQuestion = new SurveyQuestions
            {
                QuestionId = (Guid)dataReader["QuestionId"],
                InstitutionId = (Guid)dataReader["InstitutionId"],
                Text = (string)dataReader["QuestionText"],
                Language = (string)dataReader["Language"],
            };

            if (dataReader["SortOrder"] != DBNull.Value)
            {
                surveyQuestion.DisplayOrder = (int)dataReader["SortOrder"];
            }

            if (dataReader["ParentId"] != DBNull.Value)
            {
                surveyQuestion.ParentId = (Guid)dataReader["ParentId"];
            }

            return surveyQuestion;
        }

        public static SurveyQuestions LoadQuestionForMerchant(IDataReader dataReader, SurveyData surveyData)
        {
            // SurveyData is shared across all rows of one read. SurveyId is taken from the first
            // row where it is still empty. A NULL SurveyId stores new Guid(), which equals
            // Guid.Empty, so the next row tries again.
            if (surveyData.SurveyId == Guid.Empty)
            {
                surveyData.SurveyId = dataReader["SurveyId"] == DBNull.Value ? new Guid() : (Guid)dataReader["SurveyId"];
            }
            // These are overwritten on every row, so the values from the last row read are the
            // ones kept.
            surveyData.DaysLeft = (int)dataReader["DaysLeft"];
            surveyData.IsSingleUserAllowedToFinishSurvey = (bool)dataReader["IsSingleUserAllowedToFinishSurvey"];

            var surveyQuestion = new SurveyQuestions
            {
                QuestionId = (Guid)dataReader["QuestionId"],
                InstitutionId = (Guid)dataReader["InstitutionId"],
                Text = (string)dataReader["QuestionText"],
                Language = (string)dataReader["Language"],
                Comments = dataReader["Comments"] != DBNull.Value ? (string)dataReader["Comments"] : string.Empty,
            };

            // A NULL Response means no answer was recorded, and the property keeps its default.
            if (dataReader["Response"] != DBNull.Value)
            {
                surveyQuestion.Response = (bool)dataReader["Response"];
            }

            if (dataReader["SortOrder"] != DBNull.Value)
            {
                surveyQuestion.DisplayOrder = (int)dataReader["SortOrder"];
            }

            return surveyQuestion;
        }

        /// <summary>
        /// Gets the saurvey questions.
        /// </summary>
        /// <param name="institutionId">The institution id.</param>
        /// <param name="language">The language.</param>
        /// <returns>list of SurveyQuestions</returns>
        public static List<SurveyQuestions> GetSurveyQuestions(Guid institutionId, string language)
        {
            // Returns every question row for the institution and language in the order the
            // procedure yields them. The list is empty when no rows match. The using block
            // disposes the reader even if a row fails to load.
            var surveyQuestionsList = new List<SurveyQuestions>();
            SqlDatabase db = GetDatabase();
            DbCommand sqlCommand = db.GetStoredProcCommand("GetSurveyQuestions");
            db.AddInParameter(sqlCommand, "@InstitutionId", SqlDbType.UniqueIdentifier, institutionId);
            db.AddInParameter(sqlCommand, "@language", SqlDbType.NVarChar, language);

            using (IDataReader dataReader = db.ExecuteReader(sqlCommand))
            {
                while (dataReader.Read())
                {
                    surveyQuestionsList.Add(LoadQuestion(dataReader));
                }
            }

            return surveyQuestionsList;
        }

        /// <summary>
        /// Applies each question's pending change on the transaction. It resets the static
        /// IsQuestionHasUserResponse flag before the loop, so the flag reports only on this batch.
        /// Questions in any other state are skipped.
        /// </summary>
        private static void UpdateSurveyQuestionsGroup(List<SurveyQuestions> surveyQuestions, DbTransaction transaction)
        {
            var compareComments = false;
            IsQuestionHasUserResponse = false;        
            foreach (var surveyQuestion in surveyQuestions)
            {
                switch (surveyQuestion.State)
                {
                    case ObjectState.New:
                        AddSurveyQuestion(surveyQuestion, transaction);
                        break;
                    case ObjectState.Modified:
                        UpdateSurveyQuestion(surveyQuestion, transaction);                      
                        break;
                    case ObjectState.Removed:
                        if (RemoveSurveyQuestion(surveyQuestion, transaction) == CRUDOperationStatus.QuestionHasUserResponse)
                        {
                            compareComments = true;
                            IsQuestionHasUserResponse = true;
                        } 
                        break;
                }

                // The loop stops at the first removal that reports user responses. Changes already
                // sent stay pending on the transaction for the caller to commit or roll back. For
                // example, with [Modified, Removed with responses, New], the update runs, the flag
                // is set and the New question is never added.
                if (compareComments)
                {
                    break;
                }
            }           
        }
        
        /// <summary>
        /// Inserts a question with all its columns, including language, parent and institution.
        /// </summary>
        private static void AddSurveyQuestion(SurveyQuestions surveyQuestion, DbTransaction transaction)
        {
            SqlDatabase db = GetDatabase();
            DbCommand sqlCommand = db.GetStoredProcCommand("AddSurveyQuestion");

            db.AddInParameter(sqlCommand, "@QuestionId", SqlDbType.UniqueIdentifier, surveyQuestion.QuestionId);
            db.AddInParameter(sqlCommand, "@Language", SqlDbType.VarChar, surveyQuestion.Language);
            db.AddInParameter(sqlCommand, "@SortOrder", SqlDbType.Int, surveyQuestion.DisplayOrder);
            db.AddInParameter(sqlCommand, "@QuestionText", SqlDbType.Text, surveyQuestion.Text);
            db.AddInParameter(sqlCommand, "@ParentId", SqlDbType.UniqueIdentifier, surveyQuestion.ParentId);
            db.AddInParameter(sqlCommand, "@InstitutionId", SqlDbType.UniqueIdentifier, surveyQuestion.InstitutionId);           

            db.ExecuteNonQuery(sqlCommand, transaction);
        }

        /// <summary>
        /// Only SortOrder and QuestionText are sent, so language, parent and institution cannot be
        /// changed through this path.
        /// </summary>
        private static void UpdateSurveyQuestion(SurveyQuestions surveyQuestion, DbTransaction transaction)
        {
            SqlDatabase db = GetDatabase();
            DbCommand sqlCommand = db.GetStoredProcCommand("UpdateSurveyQuestion");

            db.AddInParameter(sqlCommand, "@QuestionId", SqlDbType.UniqueIdentifier, surveyQuestion.QuestionId);
            db.AddInParameter(sqlCommand, "@SortOrder", SqlDbType.Int, surveyQuestion.DisplayOrder);
            db.AddInParameter(sqlCommand, "@QuestionText", SqlDbType.Text, surveyQuestion.Text);

            db.ExecuteNonQuery(sqlCommand, transaction);
        }

        /// <summary>
        /// Runs the removal and reads its status output. A value of 1 maps to
        /// QuestionHasUserResponse; every other number maps to Success.
        /// </summary>
        private static CRUDOperationStatus RemoveSurveyQuestion(SurveyQuestions surveyQuestion, DbTransaction transaction)
        {
            SqlDatabase db = GetDatabase();
            DbCommand sqlCommand = db.GetStoredProcCommand("RemoveSurveyQuestion");
            db.AddInParameter(sqlCommand, "@QuestionId", SqlDbType.UniqueIdentifier, surveyQuestion.QuestionId);
            db.AddOutParameter(sqlCommand, "@ReturnValue", SqlDbType.Int, 8);

            db.ExecuteNonQuery(sqlCommand, transaction);

            var status = Convert.ToInt32(db.GetParameterValue(sqlCommand, "@ReturnValue"));

            if (status == 1)
            {
                return CRUDOperationStatus.QuestionHasUserResponse;
            }

            return CRUDOperationStatus.Success;
        }

        /// <summary>
        /// Gets the saurvey questions for merchant.
        /// </summary>
        /// <param name="surveyQuestionRequest">The request with the institution id, language, user id and the date on which to check survey availability.</param>
        /// <returns>SurveyData object and  including the list of SurveyQuestions</returns>
        public static SurveyData GetSurveyQuestionsForMerchant(SurveyQuestionRequest surveyQuestionRequest)
        {
            // Starts with an empty question list, and LoadQuestionForMerchant fills in SurveyId,
            // DaysLeft and the single-user flag from the rows. If the procedure returns no rows,
            // the list stays empty and those fields keep their defaults.
            SurveyData surveyData = new SurveyData();
            surveyData.QuestionsList = new List<SurveyQuestions>();
            SqlDatabase db = GetDatabase();
            DbCommand sqlCommand = db.GetStoredProcCommand("GetSurveyQuestionsForMerchant");
            db.AddInParameter(sqlCommand, "@InstitutionId", SqlDbType.UniqueIdentifier, surveyQuestionRequest.InstitutionId);
            db.AddInParameter(sqlCommand, "@language", SqlDbType.NVarChar, surveyQuestionRequest.Language);
            db.AddInParameter(sqlCommand, "@UserId", SqlDbType.UniqueIdentifier, surveyQuestionRequest.UserId);
            db.AddInParameter(sqlCommand, "@SurveyAvailableDate", SqlDbType.DateTime, surveyQuestionRequest.SurveyAvailableDate);
            // Each row adds one question and may also update the shared survey-level values in
            // surveyData.
            using (IDataReader dataReader = db.ExecuteReader(sqlCommand))
            {
                while (dataReader.Read())
                {
                    surveyData.QuestionsList.Add(LoadQuestionForMerchant(dataReader, surveyData));
                }
            }

            return surveyData;
        }

        /// <summary>
        /// Saves the survey data.
        /// </summary>
        /// <returns>result</returns>
        public static bool SaveSurveyData(SurveyData surveyData)
        {
            // Serializes the whole SurveyData to UTF-8 XML, strips namespaces with
            // RemoveAllNamespaces and sends it as a single XML parameter, outside any transaction.
            bool result = true;
            string xml = surveyData.ToXmlDocument(Encoding.UTF8).OuterXml;

            SqlDatabase db = GetDatabase();
            DbCommand sqlCommand = db.GetStoredProcCommand("SaveSurveyData");
            db.AddInParameter(sqlCommand, "@XmlDoc", SqlDbType.Xml, RemoveAllNamespaces(xml));

            // Success means exactly one affected row. A count of 0 or 2 returns false, and so does
            // -1, which SQL Server reports when the procedure sets NOCOUNT ON.
            if (db.ExecuteNonQuery(sqlCommand) != 1)
            {
                result = false;
            }

            return result;
        }        
    }
}
