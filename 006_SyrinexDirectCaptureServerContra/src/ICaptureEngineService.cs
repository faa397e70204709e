/*
 * Declares the capture engine's WCF service contracts: one large request-reply interface and a
 * second contract that holds only CloseTransmission. Each operation sets an explicit SOAP Action
 * made from the contract namespace plus the operation name, and WCF routes incoming messages by
 * that header, not by the CLR method name. Both contracts use XmlSerializerFormat, so request and
 * response types are sent as XmlSerializer output. Each operation declares CEServiceFault, so the
 * service can return that type as a typed SOAP fault that clients catch as FaultException of
 * CEServiceFault.
 */
using System;
using System.ServiceModel;
using System.Diagnostics.CodeAnalysis;

namespace Syrinex.Direct.CaptureServer.Contract
{
    /// <summary>
    /// The namespace URI qualifies every message of this contract. Changing it, or any Action
    /// string below, leaves the C# compiling but stops existing clients' messages from matching.
    /// XmlSerializerFormat covers every operation in the interface, so XmlSerializer attributes
    /// such as XmlIgnore on the contract types decide what goes on the wire.
    /// </summary>
    [ServiceContract(Namespace = "http://schemas.solnero.com/direct/captureengine/05/2012")]
    [XmlSerializerFormat]
    public interface ICaptureEngineService
    {
        /// <summary>
        /// Obsolete only raises a compile-time warning in code that calls GetTicket. The operation
        /// stays in the contract and can still be reached by its Action, so deleting it would break
        /// any client that still sends that message.
        /// </summary>
        [OperationContract(Action = "http://schemas.solnero.com/direct/captureengine/05/2012/GetTicket")]
        [FaultContract(typeof(CEServiceFault))]
        [Obsolete("This method is obselete and no longer required for Direct Branch/Teller to pass data over port 80 (HTTP)")]
        GetTicketResponse GetTicket(GetTicketRequest request);
        /// <summary>
        /// Because the Action is set explicitly, renaming this C# method leaves the wire contract
        /// unchanged, while editing the Action string changes it. The same holds for every
        /// operation in both interfaces.
        /// </summary>
        [OperationContract(Action="http://schemas.solnero.com/direct/captureengine/05/2012/TransmitItems")]
        [FaultContract(typeof(CEServiceFault))]
        TransmitItemResponse TransmitItems(TransmitItemRequest request);
        /// <summary>
        /// In the TransmitRunResponseCodes enum, Transmitted is an XmlIgnore alias of Success. Code
        /// that compares either name sees the same value, 1, and the serializer writes that value
        /// under the name Success.
        /// </summary>
        [OperationContract(Action= "http://schemas.solnero.com/direct/captureengine/05/2012/TransmitRun")]
        [FaultContract(typeof(CEServiceFault))]
        TransmitRunResponse TransmitRun(TransmitRunRequest request);
        [OperationContract(Action="http://schemas.solnero.com/direct/captureengine/05/2012/RegisterClient")]
        [FaultContract(typeof(CEServiceFault))]
        RegisterClientResponse RegisterClient(RegisterClientRequest request);
        [OperationContract(Action="http://schemas.solnero.com/direct/captureengine/05/2012/GetBranchConfiguration")]
        [FaultContract(typeof(CEServiceFault))]
        GetBranchConfigurationResponse GetBranchConfiguration(GetBranchConfigurationRequest request);       
        [OperationContract(Action="http://schemas.solnero.com/direct/captureengine/05/2012/UpdateRequired")]
        [FaultContract(typeof(CEServiceFault))]
        UpdateRequiredResponse UpdateRequired(UpdateRequiredRequest request);
        [OperationContract(Action = "http://schemas.solnero.com/direct/captureengine/05/2012/SubmitEndOfDay")]
        [FaultContract(typeof(CEServiceFault))]
        SubmitEndOfDayResponse SubmitEndOfDay(SubmitEndOfDayRequest request);
        [OperationContract(Action = "http://schemas.solnero.com/direct/captureengine/05/2012/CheckEndOfDaySubmitted")]
        [FaultContract(typeof(CEServiceFault))]
        CheckEndOfDaySubmittedResponse CheckEndOfDaySubmitted(CheckEndOfDaySubmittedRequest request);
        /// <summary>
        /// In the LockCaptureRunResponseCodes enum, NoMatchFound equals NotFound (-1) and is marked
        /// XmlIgnore. The two names compare equal in code, and only NotFound appears in XML.
        /// InProgress (0) sits between the not-found value and the success value, so ordering
        /// checks such as greater than zero single out Success and AlreadyReleased.
        /// </summary>
        [OperationContract(Action="http://schemas.solnero.com/direct/captureengine/05/2012/LockCaptureRun")]
        [FaultContract(typeof(CEServiceFault))]
        LockCaptureRunResponse LockCaptureRun(LockCaptureRunRequest request);
        /// <summary>
        /// Ping takes no request object and returns a bool. It is not marked one-way, so the caller
        /// waits for the reply, and any returned value shows that the endpoint received and
        /// dispatched the call.
        /// </summary>
        [OperationContract(Action = "http://schemas.solnero.com/direct/captureengine/05/2012/Ping")]
        [FaultContract(typeof(CEServiceFault))]
        bool Ping();
        [OperationContract(Action = "http://schemas.solnero.com/direct/captureengine/05/2012/UpdateCaptureRun")]
        [FaultContract(typeof(CEServiceFault))]
        UpdateCaptureRunResponse UpdateCaptureRun(UpdateCaptureRunRequest request);
        /// <summary>
        /// Submits message to queue for sender to push to site in its own thread
        /// </summary>
        [OperationContract(Action = "http://schemas.solnero.com/direct/captureengine/05/2012/SubmitMessage")]
        [FaultContract(typeof(CEServiceFault))]
        SubmitMessageResponse SubmitMessage(SubmitMessageRequest request);
        [OperationContract(Action = "http://schemas.solnero.com/direct/captureengine/05/2012/SubmitCaptureRun")]
        [FaultContract(typeof(CEServiceFault))]
        SubmitCaptureRunResponse SubmitCaptureRun(SubmitCaptureRunRequest request);
        [OperationContract(Action = "http://schemas.solnero.com/direct/captureengine/05/2012/UpdateItemCancel")]
        [FaultContract(typeof(CEServiceFault))]
        UpdateItemCancelResponse UpdateItemCancel(UpdateItemCancelRequest request);
        [OperationContract(Action = "http://schemas.solnero.com/direct/captureengine/05/2012/UpdateGroupCancel")]
        [FaultContract(typeof(CEServiceFault))]
        UpdateGroupCancelResponse UpdateGroupCancel(UpdateGroupCancelRequest request);
        [OperationContract(Action = "http://schemas.solnero.com/direct/captureengine/05/2012/UpdateRunCancel")]
        [FaultContract(typeof(CEServiceFault))]
        UpdateRunCancelResponse UpdateRunCancel(UpdateRunCancelRequest request);
        [OperationContract(Action = "http://schemas.solnero.com/direct/captureengine/05/2012/GetItemAnalysis")]
        [FaultContract(typeof(CEServiceFault))]
        GetItemAnalysisResponse GetItemAnalysis(GetItemAnalysisRequest request);
        [OperationContract(Action = "http://schemas.solnero.com/direct/captureengine/05/2012/RegisterRun")]
        [FaultContract(typeof(CEServiceFault))]
        RegisterRunResponse RegisterRun(RegisterRunRequest request);
        [OperationContract(Action = "http://schemas.solnero.com/direct/captureengine/05/2012/RegisterImages")]
        [FaultContract(typeof(CEServiceFault))]
        RegisterImagesResponse RegisterImages(RegisterImagesRequest request);
        [OperationContract(Action = "http://schemas.solnero.com/direct/captureengine/05/2012/GetCaptureRunXmlFromGuid")]
        [FaultContract(typeof(CEServiceFault))]
        GetCaptureRunXmlFromGuidResponse GetCaptureRunXmlFromGuid(GetCaptureRunXmlFromGuidRequest request);
        [OperationContract(Action = "http://schemas.solnero.com/direct/captureengine/05/2012/GetItemRunId")]
        [FaultContract(typeof(CEServiceFault))]
        GetItemRunIdResponse GetItemRunId(GetItemRunIdRequest request);
        [OperationContract(Action = "http://schemas.solnero.com/direct/captureengine/05/2012/GetGroupRunId")]
        [FaultContract(typeof(CEServiceFault))]
        GetGroupRunIdResponse GetGroupRunId(GetGroupRunIdRequest request);
        [OperationContract(Action = "http://schemas.solnero.com/direct/captureengine/05/2012/GetImageBytes")]
        [FaultContract(typeof(CEServiceFault))]
        GetImageBytesResponse GetImageBytes(GetImageBytesRequest request);
        [OperationContract(Action = "http://schemas.solnero.com/direct/captureengine/05/2012/GetAvailableRunIds")]
        [FaultContract(typeof(CEServiceFault))]
        GetAvailableRunIdsResponse GetAvailableRunIds(GetAvailableRunIdsRequest request);
        [OperationContract(Action = "http://schemas.solnero.com/direct/captureengine/05/2012/GetAvailableForCancelRunIds")]
        [FaultContract(typeof(CEServiceFault))]
        GetAvailableForCancelRunIdsResponse GetAvailableForCancelRunIds(GetAvailableForCancelRunIdsRequest request);
        [OperationContract(Action = "http://schemas.solnero.com/direct/captureengine/05/2012/GetTransmittableCaptureRuns")]
        [FaultContract(typeof(CEServiceFault))]
        GetTransmittableCaptureRunsResponse GetTransmittableCaptureRuns(GetTransmittableCaptureRunsRequest request);
        [OperationContract(Action = "http://schemas.solnero.com/direct/captureengine/05/2012/GetReviewableCaptureRuns")]
        [FaultContract(typeof(CEServiceFault))]
        GetReviewableCaptureRunsResponse GetReviewableCaptureRuns(GetReviewableCaptureRunsRequest request);
        [OperationContract(Action = "http://schemas.solnero.com/direct/captureengine/05/2012/GetReviewableCaptureRunsInfo")]
        [FaultContract(typeof(CEServiceFault))]
        GetReviewableCaptureRunsInfoResponse GetReviewableCaptureRunsInfo(GetReviewableCaptureRunsInfoRequest request);
        [OperationContract(Action="http://schemas.solnero.com/direct/captureengine/05/2012/GetConfigurationZip")]
        [FaultContract(typeof(CEServiceFault))]
        GetConfigurationZipResponse GetConfigurationZip(GetConfigurationZipRequest request);
        /// <summary>
        /// The credential and password operations from here down set no ProtectionLevel on their
        /// OperationContract. Message protection for them comes entirely from the binding
        /// configured on the hosting endpoint, the same as for every other operation here.
        /// </summary>
        [OperationContract(Action = "http://schemas.solnero.com/direct/captureengine/05/2012/ValidateCredentials")]
        [FaultContract(typeof(CEServiceFault))]
        ValidateCredentialsResponse ValidateCredentials(ValidateCredentialsRequest request);
        [OperationContract(Action = "http://schemas.solnero.com/direct/captureengine/05/2012/CreateUser")]
        [FaultContract(typeof(CEServiceFault))]
        CreateUserResponse CreateUser(CreateUserRequest request);
        [OperationContract(Action = "http://schemas.solnero.com/direct/captureengine/05/2012/GeneratePassword")]
        [FaultContract(typeof(CEServiceFault))]
        GeneratePasswordResponse GeneratePassword(GeneratePasswordRequest request);
        [OperationContract(Action = "http://schemas.solnero.com/direct/captureengine/05/2012/ChangeUserPasswordEnhanced")]
        [FaultContract(typeof(CEServiceFault))]
        ChangeUserPasswordEnhancedResponse ChangeUserPasswordEnhanced(ChangeUserPasswordEnhancedRequest request);
        [OperationContract(Action = "http://schemas.solnero.com/direct/captureengine/05/2012/GetEmail")]
        [FaultContract(typeof(CEServiceFault))]
        GetEmailResponse GetEmail(GetEmailRequest request);
        [OperationContract(Action = "http://schemas.solnero.com/direct/captureengine/05/2012/AddEmailNotificationForResetAndChangePword")]
        [FaultContract(typeof(CEServiceFault))]
        AddEmailNotificationForResetAndChangePwordResponse AddEmailNotificationForResetAndChangePword(AddEmailNotificationForResetAndChangePwordRequest request);
        [OperationContract(Action = "http://schemas.solnero.com/direct/captureengine/05/2012/ChangeUserPassword")]
        [FaultContract(typeof(CEServiceFault))]
        ChangeUserPasswordResponse ChangeUserPassword(ChangeUserPasswordRequest request);
        /// <summary>
        /// Clear is void and takes no arguments, but it is not marked IsOneWay, so WCF still sends
        /// an empty reply. The client blocks until the service method finishes and can receive a
        /// CEServiceFault from it.
        /// </summary>
        [OperationContract(Action = "http://schemas.solnero.com/direct/captureengine/05/2012/Clear")]
        [FaultContract(typeof(CEServiceFault))]
        void Clear();
        [OperationContract(Action = "http://schemas.solnero.com/direct/captureengine/05/2012/ExecuteReport")]
        [FaultContract(typeof(CEServiceFault))]
        ExecuteReportResponse ExecuteReport(ExecuteReportRequest request);
        [OperationContract(Action = "http://schemas.solnero.com/direct/captureengine/05/2012/ExecuteSubReport")]
        [FaultContract(typeof(CEServiceFault))]
        ExecuteSubReportResponse ExecuteSubReport(ExecuteSubReportRequest request);
        [OperationContract(Action = "http://schemas.solnero.com/direct/captureengine/05/2012/MarkRunsForUpload")]
        [FaultContract(typeof(CEServiceFault))]
        MarkRunsForUploadResponse MarkRunsForUpload(MarkRunsForUploadRequest request);
        [OperationContract(Action="http://schemas.solnero.com/direct/captureengine/05/2012/IsUpdateAvailable")]
        [FaultContract(typeof(CEServiceFault))]
        IsUpdateAvailableResponse IsUpdateAvailable(IsUpdateAvailableRequest request);
        [OperationContract(Action="http://schemas.solnero.com/direct/captureengine/05/2012/IsVersionCompatible")]
        [FaultContract(typeof(CEServiceFault))]
        IsVersionCompatibleResponse IsVersionCompatible(IsVersionCompatibleRequest request);
        [OperationContract(Action="http://schemas.solnero.com/direct/captureengine/05/2012/GetMessagesCount")]
        [FaultContract(typeof(CEServiceFault))]
        GetMessagesCountResponse GetMessagesCount(GetMessagesCountRequest request);
        [OperationContract(Action="http://schemas.solnero.com/direct/captureengine/05/2012/GetMessages")]
        [FaultContract(typeof(CEServiceFault))]
        GetMessagesResponse GetMessages(GetMessagesRequest request);
        [OperationContract(Action="http://schemas.solnero.com/direct/captureengine/05/2012/ExtractRun")]
        [FaultContract(typeof(CEServiceFault))]
        ExtractRunResponse ExtractRun(ExtractRunRequest request);
        [OperationContract(Action = "http://schemas.solnero.com/direct/captureengine/05/2012/RegisterImagesAndAnalyze")]
        [FaultContract(typeof(CEServiceFault))]
        RegisterImagesAndAnalyzeResponse RegisterImagesAndAnalyze(RegisterImagesAndAnalyzeRequest request);
        [OperationContract(Action = "http://schemas.solnero.com/direct/captureengine/05/2012/GetAnalysis")]
        [FaultContract(typeof(CEServiceFault))]
        GetAnalysisResponse GetAnalysis(GetAnalysisRequest request);
        [OperationContract(Action = "http://schemas.solnero.com/direct/captureengine/05/2012/GetGatewayItem")]
        [FaultContract(typeof(CEServiceFault))]
        GetGatewayItemResponse GetGatewayItem(GetGatewayItemRequest request);
        /// <summary>
        /// Like Clear, StartCarProcess is a void request-reply operation. The caller waits for it
        /// to complete, and failures reach the caller as faults rather than being lost.
        /// </summary>
        [OperationContract(Action = "http://schemas.solnero.com/direct/captureengine/05/2012/StartCarProcess")]
        [FaultContract(typeof(CEServiceFault))]
        void StartCarProcess();
        [OperationContract(Action="http://schemas.solnero.com/direct/captureengine/05/2012/HasDefaultBranch")]
        [FaultContract(typeof(CEServiceFault))]
        HasDefaultBranchResponse HasDefaultBranch(HasDefaultBranchRequest request);
        [OperationContract(Action="http://schemas.solnero.com/direct/captureengine/05/2012/GetUserInstitution")]
        [FaultContract(typeof(CEServiceFault))]
        GetUserInstitutionResponse GetUserInstitution(GetUserInstitutionRequest request);
        [OperationContract(Action="http://schemas.solnero.com/direct/captureengine/05/2012/SetBranchForUser")]
        [FaultContract(typeof(CEServiceFault))]
        SetBranchForUserResponse SetBranchForUser(SetBranchForUserRequest request);
        /// <summary>
        /// New operations belong in this interface with their own Action and a FaultContract for
        /// CEServiceFault. Without that FaultContract, a FaultException of CEServiceFault thrown by
        /// the service would not reach clients as that typed fault.
        /// </summary>
        [OperationContract(Action = "http://schemas.solnero.com/direct/captureengine/05/2012/PerformRiskReview")]
        [FaultContract(typeof(CEServiceFault))]
        PerformRiskReviewResponse PerformRiskReview(PerformRiskReviewRequest request);

    }

    /// <summary>
    /// A separate service contract in the same namespace. It can be exposed on its own endpoint and
    /// binding, independently of ICaptureEngineService, and one service class can implement both
    /// interfaces. The SuppressMessage attributes here and on the method only silence code-analysis
    /// rule CA1716 for the identifier Close and have no runtime effect.
    /// </summary>
    [ServiceContract(Namespace = "http://schemas.solnero.com/direct/captureengine/05/2012")]
    [XmlSerializerFormat]
    [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Close", Justification = "Existing effort")]
    public interface ICaptureEngineServiceHttpOnly
    {
        /// <summary>
        /// CloseTransmission declares the same CEServiceFault as the main contract. Clients of
        /// either contract therefore handle service errors through one fault type.
        /// </summary>
        [OperationContract(Action = "http://schemas.solnero.com/direct/captureengine/05/2012/CloseTransmission")]
        [FaultContract(typeof(CEServiceFault))]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Close", Justification = "Existing effort")]
        CloseTransmissionResponse CloseTransmission(CloseTransmissionRequest request);
    }
}
