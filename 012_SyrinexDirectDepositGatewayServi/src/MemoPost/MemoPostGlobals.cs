/*
 * Holds one shared MemoPostProcessManager in a static property for any code to read or replace.
 */
namespace Syrinex.Direct.DepositGateway.Services.MemoPost
{
    public static class MemoPostGlobals
    {
        public static MemoPostProcessManager ProcMgr {get; set;}
    }
}
