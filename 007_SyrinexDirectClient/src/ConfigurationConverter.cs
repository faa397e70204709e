/*
 * Builds the client's runtime configuration objects from gateway-side settings: the capture setup
 * from an institution, device settings from a scanner, device record and image-quality settings,
 * and capture-grid columns from field lists. Only ToDirectConfiguration touches shared state, by
 * replacing the static CaptureKeyType.AvailableKeyTypes. Device conversion copies each source onto
 * one new object through overloaded helpers, then overwrites the directories and sequence settings
 * with fixed values. The run-control overloads all end in the four-argument version, which walks
 * the field list in order and emits one grid column per visible field, with a few name-based
 * exceptions.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Syrinex.Direct.Configuration;
using Syrinex.Direct.DepositGateway.Configuration;
using SolneRo;
using DeviceConfiguration = Syrinex.Direct.Configuration.DeviceConfiguration;

namespace Syrinex.Direct.Client
{
    public class ConfigurationConverter
    {
        /// <summary>
        /// Requires institution and its ItemTypeConfiguration.ItemTypeConfig to be non-null; a null
        /// captureFields only leaves the key collection empty. The result holds exactly one key
        /// type, named String with an empty pattern, and an empty error-code collection.
        /// </summary>
        public static DirectConfiguration ToDirectConfiguration(Institution institution, List<CaptureField> captureFields)
        {
            var directConfig = new DirectConfiguration();

            directConfig.CreditsFirst = institution.CreditsFirst;
            directConfig.CaptureKeyTypes = new Collections.CaptureKeyTypeCollection();
            var stringType = new CaptureKeyType {Name = "String", RegularExpression = string.Empty};
            directConfig.CaptureKeyTypes.Add(stringType);
            // Publishes the new type collection through a static property, so it is shared
            // process-wide and reflects whichever conversion ran last; every key below refers to
            // this type by the name String.
            CaptureKeyType.AvailableKeyTypes = directConfig.CaptureKeyTypes;

            directConfig.CaptureKeys = new Collections.CaptureKeyCollection();
            if (captureFields != null)
            {
                foreach (CaptureField field in captureFields)
                {
                    // Each field becomes a String key with the field's name and length; a key the
                    // collection's Contains already reports is skipped, so the first of any
                    // duplicates wins.
                    var key = new CaptureKey {Name = field.Name, Length = field.Length, KeyTypeName = "String"};
                    if (!directConfig.CaptureKeys.Contains(key)) directConfig.CaptureKeys.Add(key);
                }
            }

            directConfig.ImageTemplates = new Syrinex.Imaging.ImageTemplateCollection();
            // Templates and item types are copied by reference from the institution's
            // configuration, with repeats dropped the same way as keys.
            foreach (Syrinex.Imaging.ImageTemplate template in institution.ItemTypeConfiguration.ItemTypeConfig.ImageTemplates)
            {
                if (!directConfig.ImageTemplates.Contains(template)) directConfig.ImageTemplates.Add(template);
            }

            directConfig.ItemTypes = new Collections.CaptureItemTypeCollection();
            foreach (CaptureItemType itemType in institution.ItemTypeConfiguration.ItemTypeConfig.ItemTypes)
            {
                if (!directConfig.ItemTypes.Contains(itemType)) directConfig.ItemTypes.Add(itemType);
            }

            directConfig.CaptureErrorCodes = new Collections.CaptureErrorCollection();

            return directConfig;
        }

        /// <summary>
        /// Any source may be null; its helper then does nothing and those properties keep their
        /// defaults. The helpers write disjoint properties, so their order does not change the
        /// result, and the directories and sequence settings are fixed afterwards regardless.
        /// </summary>
        public static DeviceConfiguration ToDeviceConfiguration(DepositGateway.Configuration.DeviceConfiguration devCfg, Scanner scanner, IqaConfiguration iqaCfg)
        {
            var newCfg = new DeviceConfiguration();
            CopyToDeviceConfiguration(newCfg, scanner);
            CopyToDeviceConfiguration(newCfg, devCfg);
            CopyToDeviceConfiguration(newCfg, iqaCfg);

            newCfg.BankParmsDirectory = "";
            newCfg.DataDirectory = "";

            ResetSequenceConfiguration(newCfg);

            return newCfg;
        }

        /// <summary>
        /// Replaces the sequence object rather than editing it. Max and Warn are both 999999999,
        /// the largest nine-digit value, matching SequenceLength 9.
        /// </summary>
        private static void ResetSequenceConfiguration(DeviceConfiguration newCfg)
        {
            newCfg.SequenceConfiguration = new CaptureSequenceConfiguration();
            newCfg.SequenceConfiguration.Max = 999999999;
            newCfg.SequenceConfiguration.Reset = 0;
            newCfg.SequenceConfiguration.SequenceLength = 9;
            newCfg.SequenceConfiguration.Warn = 999999999;
            newCfg.SequenceConfiguration.Increment = 10;
        }

        private static void CopyToDeviceConfiguration(DeviceConfiguration newCfg, IqaConfiguration iqaCfg)
        {
            // Takes the inner IqaConfig, not the wrapper; a null wrapper leaves IqaConfiguration
            // untouched.
            if (iqaCfg != null) newCfg.IqaConfiguration = iqaCfg.IqaConfig;
        }

        private static void CopyToDeviceConfiguration(DeviceConfiguration newCfg, DepositGateway.Configuration.DeviceConfiguration devCfg)
        {
            if (devCfg != null)
            {
                // Mostly a one-to-one copy, but some names change: AmountRejectCriticalError feeds
                // RecognitionCriticalError, SortPatternInstitution feeds Institution, IqaEnabled
                // feeds Iqa, and EndorsementEnabled feeds RearEndorsement.
                newCfg.RecognitionCriticalError = devCfg.AmountRejectCriticalError;
                newCfg.DupChecking = devCfg.DuplicateCheckingEnabled;
                newCfg.DupCheckingHistorySize = devCfg.DuplicateHistorySize;
                newCfg.DuplicateItemCriticalError = devCfg.DuplicateItemCriticalError;
                newCfg.EndorsementLine1 = devCfg.EndorsementLine1;
                newCfg.EndorsementLine2 = devCfg.EndorsementLine2;
                newCfg.EndorsementLine3 = devCfg.EndorsementLine3;
                newCfg.Institution = devCfg.SortPatternInstitution;
                newCfg.Iqa = devCfg.IqaEnabled;
                newCfg.Iqa1CriticalError = devCfg.Iqa1CriticalError;
                newCfg.Iqa2CriticalError = devCfg.Iqa2CriticalError;
                newCfg.RearEndorsement = devCfg.EndorsementEnabled;
                newCfg.SortPatternId = devCfg.SortPatternId;
                newCfg.BOFDEndorsement = devCfg.BOFDEndorsement;
                newCfg.CaptureProfileName = devCfg.CaptureProfileName;
                newCfg.InstitutionTR = devCfg.InstitutionTR;
                newCfg.InstitutionName = devCfg.InstitutionName;
                newCfg.InstitutionContactPhone = devCfg.InstitutionContactPhone;
                newCfg.MerchantName = devCfg.MerchantName;
                newCfg.MerchantContactPhone = devCfg.MerchantContactPhone;
                newCfg.Account = devCfg.Account;
                newCfg.LocationName = devCfg.LocationName;
                newCfg.LocationContactName = devCfg.LocationContactName;
                newCfg.LocationContactPhone = devCfg.LocationContactPhone;
                newCfg.PayeeEndorsementLine1 = devCfg.PayeeEndorsementLine1;
                newCfg.PayeeEndorsementLine2 = devCfg.PayeeEndorsementLine2;
                newCfg.PayeeEndorsementLine3 = devCfg.PayeeEndorsementLine3;
                newCfg.PayeeEndorsementLine4 = devCfg.PayeeEndorsementLine4;
                newCfg.PayeeEndorsementFontName = devCfg.PayeeEndorsementFontName;
                newCfg.PayeeEndorsementFontSize = devCfg.PayeeEndorsementFontSize;
                newCfg.PayeeEndorsement = devCfg.PayeeEndorsement;
                newCfg.SequencePrefix = devCfg.SequencePrefix;
                newCfg.EnterpriseDuplicateCheckingEnabled = devCfg.EnterpriseDuplicateCheckingEnabled;
                newCfg.EnterpriseDuplicateItemCriticalError = devCfg.EnterpriseDuplicateItemCriticalError;
                // An image type other than Bitonal, GrayScale or Both throws ArgumentException
                // here, so no device configuration is returned.
                newCfg.CaptureType = devCfg.CaptureType.ToItemColorDepth();
                newCfg.EndorsementDateFormat = devCfg.EndorsementDateFormat;
            }
        }

        /// <summary>
        /// Public, unlike the other two copy helpers; it sets only the three scanner-derived
        /// properties and leaves the rest of newCfg as it was. DreamDownStream goes to
        /// DownStreamDream and DreamInLine to InlineDream.
        /// </summary>
        public static void CopyToDeviceConfiguration(DeviceConfiguration newCfg, Scanner scanner)
        {
            if (scanner != null)
            {
                newCfg.CaptureDeviceLibrary = scanner.DeviceLibrary;
                newCfg.DownStreamDream = scanner.DreamDownStream;
                newCfg.InlineDream = scanner.DreamInLine;
            }
        }

        /// <summary>
        /// The suppressed warning concerns disposable objects made inside; the configuration is
        /// handed back to the caller, not disposed here. This overload adds neither the batch item
        /// type nor the coupon column.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
        public static CaptureRunControlConfiguration ToRunControlConfiguration(List<CaptureField> fields, List<CustomField> customFields)
        {
            return ToRunControlConfiguration(fields, customFields, false);
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
        public static CaptureRunControlConfiguration ToRunControlConfiguration(List<CaptureField> fields, List<CustomField> customFields, BranchClientSettings clientSettings)
        {
            // clientSettings must be non-null; the columns match the two-list overload, then
            // CaptureRefreshRate sets UpdateTriggerItemCount.
            var runCtrlCfg = ToRunControlConfiguration(fields, customFields, false);
            runCtrlCfg.UpdateTriggerItemCount = clientSettings.CaptureRefreshRate;
            return runCtrlCfg;
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
        public static CaptureRunControlConfiguration ToRunControlConfiguration(List<CaptureField> fields, List<CustomField> customFields, bool addBatchItemType)
        {
            return ToRunControlConfiguration(fields, customFields, addBatchItemType, false);
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
        public static CaptureRunControlConfiguration ToRunControlConfiguration(List<CaptureField> fields, List<CustomField> customFields, bool addBatchItemType, bool addCouponCaptureColumn)
        {
            // Columns are appended to DisplayFields in order, so a requested coupon column always
            // comes first.
            var runCtrlCfg = new CaptureRunControlConfiguration();
            if (addCouponCaptureColumn)
            {
                var couponColumn = new CaptureGridColumn
                {
                    DataField = "CouponTransactionIndicator",
                    DisplayText = "CouponTransactionIndicator",
                    ReadOnly = true,
                    DefaultSize = 10
                };
                runCtrlCfg.DisplayFields.Add(couponColumn);
            }
            // fields must be non-null. A field with Visible false yields nothing, not even a
            // CustomFields expansion or the batch item column.
            foreach (CaptureField field in fields)
            {
                if (field.Visible)
                {
                    var column = new CaptureGridColumn();
                    // Names are matched ignoring case under the current culture; for example a
                    // field named amount binds to FormattedAmount but keeps its own DisplayName
                    // and ReadOnly. ItemId and DepositId both bind to Id.
                    if (field.Name.Equals("Amount", System.StringComparison.CurrentCultureIgnoreCase))
                    {
                        column.DataField = "FormattedAmount";
                    }
                    else if (field.Name.Equals("AnalysisStatus", System.StringComparison.CurrentCultureIgnoreCase))
                    {
                        column.DataField = "Status";
                    }
                    else if (field.Name.Equals("ItemId", System.StringComparison.CurrentCultureIgnoreCase))
                    {
                        column.DataField = "Id";
                    }
                    else if (field.Name.Equals("IsCancelled", System.StringComparison.CurrentCultureIgnoreCase))
                    {
                        column.DataField = "Cancelled";
                    }
                    else if (field.Name.Equals("CapturedDate", System.StringComparison.CurrentCultureIgnoreCase) || field.Name.Equals("CapturedProcessingDate", System.StringComparison.CurrentCultureIgnoreCase))
                    {
                        column.DataField = "Created";
                    }
                    else if (field.Name.Equals("CurrentProcessingDate", System.StringComparison.CurrentCultureIgnoreCase))
                    {
                        column.DataField = "ProcessingDate";
                    }
                    else if (field.Name.Equals("DepositId", System.StringComparison.CurrentCultureIgnoreCase))
                    {
                        column.DataField = "Id";
                    }
                    else if (field.Name.Equals("CustomFields", System.StringComparison.CurrentCultureIgnoreCase))
                    {
                        // Expands into one column per custom field, in list order, taking text,
                        // size and binding from the custom field but ReadOnly from this entry;
                        // customFields must then be non-null, and an empty list adds nothing.
                        foreach (CustomField customField in customFields)
                        {
                            column.DisplayText = customField.DisplayName;
                            column.ReadOnly = field.ReadOnly;
                            column.DefaultSize = customField.Length;
                            column.DataField = customField.Name;
                            runCtrlCfg.DisplayFields.Add(column);
                            // A fresh column is needed each pass because DisplayFields keeps the
                            // added reference; reusing one object would make every added column
                            // show the last custom field.
                            column = new CaptureGridColumn();
                        }
                        // Skips the shared steps below, which would otherwise add one more column
                        // for the CustomFields entry itself.
                        continue;
                    }
                    else
                    {
                        column.DataField = field.Name;
                    }

                    column.DisplayText = field.DisplayName;
                    column.ReadOnly = field.ReadOnly;
                    column.DefaultSize = field.DisplaySize;
                    runCtrlCfg.DisplayFields.Add(column);

                    // With batch item types requested, an AmountType column is followed directly
                    // by a BatchItemType column reusing its display text, ReadOnly flag and size.
                    if (field.Name.Equals("AmountType", System.StringComparison.CurrentCultureIgnoreCase) & addBatchItemType)
                    {
                        var batchColumn = new CaptureGridColumn();
                        batchColumn.DataField = "BatchItemType";
                        batchColumn.DisplayText = field.DisplayName;
                        batchColumn.ReadOnly = field.ReadOnly;
                        batchColumn.DefaultSize = field.DisplaySize;
                        runCtrlCfg.DisplayFields.Add(batchColumn);
                    }
                }
            }
            return runCtrlCfg;
        }
    }
}
