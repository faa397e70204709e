/*
 * Serves the branch client's localized texts from the assembly's embedded resources. One resource
 * manager, created on first use, backs every property. Each property looks up its own key in the
 * culture held by Culture every time it is read, so nothing is cached here and a change to Culture
 * shows on the next read. The properties are thin wrappers, kept in alphabetical order by key and
 * grouped by the Label, Message and Title prefixes.
 */
namespace Syrinex.Direct.Branch.Properties
{
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// The branch client's texts, read from Resources.resx.
    /// </summary>
    internal class Resources
    {
        /// <summary>
        /// Stays null until ResourceManager is first read, and it is assigned only in that getter.
        /// </summary>
        private static ResourceManager resourceMan;

        /// <summary>
        /// Every string property reads through this getter, so the first string read from any
        /// thread creates the manager.
        /// </summary>
        internal static ResourceManager ResourceManager
        {
            // The base name must equal the manifest name of the embedded resources: the root
            // namespace plus the folder and file name, without the .resx extension. If the two
            // differ, the first GetString call throws MissingManifestResourceException rather than
            // returning null. The ?? expression stores the new manager in the field and returns it
            // in one step.
            get { return resourceMan ?? (resourceMan = new ResourceManager("Syrinex.Direct.Branch.Properties.Resources", typeof(Resources).Assembly)); }
        }

        /// <summary>
        /// Null by default, in which case GetString uses the thread's current UI culture. A culture
        /// without its own entry falls back through its parent cultures to the neutral resources.
        /// Because this property is static, a value set here applies to every thread and every
        /// later lookup.
        /// </summary>
        internal static CultureInfo Culture { get; set; }

        /// <summary>
        /// Each key literal must match the resx entry name exactly, since lookups are
        /// case-sensitive. The property name and the key are separate, so renaming a property
        /// leaves the key as it was.
        /// </summary>
        internal static string LabelAddress { get { return ResourceManager.GetString("LabelAddress", Culture); } }
        internal static string LabelBrand { get { return ResourceManager.GetString("LabelBrand", Culture); } }
        internal static string LabelDeviceDuplicate { get { return ResourceManager.GetString("LabelDeviceDuplicate", Culture); } }
        internal static string LabelEnterpriseDuplicate { get { return ResourceManager.GetString("LabelEnterpriseDuplicate", Culture); } }
        internal static string LabelItemId { get { return ResourceManager.GetString("LabelItemId", Culture); } }
        internal static string LabelModel { get { return ResourceManager.GetString("LabelModel", Culture); } }
        internal static string LabelName { get { return ResourceManager.GetString("LabelName", Culture); } }
        internal static string LabelTransactionId { get { return ResourceManager.GetString("LabelTransactionId", Culture); } }
        /// <summary>
        /// GetString returns null rather than throwing when no resource set in the fallback chain
        /// holds the key, so a missing entry reaches callers as a null string.
        /// </summary>
        internal static string MessageCancelResultNotFound { get { return ResourceManager.GetString("MessageCancelResultNotFound", Culture); } }
        internal static string MessageCancelResultReleased { get { return ResourceManager.GetString("MessageCancelResultReleased", Culture); } }
        internal static string MessageCancelResultSuccess { get { return ResourceManager.GetString("MessageCancelResultSuccess", Culture); } }
        internal static string MessageCannotAddVirtualItemToCurrentRun { get { return ResourceManager.GetString("MessageCannotAddVirtualItemToCurrentRun", Culture); } }
        internal static string MessageCannotInitScanner { get { return ResourceManager.GetString("MessageCannotInitScanner", Culture); } }
        internal static string MessageCannotInsertAtLocation { get { return ResourceManager.GetString("MessageCannotInsertAtLocation", Culture); } }
        internal static string MessageCannotLocateItemData { get { return ResourceManager.GetString("MessageCannotLocateItemData", Culture); } }
        /// <summary>
        /// The key keeps the spelling Retreive. Changing the literal here without changing the
        /// matching resx entry makes this property return null.
        /// </summary>
        internal static string MessageCannotRetreiveRunsFromCache { get { return ResourceManager.GetString("MessageCannotRetreiveRunsFromCache", Culture); } }
        internal static string MessageCannotRetrieveItem { get { return ResourceManager.GetString("MessageCannotRetrieveItem", Culture); } }
        internal static string MessageCannotRetrieveRunsFromCE { get { return ResourceManager.GetString("MessageCannotRetrieveRunsFromCE", Culture); } }
        internal static string MessageCannotRetrieveTransaction { get { return ResourceManager.GetString("MessageCannotRetrieveTransaction", Culture); } }
        internal static string MessageCannotUpdateConfigWhileScanning { get { return ResourceManager.GetString("MessageCannotUpdateConfigWhileScanning", Culture); } }
        internal static string MessageCaptureDeviceException { get { return ResourceManager.GetString("MessageCaptureDeviceException", Culture); } }
        internal static string MessageClickToRepair { get { return ResourceManager.GetString("MessageClickToRepair", Culture); } }
        internal static string MessageConfirmCancel { get { return ResourceManager.GetString("MessageConfirmCancel", Culture); } }
        internal static string MessageConfirmExport { get { return ResourceManager.GetString("MessageConfirmExport", Culture); } }
        internal static string MessageDisconnecting { get { return ResourceManager.GetString("MessageDisconnecting", Culture); } }
        internal static string MessageErrorRepairingDeviceTryAgain { get { return ResourceManager.GetString("MessageErrorRepairingDeviceTryAgain", Culture); } }
        internal static string MessageExportComplete { get { return ResourceManager.GetString("MessageExportComplete", Culture); } }
        internal static string MessageFailedItems { get { return ResourceManager.GetString("MessageFailedItems", Culture); } }
        internal static string MessageGenericErrorContactSysAdmin { get { return ResourceManager.GetString("MessageGenericErrorContactSysAdmin", Culture); } }
        internal static string MessageImageNotAvailable { get { return ResourceManager.GetString("MessageImageNotAvailable", Culture); } }
        internal static string MessageInvalidArguments { get { return ResourceManager.GetString("MessageInvalidArguments", Culture); } }
        internal static string MessageInvalidIdFormat { get { return ResourceManager.GetString("MessageInvalidIdFormat", Culture); } }
        internal static string MessageItemsWithErrors { get { return ResourceManager.GetString("MessageItemsWithErrors", Culture); } }
        internal static string MessageNoReportsFound { get { return ResourceManager.GetString("MessageNoReportsFound", Culture); } }
        internal static string MessageOriginalItemNotAvailable { get { return ResourceManager.GetString("MessageOriginalItemNotAvailable", Culture); } }
        internal static string MessageReconnecting { get { return ResourceManager.GetString("MessageReconnecting", Culture); } }
        internal static string MessageRepairDeviceConnection { get { return ResourceManager.GetString("MessageRepairDeviceConnection", Culture); } }
        internal static string MessageReportExecutionException { get { return ResourceManager.GetString("MessageReportExecutionException", Culture); } }
        internal static string MessageRestrictedItem { get { return ResourceManager.GetString("MessageRestrictedItem", Culture); } }
        internal static string MessageScannerInUse { get { return ResourceManager.GetString("MessageScannerInUse", Culture); } }
        internal static string MessageServerError { get { return ResourceManager.GetString("MessageServerError", Culture); } }
        internal static string MessageSubmittingImages { get { return ResourceManager.GetString("MessageSubmittingImages", Culture); } }
        internal static string MessageSubmittingItems { get { return ResourceManager.GetString("MessageSubmittingItems", Culture); } }
        /// <summary>
        /// The client assembly's Resources class has a property with this same key, but it reads a
        /// different resource file through its own manager, so the two texts can differ.
        /// </summary>
        internal static string MessageUnknownError { get { return ResourceManager.GetString("MessageUnknownError", Culture); } }
        internal static string MessageUnknownRun { get { return ResourceManager.GetString("MessageUnknownRun", Culture); } }
        internal static string MessageZeroAmountItems { get { return ResourceManager.GetString("MessageZeroAmountItems", Culture); } }
        /// <summary>
        /// Title entries are read the same way as the others. Adding one needs both a resx entry
        /// and a property whose key literal matches it, placed in alphabetical order.
        /// </summary>
        internal static string TitleCancel { get { return ResourceManager.GetString("TitleCancel", Culture); } }
        internal static string TitleCancelResult { get { return ResourceManager.GetString("TitleCancelResult", Culture); } }
        internal static string TitleCannotInsertItem { get { return ResourceManager.GetString("TitleCannotInsertItem", Culture); } }
        internal static string TitleCannotReplaceImage { get { return ResourceManager.GetString("TitleCannotReplaceImage", Culture); } }
        internal static string TitleConfirmExport { get { return ResourceManager.GetString("TitleConfirmExport", Culture); } }
        internal static string TitleDeviceError { get { return ResourceManager.GetString("TitleDeviceError", Culture); } }
        internal static string TitleDuplicateReviewForm { get { return ResourceManager.GetString("TitleDuplicateReviewForm", Culture); } }
        /// <summary>
        /// Like MessageUnknownError, this key also exists in the client assembly's resources, and
        /// each class resolves it only against its own file.
        /// </summary>
        internal static string TitleError { get { return ResourceManager.GetString("TitleError", Culture); } }
        internal static string TitleExportComplete { get { return ResourceManager.GetString("TitleExportComplete", Culture); } }
        internal static string TitleExportError { get { return ResourceManager.GetString("TitleExportError", Culture); } }
        internal static string TitleFailedItems { get { return ResourceManager.GetString("TitleFailedItems", Culture); } }
        internal static string TitleItemId { get { return ResourceManager.GetString("TitleItemId", Culture); } }
        internal static string TitleItemsWithErrors { get { return ResourceManager.GetString("TitleItemsWithErrors", Culture); } }
        internal static string TitleSearchError { get { return ResourceManager.GetString("TitleSearchError", Culture); } }
        internal static string TitleTransactionId { get { return ResourceManager.GetString("TitleTransactionId", Culture); } }
        internal static string TitleUnknownRun { get { return ResourceManager.GetString("TitleUnknownRun", Culture); } }
        internal static string TitleWarning { get { return ResourceManager.GetString("TitleWarning", Culture); } }
        /// <summary>
        /// Resolved against Culture at the moment of the call, like every entry above, so a caller
        /// that switches culture between two reads can get texts in two languages.
        /// </summary>
        internal static string TitleZeroAmountItems { get { return ResourceManager.GetString("TitleZeroAmountItems", Culture); } }
    }
}
