/*
 * Processing stages numbered by declaration order, with Initialization at 0 and therefore the
 * default value. Because the values are implicit, any stored number shifts if members are inserted
 * or reordered, so new stages belong at the end.
 */
namespace Syrinex.Direct
{
    public enum ProcessingStage
    {
        Initialization,
        Client,
        ReadyForEngine,
        ReadyForEngineUpdate,
        RejectedByEngine,
        Engine,
        ReadyForGateway,
        Gateway,
        ReadyForExport,
        Exported,
        ReadyForServerLocked,
        ReadyForServerUpdateLocked,
        SubmittedForApproval,
        Extracted,
        Imported,
        RejectedByEngineUpdate,
        Analysis,
        Batching,
        Branch,
        Capture,
        Integrator,
        Island,
        OfflineHold,
        Pending,
        PendingTransmittalToCentralDepository,
        PostSettlement,
        Ready,
        Recognition,
        Rejected,
        Research,
        Scanned,
        Scanning,
        Submitted,
        Transmitted,
        Uncropped,
        Unsubmitted
    }
}
