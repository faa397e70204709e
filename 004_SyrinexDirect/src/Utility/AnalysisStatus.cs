/*
 * Analysis outcomes numbered from NotApplicable at 0, so an unset value reads NotApplicable; Fail
 * and Ok alias Failed and Passed.
 */
namespace Syrinex.Direct.Utility
{
    public enum AnalysisStatus
    {
        NotApplicable,
        Failed,
        Passed,
        Pending,
        Override,
        Disabled,
        Unavailable,
        Error,
        Reject,
        InProcess,
        ReviewingRisk,
        Suspect,
        Suspended,
        Unknown,
        E13BResolveVerify,
        Fail = Failed,
        Ok = Passed
    }

}
