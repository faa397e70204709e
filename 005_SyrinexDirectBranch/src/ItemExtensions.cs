/*
 * Decides whether a captured PhysicalItem has a critical error under a DeviceConfiguration, and
 * which analysis tests it failed. IsCritical ORs a reject flag with four checks, each of which
 * applies only when its feature is enabled, its error is configured as critical, and
 * CaptureItemAnalysis.IsTestValid accepts that test for the item. GetAnalysisFailures masks the
 * item's analysis failures with the tests valid for its item type.
 */
using Syrinex.Direct.DepositGateway.Configuration;
using Syrinex.Direct.Utility;

namespace Syrinex.Direct.Branch
{
    public static class ItemExtensions
    {
        public static bool IsCritical(this PhysicalItem item, DeviceConfiguration deviceConfig)
        {
            return item.IsCriticalReject
                || item.IsIqa1CriticalError(deviceConfig)
                || item.IsIqa2CriticalError(deviceConfig)
                || item.IsAmountRejectCriticalError(deviceConfig)
                || item.IsDuplicateItemCriticalError(deviceConfig);
        }

        public static bool IsIqa1CriticalError(this PhysicalItem pi, DeviceConfiguration deviceConfig)
        {
            // A failed IQA test 1 counts only when IQA is on, test-1 failures are marked critical
            // and the test applies to this item.
            if (deviceConfig.IqaEnabled && deviceConfig.Iqa1CriticalError
                && CaptureItemAnalysis.IsTestValid(pi, AnalysisTests.IqaTest1))
            {
                if (!pi.Analysis.IqaResults.Passed1)
                    return true;
            }
            return false;
        }

        public static bool IsIqa2CriticalError(this PhysicalItem pi, DeviceConfiguration deviceConfig)
        {
            if (deviceConfig.IqaEnabled && deviceConfig.Iqa2CriticalError
                && CaptureItemAnalysis.IsTestValid(pi, AnalysisTests.IqaTest2))
            {
                if (!pi.Analysis.IqaResults.Passed2)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// An amount the user edited by hand is never reported as a critical amount reject.
        /// </summary>
        public static bool IsAmountRejectCriticalError(this PhysicalItem pi, DeviceConfiguration deviceConfig)
        {
            if (deviceConfig.DeviceConfig.CARConfig.Enabled && deviceConfig.AmountRejectCriticalError 
                && CaptureItemAnalysis.IsTestValid(pi, AnalysisTests.CarTest)
                && !pi.UserEditedAmount)
            {
                // A missing recognition result counts the same as a failed one, so an item that
                // was never recognised is still critical.
                if (pi.Analysis.RecognitionResults == null ||
                    (pi.Analysis.RecognitionResults != null && !pi.Analysis.RecognitionResults.Passed))
                    return true;
            }
            return false;
        }

        public static bool IsDuplicateItemCriticalError(this PhysicalItem pi, DeviceConfiguration deviceConfig)
        {
            if (deviceConfig.DuplicateCheckingEnabled && deviceConfig.DuplicateItemCriticalError
                && CaptureItemAnalysis.IsTestValid(pi, AnalysisTests.DupeTest))
            {
                if (pi.Analysis.IsDuplicate ||
                    pi.Analysis.EnterpriseDuplicate != null ? pi.Analysis.IsDuplicate : false)
                    return true;
            }
            return false;
        }

        public static AnalysisTests GetAnalysisFailures(this PhysicalItem item)
        {
            // The item type is looked up by the item's ItemTypeName in the shared table of
            // available item types.
            CaptureItemType itemType = CaptureItemType.AvailableItemTypes[item.ItemTypeName];
            if (itemType != null)
            {
                AnalysisTests itemTypeTests = (AnalysisTests)itemType.ValidTests;
                // The bitwise AND keeps only failures of tests this item type defines; for
                // example, failures of Iqa1 and Car against valid tests Iqa1 and Dupe give just
                // Iqa1.
                return item.Analysis.GetFailures() & itemTypeTests;
            }
            return AnalysisTests.None;
        }
    }
}
