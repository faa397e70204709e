/*
 * Defines the branch privilege names as constants and sorts them into two sets. A fixed subset
 * needs supervisor approval and has its own prompt text; a larger set marks a user as a branch
 * client. Both sets are lists built on first access and reused afterwards. Membership tests are
 * exact, case-sensitive string matches. GetPrivilegeDescription has a case for every approval
 * privilege, so its default text only answers for names outside that set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Syrinex.Direct.Messaging;
using Syrinex.Direct.Client;

namespace Syrinex.Direct.Branch
{
    /// <summary>
    /// Each value is the group name, an underscore and the privilege name, e.g. "Capture
    /// Run_SubmitRun". These strings are what the privilege checks compare, so a changed value
    /// stops matching any entry that used the old text.
    /// </summary>
    public class BranchPrivilege
    {
        // Administrative
        public const string ChangeBranch = "Administrative_ChangeBranch";
        public const string ChangeProcessingDate = "Administrative_ChangeProcessingDate";
        public const string GenerateAdditionalEOD = "Administrative_GenerateAdditionalEOD";
        public const string GenerateEOD = "Administrative_GenerateEOD";
        public const string GenerateReports = "Administrative_GenerateReports";
        public const string Messages = "Administrative_Messages";
        public const string RejectMessage = "Administrative_RejectMessage";
        public const string RescanItems = "Administrative_RescanItems";
        public const string ReviewRuns = "Administrative_ReviewRuns";

        // Capture Run
        public const string CaptureRun = "Capture Run_CaptureRun";
        public const string CaptureRunAfterEOD = "Capture Run_CaptureRunAfterEOD";
        public const string EndCaptureRun = "Capture Run_EndCaptureRun";
        public const string ExitWithCachedRuns = "Capture Run_ExitWithCachedRuns";
        public const string SubmitRun = "Capture Run_SubmitRun";

        // CaptureAPI
        public const string CaptureAPIUser = "CaptureAPI_CaptureAPIUser";

        // Items
        public const string CancelRun = "Items_CancelRun";
        public const string CutPasteRun = "Items_CutPasteRun";
        public const string InsertPhysicalItem = "Items_InsertPhysicalItem";
        public const string InsertVirtualItem = "Items_InsertVirtualItem";
        public const string OverrideCriticalError = "Items_OverrideCriticalError";
        public const string OverrideError = "Items_OverrideError";
        public const string RejectRepair = "Items_RejectRepair";
        public const string RemoveItem = "Items_RemoveItem";
        public const string ReplaceImage = "Items_ReplaceImage";
        public const string ReviewDuplicates = "Items_ReviewDuplicates";
        public const string SaveImageOrientation = "Items_SaveImageOrientation";

        // Tools
        public const string ChangeDeviceId = "Tools_ChangeDeviceId";
        public const string ChangeScanner = "Tools_ChangeScanner";
        public const string ResetScanner = "Tools_ResetScanner";

        // Cut and Paste
        public const string ImportRuns = "CEUtility_ImportRuns";
        /// <summary>
        /// Lookups compare the value, CEUtility_ExportRuns, not the field name.
        /// </summary>
        public const string ExtractRuns = "CEUtility_ExportRuns";

        /// <summary>
        /// Prompt texts returned by GetPrivilegeDescription, one for each approval privilege.
        /// </summary>
        private const string ChangeBranchDescription = "Approval required to change the current Branch.";
        private const string ChangeProcessingDateDescription = "Approval required to change the current processing date.";
        private const string GenerateAdditionalEODDescription = "Approval required to generate another End of Day message for the current processing date.";
        private const string GenerateEODDescription = "Approval required to generate an End of Day message for the current processing date.";
        private const string CaptureRunafterEODDescription = "Approval required to capture a new run for today’s processing because the End of Day message has already been generated.";
        private const string SubmitRunDescription = "Approval required to submit the current run.";
        private const string CancelRunDescription = "Approval required to cancel the current run.";
        private const string InsertVirtualItemDescription = "Approval required to add a Virtual Item.";
        private const string OverrideCriticalErrorDescription = "Approval required to override an item with a Critical Analysis Error.";
        private const string OverrideErrorDescription = "Approval required to override an item with an Analysis Error.";
        private const string RemoveItemDescription = "Approval required to remove the current item.";
        private const string ReplaceImageDescription = "Approval required to replace the current item’s image.";
        private const string SaveImageOrientationDescription = "Approval required to change the current item’s image. ";
        private const string ChangeScannerDescription = "Approval required to register a new scanner.";
        private const string ResetScannerDescription = "Approval required to reset the scanner.";
        private const string RejectMessagesDescription = "Approval required to reject the current message.";
        private const string ExitWithCachedRunsDescription = "Approval required to exit the application with runs in temporary storage.";

        /// <summary>
        /// A switch on string constants compares by ordinal equality. Null, or any name without a
        /// case such as GenerateReports, falls to the default text.
        /// </summary>
        public static string GetPrivilegeDescription(string privilege)
        {
            switch (privilege)
            {
                case ChangeBranch: return ChangeBranchDescription;
                case ChangeProcessingDate: return ChangeProcessingDateDescription;
                case GenerateAdditionalEOD: return GenerateAdditionalEODDescription;
                case GenerateEOD: return GenerateEODDescription;
                case CaptureRunAfterEOD: return CaptureRunafterEODDescription;
                case SubmitRun: return SubmitRunDescription;
                case CancelRun: return CancelRunDescription;
                case InsertVirtualItem: return InsertVirtualItemDescription;
                case OverrideCriticalError: return OverrideCriticalErrorDescription;
                case OverrideError: return OverrideErrorDescription;
                case RemoveItem: return RemoveItemDescription;
                case ReplaceImage: return ReplaceImageDescription;
                case SaveImageOrientation: return SaveImageOrientationDescription;
                case ChangeScanner: return ChangeScannerDescription;
                case ResetScanner: return ResetScannerDescription;
                case RejectMessage: return RejectMessagesDescription;
                case ExitWithCachedRuns: return ExitWithCachedRunsDescription;
                default: return "Unknown privilege requires approval";
            }
        }

        /// <summary>
        /// Backing field for ApprovalPrivileges; it stays null until the first read fills it.
        /// </summary>
        private static List<string> _approvalPrivileges = null;
        /// <summary>
        /// Holds the same 17 names that have cases in GetPrivilegeDescription. A privilege in this
        /// list can be granted by approval even when the user does not hold it; see
        /// BranchPrivilegeManager.CheckUserPrivilege.
        /// </summary>
        private static List<string> ApprovalPrivileges
        {
            get
            {
                if (_approvalPrivileges == null)
                {
                    // A name added here also needs a case in GetPrivilegeDescription, or its
                    // prompt falls back to the default text.
                    _approvalPrivileges = new List<string>(new string[]{
                        ChangeBranch,
                        ChangeProcessingDate,
                        GenerateAdditionalEOD,
                        GenerateEOD,
                        CaptureRunAfterEOD,
                        SubmitRun,
                        CancelRun,
                        InsertVirtualItem,
                        OverrideCriticalError,
                        OverrideError,
                        RemoveItem,
                        ReplaceImage,
                        SaveImageOrientation,
                        ChangeScanner,
                        ResetScanner,
                        RejectMessage,
                        ExitWithCachedRuns});
                }
                return _approvalPrivileges;
            }
        }

        private static List<string> _branchClientPrivileges = null;
        /// <summary>
        /// Contains all 31 constants except CaptureAPIUser. The property hands out the shared list
        /// itself, so a caller that adds or removes entries changes what IsBranchClientPrivilege
        /// reports from then on.
        /// </summary>
        public static List<string> BranchClientPrivileges
        {
            get
            {
                if (_branchClientPrivileges == null)
                {
                    // Includes every approval privilege and every group except CaptureAPI.
                    _branchClientPrivileges = new List<string>(new string[]{
                    ChangeBranch,
                    ChangeProcessingDate,
                    GenerateAdditionalEOD,
                    GenerateEOD,
                    GenerateReports,
                    Messages,
                    RejectMessage,
                    RescanItems,
                    ReviewRuns,
                    CaptureRun,
                    CaptureRunAfterEOD,
                    EndCaptureRun,
                    ExitWithCachedRuns,
                    SubmitRun,
                    CancelRun,
                    CutPasteRun,
                    InsertPhysicalItem,
                    InsertVirtualItem,
                    OverrideCriticalError,
                    OverrideError,
                    RejectRepair,
                    RemoveItem,
                    ReplaceImage,
                    ReviewDuplicates,
                    SaveImageOrientation,
                    ChangeDeviceId,
                    ChangeScanner,
                    ResetScanner,
                    ExtractRuns,
                    ImportRuns});
                }
                return _branchClientPrivileges;
            }
        }

        /// <summary>
        /// List.Contains scans with default string equality: "Items_CancelRun" gives true,
        /// "items_cancelrun" gives false, and null gives false.
        /// </summary>
        public static bool IsApprovalPrivilege(string privilege)
        {
            return ApprovalPrivileges.Contains(privilege);
        }

        /// <summary>
        /// True for any of the 30 names in BranchClientPrivileges; CaptureAPIUser and unknown
        /// strings give false.
        /// </summary>
        public static bool IsBranchClientPrivilege(string privilege)
        {
            return BranchClientPrivileges.Contains(privilege);
        }
    }
}
