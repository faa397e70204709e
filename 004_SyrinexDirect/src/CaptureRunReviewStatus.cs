/*
 * Review filters for capture runs; All and Complete alias AllRuns and Transmitted.
 */
namespace Syrinex.Direct
{
    public enum CaptureRunReviewStatus
    {
        AllRuns,
        Pending,
        Transmitted,
        Offline,
        All = AllRuns,
        Complete = Transmitted
    }
}
