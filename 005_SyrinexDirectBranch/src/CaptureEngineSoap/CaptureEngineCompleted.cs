// The completion delegates and event arguments of the generated SOAP proxy CaptureEngine (the part of
// its generated file that this tree lacks), in the form the proxy's *Async methods raise them.
namespace Syrinex.Direct.Branch.CaptureEngineSoap {
    using System.ComponentModel;
    using Syrinex.Direct.CaptureServer.Contract;

    /// <summary>
    /// Common base for the typed completion arguments. It keeps the raw result array of the call
    /// and hands back its first element as T. The AsyncCompletedEventArgs base holds Error,
    /// Cancelled and UserState exactly as passed to the constructor, so a handler can inspect those
    /// before it touches Result.
    /// </summary>
    public abstract class CaptureEngineCompletedEventArgs<T> : AsyncCompletedEventArgs {
        /// <summary>
        /// Raw values returned by the SOAP call. Only index 0 is ever read, so any further elements
        /// are carried along but never used.
        /// </summary>
        private readonly object[] results;
        /// <summary>
        /// Protected, so an instance exists only through one of the derived classes below. Each of
        /// them forwards its four parameters here unchanged and in the same order: results,
        /// exception, cancelled, user state.
        /// </summary>
        protected CaptureEngineCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// RaiseExceptionIfNecessary runs first. If Error is set it throws a
        /// TargetInvocationException wrapping that error, and if Cancelled is true it throws
        /// InvalidOperationException, so results is only touched after a successful call. The cast
        /// then returns results[0] as T. For a reference type a null element gives null; for a
        /// value type such as bool it throws NullReferenceException on unboxing, as does a null
        /// results array.
        /// </summary>
        public T Result { get { RaiseExceptionIfNecessary(); return (T)results[0]; } }
    }

    /// <summary>
    /// Handler shape for the client registration call: sender is the object raising the event and e
    /// carries the typed outcome. Every typed delegate below has this same two-parameter form.
    /// </summary>
    public delegate void RegisterClientCompletedEventHandler(object sender, RegisterClientCompletedEventArgs e);
    /// <summary>
    /// The constructor is internal, so only code in this assembly can create these arguments; code
    /// elsewhere only receives them in a handler. Result casts results[0] to
    /// RegisterClientResponse.
    /// </summary>
    public class RegisterClientCompletedEventArgs : CaptureEngineCompletedEventArgs<RegisterClientResponse> { internal RegisterClientCompletedEventArgs(object[] r, System.Exception e, bool c, object u) : base(r, e, c, u) { } }
    public delegate void GetBranchConfigurationCompletedEventHandler(object sender, GetBranchConfigurationCompletedEventArgs e);
    /// <summary>
    /// Result yields the GetBranchConfigurationResponse in the first slot. After a failed call,
    /// reading it throws rather than returning null.
    /// </summary>
    public class GetBranchConfigurationCompletedEventArgs : CaptureEngineCompletedEventArgs<GetBranchConfigurationResponse> { internal GetBranchConfigurationCompletedEventArgs(object[] r, System.Exception e, bool c, object u) : base(r, e, c, u) { } }
    public delegate void UpdateRequiredCompletedEventHandler(object sender, UpdateRequiredCompletedEventArgs e);
    /// <summary>
    /// Result is an UpdateRequiredResponse. A handler that only needs to know whether the call
    /// failed can test Error, which never throws.
    /// </summary>
    public class UpdateRequiredCompletedEventArgs : CaptureEngineCompletedEventArgs<UpdateRequiredResponse> { internal UpdateRequiredCompletedEventArgs(object[] r, System.Exception e, bool c, object u) : base(r, e, c, u) { } }
    public delegate void SubmitEndOfDayCompletedEventHandler(object sender, SubmitEndOfDayCompletedEventArgs e);
    /// <summary>
    /// Result is a SubmitEndOfDayResponse. If Cancelled is true, Result throws even when Error is
    /// null.
    /// </summary>
    public class SubmitEndOfDayCompletedEventArgs : CaptureEngineCompletedEventArgs<SubmitEndOfDayResponse> { internal SubmitEndOfDayCompletedEventArgs(object[] r, System.Exception e, bool c, object u) : base(r, e, c, u) { } }
    public delegate void CheckEndOfDaySubmittedCompletedEventHandler(object sender, CheckEndOfDaySubmittedCompletedEventArgs e);
    /// <summary>
    /// The check call completes with its own CheckEndOfDaySubmittedResponse, a separate type from
    /// the submit call's response above, so the two handlers are not interchangeable.
    /// </summary>
    public class CheckEndOfDaySubmittedCompletedEventArgs : CaptureEngineCompletedEventArgs<CheckEndOfDaySubmittedResponse> { internal CheckEndOfDaySubmittedCompletedEventArgs(object[] r, System.Exception e, bool c, object u) : base(r, e, c, u) { } }
    public delegate void LockCaptureRunCompletedEventHandler(object sender, LockCaptureRunCompletedEventArgs e);
    /// <summary>
    /// Result casts the first slot to LockCaptureRunResponse. A handler attached to the lock event
    /// must take this argument type, not the base class.
    /// </summary>
    public class LockCaptureRunCompletedEventArgs : CaptureEngineCompletedEventArgs<LockCaptureRunResponse> { internal LockCaptureRunCompletedEventArgs(object[] r, System.Exception e, bool c, object u) : base(r, e, c, u) { } }
    public delegate void PingCompletedEventHandler(object sender, PingCompletedEventArgs e);
    /// <summary>
    /// This is the only typed result here that is a value type. Result unboxes results[0] to bool,
    /// so an empty first slot throws instead of reading as false.
    /// </summary>
    public class PingCompletedEventArgs : CaptureEngineCompletedEventArgs<bool> { internal PingCompletedEventArgs(object[] r, System.Exception e, bool c, object u) : base(r, e, c, u) { } }
    public delegate void UpdateCaptureRunCompletedEventHandler(object sender, UpdateCaptureRunCompletedEventArgs e);
    /// <summary>
    /// Result is an UpdateCaptureRunResponse. UserState carries whatever token the caller supplied,
    /// which lets a handler tell overlapping update calls apart.
    /// </summary>
    public class UpdateCaptureRunCompletedEventArgs : CaptureEngineCompletedEventArgs<UpdateCaptureRunResponse> { internal UpdateCaptureRunCompletedEventArgs(object[] r, System.Exception e, bool c, object u) : base(r, e, c, u) { } }
    public delegate void SubmitMessageCompletedEventHandler(object sender, SubmitMessageCompletedEventArgs e);
    /// <summary>
    /// Result casts results[0] to SubmitMessageResponse once the error and cancel checks pass.
    /// </summary>
    public class SubmitMessageCompletedEventArgs : CaptureEngineCompletedEventArgs<SubmitMessageResponse> { internal SubmitMessageCompletedEventArgs(object[] r, System.Exception e, bool c, object u) : base(r, e, c, u) { } }
    public delegate void GetTicketCompletedEventHandler(object sender, GetTicketCompletedEventArgs e);
    /// <summary>
    /// Result is a GetTicketResponse, read from the first slot of the result array.
    /// </summary>
    public class GetTicketCompletedEventArgs : CaptureEngineCompletedEventArgs<GetTicketResponse> { internal GetTicketCompletedEventArgs(object[] r, System.Exception e, bool c, object u) : base(r, e, c, u) { } }
    public delegate void CloseTransmissionCompletedEventHandler(object sender, CloseTransmissionCompletedEventArgs e);
    /// <summary>
    /// Result is a CloseTransmissionResponse. As with every class here, the array, error, cancel
    /// flag and state go straight to the shared base.
    /// </summary>
    public class CloseTransmissionCompletedEventArgs : CaptureEngineCompletedEventArgs<CloseTransmissionResponse> { internal CloseTransmissionCompletedEventArgs(object[] r, System.Exception e, bool c, object u) : base(r, e, c, u) { } }
    public delegate void TransmitItemsCompletedEventHandler(object sender, TransmitItemsCompletedEventArgs e);
    /// <summary>
    /// The result type is TransmitItemResponse, singular, although the operation and these
    /// arguments are named TransmitItems. A handler receives one response object, not a collection.
    /// </summary>
    public class TransmitItemsCompletedEventArgs : CaptureEngineCompletedEventArgs<TransmitItemResponse> { internal TransmitItemsCompletedEventArgs(object[] r, System.Exception e, bool c, object u) : base(r, e, c, u) { } }
    public delegate void TransmitRunCompletedEventHandler(object sender, TransmitRunCompletedEventArgs e);
    /// <summary>
    /// Result is a TransmitRunResponse, the run-level counterpart of the item transmission
    /// arguments above.
    /// </summary>
    public class TransmitRunCompletedEventArgs : CaptureEngineCompletedEventArgs<TransmitRunResponse> { internal TransmitRunCompletedEventArgs(object[] r, System.Exception e, bool c, object u) : base(r, e, c, u) { } }
    public delegate void SubmitCaptureRunCompletedEventHandler(object sender, SubmitCaptureRunCompletedEventArgs e);
    /// <summary>
    /// Result casts the first slot to SubmitCaptureRunResponse.
    /// </summary>
    public class SubmitCaptureRunCompletedEventArgs : CaptureEngineCompletedEventArgs<SubmitCaptureRunResponse> { internal SubmitCaptureRunCompletedEventArgs(object[] r, System.Exception e, bool c, object u) : base(r, e, c, u) { } }
    public delegate void UpdateItemCancelCompletedEventHandler(object sender, UpdateItemCancelCompletedEventArgs e);
    /// <summary>
    /// The three cancel calls, for an item, a group and a run, each complete with their own
    /// argument and response types. This one yields UpdateItemCancelResponse.
    /// </summary>
    public class UpdateItemCancelCompletedEventArgs : CaptureEngineCompletedEventArgs<UpdateItemCancelResponse> { internal UpdateItemCancelCompletedEventArgs(object[] r, System.Exception e, bool c, object u) : base(r, e, c, u) { } }
    public delegate void UpdateGroupCancelCompletedEventHandler(object sender, UpdateGroupCancelCompletedEventArgs e);
    /// <summary>
    /// The group-level cancel yields UpdateGroupCancelResponse.
    /// </summary>
    public class UpdateGroupCancelCompletedEventArgs : CaptureEngineCompletedEventArgs<UpdateGroupCancelResponse> { internal UpdateGroupCancelCompletedEventArgs(object[] r, System.Exception e, bool c, object u) : base(r, e, c, u) { } }
    public delegate void UpdateRunCancelCompletedEventHandler(object sender, UpdateRunCancelCompletedEventArgs e);
    /// <summary>
    /// The run-level cancel yields UpdateRunCancelResponse.
    /// </summary>
    public class UpdateRunCancelCompletedEventArgs : CaptureEngineCompletedEventArgs<UpdateRunCancelResponse> { internal UpdateRunCancelCompletedEventArgs(object[] r, System.Exception e, bool c, object u) : base(r, e, c, u) { } }
    public delegate void GetItemAnalysisCompletedEventHandler(object sender, GetItemAnalysisCompletedEventArgs e);
    /// <summary>
    /// Result is a GetItemAnalysisResponse. It is a distinct type from the GetAnalysisResponse of
    /// the GetAnalysis call further down.
    /// </summary>
    public class GetItemAnalysisCompletedEventArgs : CaptureEngineCompletedEventArgs<GetItemAnalysisResponse> { internal GetItemAnalysisCompletedEventArgs(object[] r, System.Exception e, bool c, object u) : base(r, e, c, u) { } }
    public delegate void RegisterRunCompletedEventHandler(object sender, RegisterRunCompletedEventArgs e);
    /// <summary>
    /// Result is a RegisterRunResponse, separate from the image registration responses that follow.
    /// </summary>
    public class RegisterRunCompletedEventArgs : CaptureEngineCompletedEventArgs<RegisterRunResponse> { internal RegisterRunCompletedEventArgs(object[] r, System.Exception e, bool c, object u) : base(r, e, c, u) { } }
    public delegate void RegisterImagesCompletedEventHandler(object sender, RegisterImagesCompletedEventArgs e);
    /// <summary>
    /// Result is a RegisterImagesResponse.
    /// </summary>
    public class RegisterImagesCompletedEventArgs : CaptureEngineCompletedEventArgs<RegisterImagesResponse> { internal RegisterImagesCompletedEventArgs(object[] r, System.Exception e, bool c, object u) : base(r, e, c, u) { } }
    public delegate void RegisterImagesAndAnalyzeCompletedEventHandler(object sender, RegisterImagesAndAnalyzeCompletedEventArgs e);
    /// <summary>
    /// The combined register-and-analyze call has its own RegisterImagesAndAnalyzeResponse rather
    /// than reusing the RegisterImages one.
    /// </summary>
    public class RegisterImagesAndAnalyzeCompletedEventArgs : CaptureEngineCompletedEventArgs<RegisterImagesAndAnalyzeResponse> { internal RegisterImagesAndAnalyzeCompletedEventArgs(object[] r, System.Exception e, bool c, object u) : base(r, e, c, u) { } }
    public delegate void PerformRiskReviewCompletedEventHandler(object sender, PerformRiskReviewCompletedEventArgs e);
    /// <summary>
    /// Result casts results[0] to PerformRiskReviewResponse.
    /// </summary>
    public class PerformRiskReviewCompletedEventArgs : CaptureEngineCompletedEventArgs<PerformRiskReviewResponse> { internal PerformRiskReviewCompletedEventArgs(object[] r, System.Exception e, bool c, object u) : base(r, e, c, u) { } }
    public delegate void GetCaptureRunXmlFromGuidCompletedEventHandler(object sender, GetCaptureRunXmlFromGuidCompletedEventArgs e);
    /// <summary>
    /// Result is a GetCaptureRunXmlFromGuidResponse, taken from the first slot like every other
    /// Result here.
    /// </summary>
    public class GetCaptureRunXmlFromGuidCompletedEventArgs : CaptureEngineCompletedEventArgs<GetCaptureRunXmlFromGuidResponse> { internal GetCaptureRunXmlFromGuidCompletedEventArgs(object[] r, System.Exception e, bool c, object u) : base(r, e, c, u) { } }
    public delegate void GetItemRunIdCompletedEventHandler(object sender, GetItemRunIdCompletedEventArgs e);
    /// <summary>
    /// Result is a GetItemRunIdResponse.
    /// </summary>
    public class GetItemRunIdCompletedEventArgs : CaptureEngineCompletedEventArgs<GetItemRunIdResponse> { internal GetItemRunIdCompletedEventArgs(object[] r, System.Exception e, bool c, object u) : base(r, e, c, u) { } }
    public delegate void GetGroupRunIdCompletedEventHandler(object sender, GetGroupRunIdCompletedEventArgs e);
    /// <summary>
    /// Result is a GetGroupRunIdResponse, the group counterpart of the item lookup above.
    /// </summary>
    public class GetGroupRunIdCompletedEventArgs : CaptureEngineCompletedEventArgs<GetGroupRunIdResponse> { internal GetGroupRunIdCompletedEventArgs(object[] r, System.Exception e, bool c, object u) : base(r, e, c, u) { } }
    public delegate void GetImageBytesCompletedEventHandler(object sender, GetImageBytesCompletedEventArgs e);
    /// <summary>
    /// Result casts the first slot to GetImageBytesResponse; no other conversion is applied to the
    /// returned data.
    /// </summary>
    public class GetImageBytesCompletedEventArgs : CaptureEngineCompletedEventArgs<GetImageBytesResponse> { internal GetImageBytesCompletedEventArgs(object[] r, System.Exception e, bool c, object u) : base(r, e, c, u) { } }
    public delegate void GetAvailableRunIdsCompletedEventHandler(object sender, GetAvailableRunIdsCompletedEventArgs e);
    /// <summary>
    /// Result is a GetAvailableRunIdsResponse.
    /// </summary>
    public class GetAvailableRunIdsCompletedEventArgs : CaptureEngineCompletedEventArgs<GetAvailableRunIdsResponse> { internal GetAvailableRunIdsCompletedEventArgs(object[] r, System.Exception e, bool c, object u) : base(r, e, c, u) { } }
    public delegate void GetAvailableForCancelRunIdsCompletedEventHandler(object sender, GetAvailableForCancelRunIdsCompletedEventArgs e);
    /// <summary>
    /// The for-cancel variant of the run id list has its own GetAvailableForCancelRunIdsResponse
    /// type.
    /// </summary>
    public class GetAvailableForCancelRunIdsCompletedEventArgs : CaptureEngineCompletedEventArgs<GetAvailableForCancelRunIdsResponse> { internal GetAvailableForCancelRunIdsCompletedEventArgs(object[] r, System.Exception e, bool c, object u) : base(r, e, c, u) { } }
    public delegate void GetTransmittableCaptureRunsCompletedEventHandler(object sender, GetTransmittableCaptureRunsCompletedEventArgs e);
    /// <summary>
    /// Result is a GetTransmittableCaptureRunsResponse.
    /// </summary>
    public class GetTransmittableCaptureRunsCompletedEventArgs : CaptureEngineCompletedEventArgs<GetTransmittableCaptureRunsResponse> { internal GetTransmittableCaptureRunsCompletedEventArgs(object[] r, System.Exception e, bool c, object u) : base(r, e, c, u) { } }
    public delegate void GetReviewableCaptureRunsCompletedEventHandler(object sender, GetReviewableCaptureRunsCompletedEventArgs e);
    /// <summary>
    /// Result is a GetReviewableCaptureRunsResponse. The Info variant below completes with a
    /// different argument type.
    /// </summary>
    public class GetReviewableCaptureRunsCompletedEventArgs : CaptureEngineCompletedEventArgs<GetReviewableCaptureRunsResponse> { internal GetReviewableCaptureRunsCompletedEventArgs(object[] r, System.Exception e, bool c, object u) : base(r, e, c, u) { } }
    public delegate void GetReviewableCaptureRunsInfoCompletedEventHandler(object sender, GetReviewableCaptureRunsInfoCompletedEventArgs e);
    /// <summary>
    /// Result is a GetReviewableCaptureRunsInfoResponse.
    /// </summary>
    public class GetReviewableCaptureRunsInfoCompletedEventArgs : CaptureEngineCompletedEventArgs<GetReviewableCaptureRunsInfoResponse> { internal GetReviewableCaptureRunsInfoCompletedEventArgs(object[] r, System.Exception e, bool c, object u) : base(r, e, c, u) { } }
    public delegate void GetConfigurationZipCompletedEventHandler(object sender, GetConfigurationZipCompletedEventArgs e);
    /// <summary>
    /// Result casts the first slot to GetConfigurationZipResponse.
    /// </summary>
    public class GetConfigurationZipCompletedEventArgs : CaptureEngineCompletedEventArgs<GetConfigurationZipResponse> { internal GetConfigurationZipCompletedEventArgs(object[] r, System.Exception e, bool c, object u) : base(r, e, c, u) { } }
    public delegate void ValidateCredentialsCompletedEventHandler(object sender, ValidateCredentialsCompletedEventArgs e);
    /// <summary>
    /// Result is a ValidateCredentialsResponse. A call that fails in transport surfaces through
    /// Error and a throwing Result, not through a response value.
    /// </summary>
    public class ValidateCredentialsCompletedEventArgs : CaptureEngineCompletedEventArgs<ValidateCredentialsResponse> { internal ValidateCredentialsCompletedEventArgs(object[] r, System.Exception e, bool c, object u) : base(r, e, c, u) { } }
    public delegate void GetEmailCompletedEventHandler(object sender, GetEmailCompletedEventArgs e);
    /// <summary>
    /// Result is a GetEmailResponse.
    /// </summary>
    public class GetEmailCompletedEventArgs : CaptureEngineCompletedEventArgs<GetEmailResponse> { internal GetEmailCompletedEventArgs(object[] r, System.Exception e, bool c, object u) : base(r, e, c, u) { } }
    public delegate void AddEmailNotificationForResetAndChangePwordCompletedEventHandler(object sender, AddEmailNotificationForResetAndChangePwordCompletedEventArgs e);
    /// <summary>
    /// Result is an AddEmailNotificationForResetAndChangePwordResponse; the operation name is used
    /// here exactly as the contract spells it.
    /// </summary>
    public class AddEmailNotificationForResetAndChangePwordCompletedEventArgs : CaptureEngineCompletedEventArgs<AddEmailNotificationForResetAndChangePwordResponse> { internal AddEmailNotificationForResetAndChangePwordCompletedEventArgs(object[] r, System.Exception e, bool c, object u) : base(r, e, c, u) { } }
    public delegate void HasDefaultBranchCompletedEventHandler(object sender, HasDefaultBranchCompletedEventArgs e);
    /// <summary>
    /// Result is a HasDefaultBranchResponse.
    /// </summary>
    public class HasDefaultBranchCompletedEventArgs : CaptureEngineCompletedEventArgs<HasDefaultBranchResponse> { internal HasDefaultBranchCompletedEventArgs(object[] r, System.Exception e, bool c, object u) : base(r, e, c, u) { } }
    public delegate void SetBranchForUserCompletedEventHandler(object sender, SetBranchForUserCompletedEventArgs e);
    /// <summary>
    /// Result is a SetBranchForUserResponse.
    /// </summary>
    public class SetBranchForUserCompletedEventArgs : CaptureEngineCompletedEventArgs<SetBranchForUserResponse> { internal SetBranchForUserCompletedEventArgs(object[] r, System.Exception e, bool c, object u) : base(r, e, c, u) { } }
    public delegate void GetUserInstitutionCompletedEventHandler(object sender, GetUserInstitutionCompletedEventArgs e);
    /// <summary>
    /// Result casts results[0] to GetUserInstitutionResponse.
    /// </summary>
    public class GetUserInstitutionCompletedEventArgs : CaptureEngineCompletedEventArgs<GetUserInstitutionResponse> { internal GetUserInstitutionCompletedEventArgs(object[] r, System.Exception e, bool c, object u) : base(r, e, c, u) { } }
    public delegate void ChangeUserPasswordCompletedEventHandler(object sender, ChangeUserPasswordCompletedEventArgs e);
    /// <summary>
    /// Result is a ChangeUserPasswordResponse, distinct from the enhanced variant's response type
    /// at the end of this list.
    /// </summary>
    public class ChangeUserPasswordCompletedEventArgs : CaptureEngineCompletedEventArgs<ChangeUserPasswordResponse> { internal ChangeUserPasswordCompletedEventArgs(object[] r, System.Exception e, bool c, object u) : base(r, e, c, u) { } }
    /// <summary>
    /// Clear completes with plain AsyncCompletedEventArgs. There is no Result to read, so a handler
    /// checks Error and Cancelled directly.
    /// </summary>
    public delegate void ClearCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void ExecuteReportCompletedEventHandler(object sender, ExecuteReportCompletedEventArgs e);
    /// <summary>
    /// Result is an ExecuteReportResponse.
    /// </summary>
    public class ExecuteReportCompletedEventArgs : CaptureEngineCompletedEventArgs<ExecuteReportResponse> { internal ExecuteReportCompletedEventArgs(object[] r, System.Exception e, bool c, object u) : base(r, e, c, u) { } }
    public delegate void ExecuteSubReportCompletedEventHandler(object sender, ExecuteSubReportCompletedEventArgs e);
    /// <summary>
    /// The sub-report call has its own ExecuteSubReportResponse rather than sharing the report's
    /// type.
    /// </summary>
    public class ExecuteSubReportCompletedEventArgs : CaptureEngineCompletedEventArgs<ExecuteSubReportResponse> { internal ExecuteSubReportCompletedEventArgs(object[] r, System.Exception e, bool c, object u) : base(r, e, c, u) { } }
    public delegate void MarkRunsForUploadCompletedEventHandler(object sender, MarkRunsForUploadCompletedEventArgs e);
    /// <summary>
    /// Result is a MarkRunsForUploadResponse.
    /// </summary>
    public class MarkRunsForUploadCompletedEventArgs : CaptureEngineCompletedEventArgs<MarkRunsForUploadResponse> { internal MarkRunsForUploadCompletedEventArgs(object[] r, System.Exception e, bool c, object u) : base(r, e, c, u) { } }
    public delegate void IsUpdateAvailableCompletedEventHandler(object sender, IsUpdateAvailableCompletedEventArgs e);
    /// <summary>
    /// Result is an IsUpdateAvailableResponse.
    /// </summary>
    public class IsUpdateAvailableCompletedEventArgs : CaptureEngineCompletedEventArgs<IsUpdateAvailableResponse> { internal IsUpdateAvailableCompletedEventArgs(object[] r, System.Exception e, bool c, object u) : base(r, e, c, u) { } }
    public delegate void IsVersionCompatibleCompletedEventHandler(object sender, IsVersionCompatibleCompletedEventArgs e);
    /// <summary>
    /// Result is an IsVersionCompatibleResponse.
    /// </summary>
    public class IsVersionCompatibleCompletedEventArgs : CaptureEngineCompletedEventArgs<IsVersionCompatibleResponse> { internal IsVersionCompatibleCompletedEventArgs(object[] r, System.Exception e, bool c, object u) : base(r, e, c, u) { } }
    public delegate void GetMessagesCountCompletedEventHandler(object sender, GetMessagesCountCompletedEventArgs e);
    /// <summary>
    /// Result is a GetMessagesCountResponse; the message bodies come through the separate
    /// GetMessages arguments below.
    /// </summary>
    public class GetMessagesCountCompletedEventArgs : CaptureEngineCompletedEventArgs<GetMessagesCountResponse> { internal GetMessagesCountCompletedEventArgs(object[] r, System.Exception e, bool c, object u) : base(r, e, c, u) { } }
    public delegate void GetMessagesCompletedEventHandler(object sender, GetMessagesCompletedEventArgs e);
    /// <summary>
    /// Result casts the first slot to GetMessagesResponse.
    /// </summary>
    public class GetMessagesCompletedEventArgs : CaptureEngineCompletedEventArgs<GetMessagesResponse> { internal GetMessagesCompletedEventArgs(object[] r, System.Exception e, bool c, object u) : base(r, e, c, u) { } }
    public delegate void ExtractRunCompletedEventHandler(object sender, ExtractRunCompletedEventArgs e);
    /// <summary>
    /// Result is an ExtractRunResponse.
    /// </summary>
    public class ExtractRunCompletedEventArgs : CaptureEngineCompletedEventArgs<ExtractRunResponse> { internal ExtractRunCompletedEventArgs(object[] r, System.Exception e, bool c, object u) : base(r, e, c, u) { } }
    public delegate void GetAnalysisCompletedEventHandler(object sender, GetAnalysisCompletedEventArgs e);
    /// <summary>
    /// Result is a GetAnalysisResponse.
    /// </summary>
    public class GetAnalysisCompletedEventArgs : CaptureEngineCompletedEventArgs<GetAnalysisResponse> { internal GetAnalysisCompletedEventArgs(object[] r, System.Exception e, bool c, object u) : base(r, e, c, u) { } }
    public delegate void GetGatewayItemCompletedEventHandler(object sender, GetGatewayItemCompletedEventArgs e);
    /// <summary>
    /// Result is a GetGatewayItemResponse.
    /// </summary>
    public class GetGatewayItemCompletedEventArgs : CaptureEngineCompletedEventArgs<GetGatewayItemResponse> { internal GetGatewayItemCompletedEventArgs(object[] r, System.Exception e, bool c, object u) : base(r, e, c, u) { } }
    /// <summary>
    /// StartCarProcess, like Clear, completes without a typed result, so its handler receives the
    /// plain base arguments.
    /// </summary>
    public delegate void StartCarProcessCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void CreateUserCompletedEventHandler(object sender, CreateUserCompletedEventArgs e);
    /// <summary>
    /// Result is a CreateUserResponse.
    /// </summary>
    public class CreateUserCompletedEventArgs : CaptureEngineCompletedEventArgs<CreateUserResponse> { internal CreateUserCompletedEventArgs(object[] r, System.Exception e, bool c, object u) : base(r, e, c, u) { } }
    public delegate void GeneratePasswordCompletedEventHandler(object sender, GeneratePasswordCompletedEventArgs e);
    /// <summary>
    /// Result casts results[0] to GeneratePasswordResponse.
    /// </summary>
    public class GeneratePasswordCompletedEventArgs : CaptureEngineCompletedEventArgs<GeneratePasswordResponse> { internal GeneratePasswordCompletedEventArgs(object[] r, System.Exception e, bool c, object u) : base(r, e, c, u) { } }
    public delegate void ChangeUserPasswordEnhancedCompletedEventHandler(object sender, ChangeUserPasswordEnhancedCompletedEventArgs e);
    /// <summary>
    /// Result is a ChangeUserPasswordEnhancedResponse, the last typed completion here, built the
    /// same way as all the others.
    /// </summary>
    public class ChangeUserPasswordEnhancedCompletedEventArgs : CaptureEngineCompletedEventArgs<ChangeUserPasswordEnhancedResponse> { internal ChangeUserPasswordEnhancedCompletedEventArgs(object[] r, System.Exception e, bool c, object u) : base(r, e, c, u) { } }
}
