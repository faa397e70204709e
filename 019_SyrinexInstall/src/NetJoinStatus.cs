/*
 * Network join states, with the unknown status as the zero default.
 */
namespace Syrinex.Install
{
    public enum NetJoinStatus
    {
        NetSetupUnknownStatus = 0,
        NetSetupUnjoined = 1,
        NetSetupWorkgroupName = 2,
        NetSetupDomainName = 3,
    }
}
