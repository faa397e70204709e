/*
 * Wraps an IBranchCaptureServiceClient so that every contract operation is forwarded unchanged to
 * an inner client. The wrapper adds two things: disposal through ClientChannelHelper, which closes
 * or aborts the inner object when it is a WCF client channel, and an IProxy Target that lets
 * Unwrap reach the innermost client through stacked wrappers. Callers build it around an existing
 * client, use it as the contract and dispose it when done. Disposal also disposes the inner
 * client, and the wrapper has no way to recreate it.
 */
using System.Xml.Serialization;
using Syrinex.EvvaDex;
using Syrinex.Direct.CaptureServer.Contract;

namespace Syrinex.Direct.Branch {
  /// <summary>
  /// Implementing both the contract and IProxy&lt;IBranchCaptureServiceClient&gt; lets this object
  /// stand in wherever the contract is expected, including as the target of another wrapper.
  /// </summary>
  public class CEClient : ClientChannelHelper, IBranchCaptureServiceClient, IProxy<IBranchCaptureServiceClient> {
    /// <summary>
    /// Set only in the constructor; AdapterExtensions.Unwrap reads it to walk down nested proxies.
    /// </summary>
    public IBranchCaptureServiceClient Target { get; private set; }
    /// <summary>
    /// The same object goes to ClientChannelHelper as the IDisposable to end on Dispose, so
    /// forwarding and disposal always act on one inner client. A null target is not rejected here
    /// and fails at the first forwarded call.
    /// </summary>
    public CEClient(IBranchCaptureServiceClient target) : base(target) {
      Target = target;
    }
    /// <summary>
    /// Every request-taking operation follows this pattern: the request is passed as is and the
    /// inner client's response is returned as is. There is no try/catch, retry or logging, so any
    /// communication or fault exception reaches the caller unchanged.
    /// </summary>
    public GetTicketResponse GetTicket(GetTicketRequest request) {
      return Target.GetTicket(request);
    }
    /// <summary>
    /// Request and response types come from the CaptureServer contract namespace; this wrapper
    /// never inspects them.
    /// </summary>
    public TransmitItemResponse TransmitItems(TransmitItemRequest request) {
      return Target.TransmitItems(request);
    }
    public TransmitRunResponse TransmitRun(TransmitRunRequest request) {
      return Target.TransmitRun(request);
    }
    public RegisterClientResponse RegisterClient(RegisterClientRequest request) {
      return Target.RegisterClient(request);
    }
    public GetBranchConfigurationResponse GetBranchConfiguration(GetBranchConfigurationRequest request) {
      return Target.GetBranchConfiguration(request);
    }
    public UpdateRequiredResponse UpdateRequired(UpdateRequiredRequest request) {
      return Target.UpdateRequired(request);
    }
    public SubmitEndOfDayResponse SubmitEndOfDay(SubmitEndOfDayRequest request) {
      return Target.SubmitEndOfDay(request);
    }
    public CheckEndOfDaySubmittedResponse CheckEndOfDaySubmitted(CheckEndOfDaySubmittedRequest request) {
      return Target.CheckEndOfDaySubmitted(request);
    }
    public LockCaptureRunResponse LockCaptureRun(LockCaptureRunRequest request) {
      return Target.LockCaptureRun(request);
    }
    /// <summary>
    /// Ping takes no request, and its bool comes straight from the inner client; a failed call
    /// throws instead of yielding false.
    /// </summary>
    public bool Ping() {
      return Target.Ping();
    }
    public UpdateCaptureRunResponse UpdateCaptureRun(UpdateCaptureRunRequest request) {
      return Target.UpdateCaptureRun(request);
    }
    public SubmitMessageResponse SubmitMessage(SubmitMessageRequest request) {
      return Target.SubmitMessage(request);
    }
    public SubmitCaptureRunResponse SubmitCaptureRun(SubmitCaptureRunRequest request) {
      return Target.SubmitCaptureRun(request);
    }
    public UpdateItemCancelResponse UpdateItemCancel(UpdateItemCancelRequest request) {
      return Target.UpdateItemCancel(request);
    }
    public UpdateGroupCancelResponse UpdateGroupCancel(UpdateGroupCancelRequest request) {
      return Target.UpdateGroupCancel(request);
    }
    public UpdateRunCancelResponse UpdateRunCancel(UpdateRunCancelRequest request) {
      return Target.UpdateRunCancel(request);
    }
    public GetItemAnalysisResponse GetItemAnalysis(GetItemAnalysisRequest request) {
      return Target.GetItemAnalysis(request);
    }
    public RegisterRunResponse RegisterRun(RegisterRunRequest request) {
      return Target.RegisterRun(request);
    }
    public RegisterImagesResponse RegisterImages(RegisterImagesRequest request) {
      return Target.RegisterImages(request);
    }
    public GetCaptureRunXmlFromGuidResponse GetCaptureRunXmlFromGuid(GetCaptureRunXmlFromGuidRequest request) {
      return Target.GetCaptureRunXmlFromGuid(request);
    }
    public GetItemRunIdResponse GetItemRunId(GetItemRunIdRequest request) {
      return Target.GetItemRunId(request);
    }
    public GetGroupRunIdResponse GetGroupRunId(GetGroupRunIdRequest request) {
      return Target.GetGroupRunId(request);
    }
    public GetImageBytesResponse GetImageBytes(GetImageBytesRequest request) {
      return Target.GetImageBytes(request);
    }
    public GetAvailableRunIdsResponse GetAvailableRunIds(GetAvailableRunIdsRequest request) {
      return Target.GetAvailableRunIds(request);
    }
    public GetAvailableForCancelRunIdsResponse GetAvailableForCancelRunIds(GetAvailableForCancelRunIdsRequest request) {
      return Target.GetAvailableForCancelRunIds(request);
    }
    public GetTransmittableCaptureRunsResponse GetTransmittableCaptureRuns(GetTransmittableCaptureRunsRequest request) {
      return Target.GetTransmittableCaptureRuns(request);
    }
    public GetReviewableCaptureRunsResponse GetReviewableCaptureRuns(GetReviewableCaptureRunsRequest request) {
      return Target.GetReviewableCaptureRuns(request);
    }
    public GetReviewableCaptureRunsInfoResponse GetReviewableCaptureRunsInfo(GetReviewableCaptureRunsInfoRequest request) {
      return Target.GetReviewableCaptureRunsInfo(request);
    }
    public GetConfigurationZipResponse GetConfigurationZip(GetConfigurationZipRequest request) {
      return Target.GetConfigurationZip(request);
    }
    /// <summary>
    /// Credential and password requests pass through without any inspection, so whatever the
    /// request carries reaches Target.
    /// </summary>
    public ValidateCredentialsResponse ValidateCredentials(ValidateCredentialsRequest request) {
      return Target.ValidateCredentials(request);
    }
    public GetEmailResponse GetEmail(GetEmailRequest request) {
      return Target.GetEmail(request);
    }
    public AddEmailNotificationForResetAndChangePwordResponse AddEmailNotificationForResetAndChangePword(AddEmailNotificationForResetAndChangePwordRequest request) {
      return Target.AddEmailNotificationForResetAndChangePword(request);
    }
    public ChangeUserPasswordResponse ChangeUserPassword(ChangeUserPasswordRequest request) {
      return Target.ChangeUserPassword(request);
    }
    /// <summary>
    /// Clear returns nothing, so the call is made only for its effect on the inner client.
    /// </summary>
    public void Clear() {
      Target.Clear();
    }
    /// <summary>
    /// Report execution is synchronous like every other member here; the caller blocks until the
    /// inner client returns.
    /// </summary>
    public ExecuteReportResponse ExecuteReport(ExecuteReportRequest request) {
      return Target.ExecuteReport(request);
    }
    public ExecuteSubReportResponse ExecuteSubReport(ExecuteSubReportRequest request) {
      return Target.ExecuteSubReport(request);
    }
    public MarkRunsForUploadResponse MarkRunsForUpload(MarkRunsForUploadRequest request) {
      return Target.MarkRunsForUpload(request);
    }
    public IsUpdateAvailableResponse IsUpdateAvailable(IsUpdateAvailableRequest request) {
      return Target.IsUpdateAvailable(request);
    }
    public IsVersionCompatibleResponse IsVersionCompatible(IsVersionCompatibleRequest request) {
      return Target.IsVersionCompatible(request);
    }
    public GetMessagesCountResponse GetMessagesCount(GetMessagesCountRequest request) {
      return Target.GetMessagesCount(request);
    }
    public GetMessagesResponse GetMessages(GetMessagesRequest request) {
      return Target.GetMessages(request);
    }
    public ExtractRunResponse ExtractRun(ExtractRunRequest request) {
      return Target.ExtractRun(request);
    }
    public RegisterImagesAndAnalyzeResponse RegisterImagesAndAnalyze(RegisterImagesAndAnalyzeRequest request) {
      return Target.RegisterImagesAndAnalyze(request);
    }
    public PerformRiskReviewResponse PerformRiskReview(PerformRiskReviewRequest request) {
      return Target.PerformRiskReview(request);
    }
    public GetAnalysisResponse GetAnalysis(GetAnalysisRequest request) {
      return Target.GetAnalysis(request);
    }
    public GetGatewayItemResponse GetGatewayItem(GetGatewayItemRequest request) {
      return Target.GetGatewayItem(request);
    }
    public CloseTransmissionResponse CloseTransmission(CloseTransmissionRequest request) {
      return Target.CloseTransmission(request);
    }
    public CreateUserResponse CreateUser(CreateUserRequest request) {
      return Target.CreateUser(request);
    }
    public GeneratePasswordResponse GeneratePassword(GeneratePasswordRequest request) {
      return Target.GeneratePassword(request);
    }
    public ChangeUserPasswordEnhancedResponse ChangeUserPasswordEnhanced(ChangeUserPasswordEnhancedRequest request) {
      return Target.ChangeUserPasswordEnhanced(request);
    }
    /// <summary>
    /// Like Clear, this forwards a void, parameterless call, and any exception from the inner
    /// client propagates.
    /// </summary>
    public void StartCarProcess() {
      Target.StartCarProcess();
    }

    /// <summary>
    /// HasDefaultBranch, GetUserInstitution and SetBranchForUser forward like the rest. Adding a
    /// contract member means adding a matching forwarder here, or the class no longer compiles
    /// against IBranchCaptureServiceClient.
    /// </summary>
    public HasDefaultBranchResponse HasDefaultBranch(HasDefaultBranchRequest request) {
      return Target.HasDefaultBranch(request);
    }

    public GetUserInstitutionResponse GetUserInstitution(GetUserInstitutionRequest request) {
      return Target.GetUserInstitution(request);
    }

    public SetBranchForUserResponse SetBranchForUser(SetBranchForUserRequest request) {
      return Target.SetBranchForUser(request);
    }
  }
}
