/*
 * Identifies a client application, numbered in declaration order from Branch at zero, with four
 * alias names.
 */
using System;

namespace Syrinex.Direct {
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
        CARSSAApp,
        Classic,
        CodelineApp,
        DepositCollectionIntegration,
        DepositGatewayWebServices,
        DirectBranchCaptureClient,
        ElectronicCaptureWindows,
        EscrowAnalysisApp,
        Scan,
        ServerAdaptor,
        VirtualScan,
        VirtualTeller,
        /// <summary>
        /// Aliases share their targets' values, so Enum.ToString may return either name for such a
        /// value.
        /// </summary>
        BRANCH = Branch,
        ATMApplication = ATM,
        Api = CaptureApi,
        CaptureServer = CaptureEngine,
    }
}
