using System;

namespace Syrinex.Direct {
    /// <summary>
    /// None is not first; the zero default is Branch.
    /// </summary>
    [Serializable()]
    public enum DirectClientApplication {
        Branch,
        CaptureApi,
        Merchant,
        TestSuite,
        Dashboard,
        CaptureEngine,
        ATM,
        MerchantWeb,
        None,
        ClientAgent,
    }
}
