/*
 * Declares the data contracts exchanged with the recognition validation service and the completion
 * arguments of its asynchronous calls. A ValidationRequest bundles a recognition request, with
 * image bytes, page and the fields to read, plus document metadata such as the MICR line, amount,
 * channel and date, and names a profile; a ValidationResponse returns the recognition outcome and
 * per-test validation results. Each DataContract namespace has to match the service's for the
 * serializer to map members. Each completed-event class returns element 0 of its results array as
 * its typed result.
 */
namespace WELSAVO.AmountRecognition.EltalinService {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Runtime.Serialization;

    // Data contracts of the IEltalinService client, with the members the session and the adapter use.
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/OCAnywhereServices.Data")]
    public class ValidationRequest {
        /// <summary>
        /// Without an Order on DataMember the serializer writes members alphabetically, so the wire
        /// order here is MetaData, ProfileName, Reco rather than the declaration order.
        /// </summary>
        [DataMember] public RecoRequest Reco { get; set; }
        [DataMember] public DocumentMetaData MetaData { get; set; }
        [DataMember] public string ProfileName { get; set; }
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/OCAnywhereServices.Data")]
    public class RecoRequest {
        [DataMember] public string UniqueDocName { get; set; }
        [DataMember] public ImageParameters ImageData { get; set; }
        [DataMember] public List<RecoField> RequiredFields { get; set; }
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/OCAnywhereServices.Data")]
    public class ImageParameters {
        /// <summary>
        /// DataContractSerializer writes a byte array as one base64 element.
        /// </summary>
        [DataMember] public byte[] ImageBuffer { get; set; }
        [DataMember] public ImagePage Page { get; set; }
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/OCAnywhereServices.Data")]
    public class DocumentMetaData {
        [DataMember] public string MicrLineData { get; set; }
        [DataMember] public string Amount { get; set; }
        [DataMember] public ChannelType Channel { get; set; }
        [DataMember] public DateTime CurrentDate { get; set; }
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/OCAnywhereServices.Data")]
    public class ValidationResponse {
        [DataMember] public RecoResponse Reco { get; set; }
        [DataMember] public string ProfileName { get; set; }
        [DataMember] public ValidationResult TestResult { get; set; }
    }

    /// <summary>
    /// ErrorCode holds an ErrorCodes value; 1000 (ErrorOk) is a recognition without error.
    /// </summary>
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/OCAnywhereServices.Data")]
    public class RecoResponse {
        /// <summary>
        /// DataMember members are optional by default, so a response lacking ErrorCode reads as 0,
        /// which is not ErrorOk.
        /// </summary>
        [DataMember] public string DocName { get; set; }
        [DataMember] public string DocType { get; set; }
        [DataMember] public int ErrorCode { get; set; }
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/OCAnywhereServices.Data")]
    public class ValidationResult {
        [DataMember] public int Score { get; set; }
        [DataMember] public ValidationResultType Result { get; set; }
        [DataMember] public List<TestResult> TestResults { get; set; }
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/OCAnywhereServices.Data")]
    public class TestResult {
        [DataMember] public ValidationType Type { get; set; }
        [DataMember] public ValidationResultType Result { get; set; }
        [DataMember] public int Score { get; set; }
        [DataMember] public string Rexpression { get; set; }
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/OCAnywhereServices.Data")]
    public class HealthResponse {
        [DataMember] public bool EngineConnected { get; set; }
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/OCAnywhereServices.Data")]
    public class TestProfile {
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/OCAnywhereServices.Service")]
    public class BadIntegrationFault {
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/OCAnywhereServices.Service")]
    public class ServerDisconnectedFault {
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/OCAnywhereServices.Service")]
    public class MaxRequestsFault {
    }

    public class ValidateCheckCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// The operation's return values as handed to the constructor; element 0 is the response.
        /// </summary>
        private readonly object[] results;

        public ValidateCheckCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public ValidationResponse Result {
            get {
                // RaiseExceptionIfNecessary throws a TargetInvocationException wrapping Error when
                // the call failed, or an InvalidOperationException when it was cancelled, so
                // results is read only after a completed call.
                base.RaiseExceptionIfNecessary();
                // A null element 0 yields a null response; an element of another type throws
                // InvalidCastException.
                return ((ValidationResponse)(this.results[0]));
            }
        }
    }

    public class ValidateCheckMultiCompletedEventArgs : AsyncCompletedEventArgs {
        private readonly object[] results;

        public ValidateCheckMultiCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public List<ValidationResponse> Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((List<ValidationResponse>)(this.results[0]));
            }
        }
    }

    public class GetHealthInfoCompletedEventArgs : AsyncCompletedEventArgs {
        private readonly object[] results;

        public GetHealthInfoCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public HealthResponse Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((HealthResponse)(this.results[0]));
            }
        }
    }

    public class GetProfilesCompletedEventArgs : AsyncCompletedEventArgs {
        private readonly object[] results;

        public GetProfilesCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public Dictionary<string, TestProfile> Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((Dictionary<string, TestProfile>)(this.results[0]));
            }
        }
    }
}
