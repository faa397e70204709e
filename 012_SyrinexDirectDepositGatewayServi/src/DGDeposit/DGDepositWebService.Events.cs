/*
 * Declares the completion-event delegates and event-argument classes for asynchronous calls to the
 * deposit web service. For an operation with a typed result there is a handler delegate plus an
 * args class deriving from ProxyCompletedEventArgs<T>, where T is that result's type. Each args
 * constructor forwards the raw results array, the exception, the cancellation flag and the
 * caller's user state to the base class unchanged. Handlers that take the framework's
 * AsyncCompletedEventArgs instead receive only Error, Cancelled and UserState. Because every args
 * constructor is internal, code outside this assembly can receive these objects but cannot create
 * them.
 */
namespace Syrinex.Direct.DepositGateway.Services.DGDeposit {
    using System.ComponentModel;

    /// <summary>
    /// The sender is whatever raised the completion event, and the args type fixes the result type
    /// to string for this operation.
    /// </summary>
    public delegate void GetVersionCompletedEventHandler(object sender, GetVersionCompletedEventArgs e);
    public partial class GetVersionCompletedEventArgs : ProxyCompletedEventArgs<string> {
        /// <summary>
        /// Arguments go to the base constructor in the order results, exception, cancelled,
        /// userState, and that order must match the base signature. The internal modifier keeps
        /// construction inside this assembly.
        /// </summary>
        internal GetVersionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }
    /// <summary>
    /// No typed args class exists for this operation, so a handler can read only the error, the
    /// cancellation flag and the user state of the completed call.
    /// </summary>
    public delegate void InternalWSDLGenerationHelperCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    /// <summary>
    /// This args class and those of GetMerchantsDeposits and
    /// GetMerchantDepositsForCustomExportReport all carry Deposit[]. Each still has its own
    /// delegate type, so a handler written for one of these events cannot be attached to another.
    /// </summary>
    public delegate void GetFilteredMerchantsDepositsCompletedEventHandler(object sender, GetFilteredMerchantsDepositsCompletedEventArgs e);
    public partial class GetFilteredMerchantsDepositsCompletedEventArgs : ProxyCompletedEventArgs<Syrinex.Direct.Deposit[]> {
        internal GetFilteredMerchantsDepositsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }
    public delegate void GetMerchantsDepositsCompletedEventHandler(object sender, GetMerchantsDepositsCompletedEventArgs e);
    public partial class GetMerchantsDepositsCompletedEventArgs : ProxyCompletedEventArgs<Syrinex.Direct.Deposit[]> {
        internal GetMerchantsDepositsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }
    /// <summary>
    /// Unlike the plural deposit queries above, the result type here is a single Deposit rather
    /// than an array.
    /// </summary>
    public delegate void GetMerchantDepositCompletedEventHandler(object sender, GetMerchantDepositCompletedEventArgs e);
    public partial class GetMerchantDepositCompletedEventArgs : ProxyCompletedEventArgs<Syrinex.Direct.Deposit> {
        internal GetMerchantDepositCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }
    /// <summary>
    /// PhysicalItem[] is shared with GetDepositItemsBySequenceNumber and
    /// GetMerchantDepositItemsForCustomExportReport. The three args classes differ only in name.
    /// </summary>
    public delegate void GetMerchantDepositItemsCompletedEventHandler(object sender, GetMerchantDepositItemsCompletedEventArgs e);
    public partial class GetMerchantDepositItemsCompletedEventArgs : ProxyCompletedEventArgs<Syrinex.Direct.PhysicalItem[]> {
        internal GetMerchantDepositItemsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }
    /// <summary>
    /// This handler and TransmitImagesATM's below use plain AsyncCompletedEventArgs, so completion
    /// of an ATM transmission reports no payload to the handler.
    /// </summary>
    public delegate void TransmitDepositATMCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void TransmitImagesATMCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    /// <summary>
    /// The result type is one ATMDevice from the configuration namespace, not an array.
    /// </summary>
    public delegate void AddUpdateATMDevicesCompletedEventHandler(object sender, AddUpdateATMDevicesCompletedEventArgs e);
    public partial class AddUpdateATMDevicesCompletedEventArgs : ProxyCompletedEventArgs<Syrinex.Direct.DepositGateway.Configuration.ATMDevice> {
        internal AddUpdateATMDevicesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }
    /// <summary>
    /// Like the transmit handlers, audit logging and ATM image testing complete without a typed
    /// result.
    /// </summary>
    public delegate void LogAuditMessageCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void TestImageATMCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    /// <summary>
    /// Five args classes in this file carry byte[]: this one plus RetrieveDuplicateImage,
    /// RetrieveUnsubmittedImage, RetrieveImage and RetrieveImageByDepositGroupId.
    /// </summary>
    public delegate void RetrieveImageATMCompletedEventHandler(object sender, RetrieveImageATMCompletedEventArgs e);
    public partial class RetrieveImageATMCompletedEventArgs : ProxyCompletedEventArgs<byte[]> {
        internal RetrieveImageATMCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }
    public delegate void GetDepositItemsBySequenceNumberCompletedEventHandler(object sender, GetDepositItemsBySequenceNumberCompletedEventArgs e);
    public partial class GetDepositItemsBySequenceNumberCompletedEventArgs : ProxyCompletedEventArgs<Syrinex.Direct.PhysicalItem[]> {
        internal GetDepositItemsBySequenceNumberCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }
    public delegate void TransmitDepositCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void RetrieveDuplicateImageCompletedEventHandler(object sender, RetrieveDuplicateImageCompletedEventArgs e);
    public partial class RetrieveDuplicateImageCompletedEventArgs : ProxyCompletedEventArgs<byte[]> {
        internal RetrieveDuplicateImageCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }
    public delegate void RetrieveUnsubmittedImageCompletedEventHandler(object sender, RetrieveUnsubmittedImageCompletedEventArgs e);
    public partial class RetrieveUnsubmittedImageCompletedEventArgs : ProxyCompletedEventArgs<byte[]> {
        internal RetrieveUnsubmittedImageCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }
    /// <summary>
    /// GetDepositGroupByUser and GetDepositGroup both yield a DepositGroup from the core namespace
    /// through separate args classes.
    /// </summary>
    public delegate void GetDepositGroupByUserCompletedEventHandler(object sender, GetDepositGroupByUserCompletedEventArgs e);
    public partial class GetDepositGroupByUserCompletedEventArgs : ProxyCompletedEventArgs<Syrinex.Direct.DepositGateway.Core.DepositGroup> {
        internal GetDepositGroupByUserCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }
    public delegate void GetDepositGroupCompletedEventHandler(object sender, GetDepositGroupCompletedEventArgs e);
    public partial class GetDepositGroupCompletedEventArgs : ProxyCompletedEventArgs<Syrinex.Direct.DepositGateway.Core.DepositGroup> {
        internal GetDepositGroupCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }
    public delegate void RetrieveImageCompletedEventHandler(object sender, RetrieveImageCompletedEventArgs e);
    public partial class RetrieveImageCompletedEventArgs : ProxyCompletedEventArgs<byte[]> {
        internal RetrieveImageCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }
    /// <summary>
    /// The result here is an array of ImageWrapper objects, unlike the other image retrievals,
    /// which deliver a byte[].
    /// </summary>
    public delegate void RetrieveImagesByItemIdCompletedEventHandler(object sender, RetrieveImagesByItemIdCompletedEventArgs e);
    public partial class RetrieveImagesByItemIdCompletedEventArgs : ProxyCompletedEventArgs<Syrinex.Direct.DepositGateway.Common.ImageWrapper[]> {
        internal RetrieveImagesByItemIdCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }
    public delegate void RetrieveImageByDepositGroupIdCompletedEventHandler(object sender, RetrieveImageByDepositGroupIdCompletedEventArgs e);
    public partial class RetrieveImageByDepositGroupIdCompletedEventArgs : ProxyCompletedEventArgs<byte[]> {
        internal RetrieveImageByDepositGroupIdCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }
    /// <summary>
    /// TransmitImagesInfo, TransmitImages and ReTransmitImages all complete with plain
    /// AsyncCompletedEventArgs.
    /// </summary>
    public delegate void TransmitImagesInfoCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void TransmitImagesCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void ReTransmitImagesCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    /// <summary>
    /// The result type is an array of DepositDescription from the utility namespace.
    /// </summary>
    public delegate void GetDepositDescriptionsByDateCompletedEventHandler(object sender, GetDepositDescriptionsByDateCompletedEventArgs e);
    public partial class GetDepositDescriptionsByDateCompletedEventArgs : ProxyCompletedEventArgs<Syrinex.Direct.Utility.DepositDescription[]> {
        internal GetDepositDescriptionsByDateCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }
    public delegate void GetMerchantDepositsForCustomExportReportCompletedEventHandler(object sender, GetMerchantDepositsForCustomExportReportCompletedEventArgs e);
    public partial class GetMerchantDepositsForCustomExportReportCompletedEventArgs : ProxyCompletedEventArgs<Syrinex.Direct.Deposit[]> {
        internal GetMerchantDepositsForCustomExportReportCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }
    public delegate void GetMerchantDepositItemsForCustomExportReportCompletedEventHandler(object sender, GetMerchantDepositItemsForCustomExportReportCompletedEventArgs e);
    public partial class GetMerchantDepositItemsForCustomExportReportCompletedEventArgs : ProxyCompletedEventArgs<Syrinex.Direct.PhysicalItem[]> {
        internal GetMerchantDepositItemsForCustomExportReportCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }
    /// <summary>
    /// This is the only args class in this file whose result type is System.DateTime, a value type.
    /// </summary>
    public delegate void GetCurrentProcessingDateCompletedEventHandler(object sender, GetCurrentProcessingDateCompletedEventArgs e);
    public partial class GetCurrentProcessingDateCompletedEventArgs : ProxyCompletedEventArgs<System.DateTime> {
        internal GetCurrentProcessingDateCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }
    /// <summary>
    /// The result type is a single ItemContainer from the utility namespace.
    /// </summary>
    public delegate void GetBranchDepositItemByIdCompletedEventHandler(object sender, GetBranchDepositItemByIdCompletedEventArgs e);
    public partial class GetBranchDepositItemByIdCompletedEventArgs : ProxyCompletedEventArgs<Syrinex.Direct.Utility.ItemContainer> {
        internal GetBranchDepositItemByIdCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }
}
