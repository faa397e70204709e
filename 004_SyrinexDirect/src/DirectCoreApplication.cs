/*
 * Bit flags naming core services and admin components; for example, 1|2 is 3.
 */
using System;

namespace Syrinex.Direct
{

    [Flags()]
    public enum DirectCoreApplication
    {
        BranchProxyWebService = 1,
        DepositWebService = 2,
        MerchantCaptureWebService = 4,
        ConfigAdminWebService = 8,
        ConfigAdminClient = 16,
        ConfigWebService = 32
    }
}
