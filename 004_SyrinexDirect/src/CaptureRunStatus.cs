/*
 * States a capture run can be in, with Open as zero.
 */
namespace Syrinex.Direct
{
    public enum CaptureRunStatus
    {
        Open,
        Closed,
        ReadyForIslandProcessing,
        Unapproved
    }
}
