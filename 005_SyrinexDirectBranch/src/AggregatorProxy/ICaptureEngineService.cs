namespace Syrinex.Direct.Branch.AggregatorProxy {
    #region ServiceReference CaptureEngine
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://schemas.solnero.com/direct/captureengine/05/2012", ConfigurationName="AggregatorProxy.ICaptureEngineService")]
    public interface ICaptureEngineService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GetReviewableCaptureRunsInfo", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GetReviewableCaptureRunsInfoResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Syrinex.Direct.CaptureServer.Contract.CEServiceFault), Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GetReviewableCaptureRunsInfoCEServiceFaultFault", Name="CEServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Syrinex.Direct.CaptureServer.Contract")]
        Syrinex.Direct.CaptureServer.Contract.GetReviewableCaptureRunsInfoResponse GetReviewableCaptureRunsInfo(Syrinex.Direct.CaptureServer.Contract.GetReviewableCaptureRunsInfoRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GetReviewableCaptureRunsInfo", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GetReviewableCaptureRunsInfoResponse")]
        System.IAsyncResult BeginGetReviewableCaptureRunsInfo(Syrinex.Direct.CaptureServer.Contract.GetReviewableCaptureRunsInfoRequest request, System.AsyncCallback callback, object asyncState);
        
        Syrinex.Direct.CaptureServer.Contract.GetReviewableCaptureRunsInfoResponse EndGetReviewableCaptureRunsInfo(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GetConfigurationZip", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GetConfigurationZipResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Syrinex.Direct.CaptureServer.Contract.CEServiceFault), Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GetConfigurationZipCEServiceFaultFault", Name="CEServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Syrinex.Direct.CaptureServer.Contract")]
        Syrinex.Direct.CaptureServer.Contract.GetConfigurationZipResponse GetConfigurationZip(Syrinex.Direct.CaptureServer.Contract.GetConfigurationZipRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GetConfigurationZip", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GetConfigurationZipResponse")]
        System.IAsyncResult BeginGetConfigurationZip(Syrinex.Direct.CaptureServer.Contract.GetConfigurationZipRequest request, System.AsyncCallback callback, object asyncState);
        
        Syrinex.Direct.CaptureServer.Contract.GetConfigurationZipResponse EndGetConfigurationZip(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/ValidateCredentials", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/ValidateCredentialsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Syrinex.Direct.CaptureServer.Contract.CEServiceFault), Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/ValidateCredentialsCEServiceFaultFault", Name="CEServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Syrinex.Direct.CaptureServer.Contract")]
        Syrinex.Direct.CaptureServer.Contract.ValidateCredentialsResponse ValidateCredentials(Syrinex.Direct.CaptureServer.Contract.ValidateCredentialsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/ValidateCredentials", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/ValidateCredentialsResponse")]
        System.IAsyncResult BeginValidateCredentials(Syrinex.Direct.CaptureServer.Contract.ValidateCredentialsRequest request, System.AsyncCallback callback, object asyncState);
        
        Syrinex.Direct.CaptureServer.Contract.ValidateCredentialsResponse EndValidateCredentials(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/ChangeUserPassword", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/ChangeUserPasswordResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Syrinex.Direct.CaptureServer.Contract.CEServiceFault), Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/ChangeUserPasswordCEServiceFaultFault", Name="CEServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Syrinex.Direct.CaptureServer.Contract")]
        Syrinex.Direct.CaptureServer.Contract.ChangeUserPasswordResponse ChangeUserPassword(Syrinex.Direct.CaptureServer.Contract.ChangeUserPasswordRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/ChangeUserPassword", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/ChangeUserPasswordResponse")]
        System.IAsyncResult BeginChangeUserPassword(Syrinex.Direct.CaptureServer.Contract.ChangeUserPasswordRequest request, System.AsyncCallback callback, object asyncState);
        
        Syrinex.Direct.CaptureServer.Contract.ChangeUserPasswordResponse EndChangeUserPassword(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/CreateUser", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/CreateUserResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Syrinex.Direct.CaptureServer.Contract.CEServiceFault), Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/CreateUserCEServiceFaultFault", Name="CEServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Syrinex.Direct.CaptureServer.Contract")]
        Syrinex.Direct.CaptureServer.Contract.CreateUserResponse CreateUser(Syrinex.Direct.CaptureServer.Contract.CreateUserRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/CreateUser", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/CreateUserResponse")]
        System.IAsyncResult BeginCreateUser(Syrinex.Direct.CaptureServer.Contract.CreateUserRequest request, System.AsyncCallback callback, object asyncState);
        
        Syrinex.Direct.CaptureServer.Contract.CreateUserResponse EndCreateUser(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GeneratePassword", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GeneratePasswordResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Syrinex.Direct.CaptureServer.Contract.CEServiceFault), Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GeneratePasswordCEServiceFaultFault", Name="CEServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Syrinex.Direct.CaptureServer.Contract")]
        Syrinex.Direct.CaptureServer.Contract.GeneratePasswordResponse GeneratePassword(Syrinex.Direct.CaptureServer.Contract.GeneratePasswordRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GeneratePassword", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GeneratePasswordResponse")]
        System.IAsyncResult BeginGeneratePassword(Syrinex.Direct.CaptureServer.Contract.GeneratePasswordRequest request, System.AsyncCallback callback, object asyncState);
        
        Syrinex.Direct.CaptureServer.Contract.GeneratePasswordResponse EndGeneratePassword(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/ChangeUserPasswordEnhanced", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/ChangeUserPasswordEnhancedResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Syrinex.Direct.CaptureServer.Contract.CEServiceFault), Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/ChangeUserPasswordEnhancedCEServiceFaultFault", Name="CEServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Syrinex.Direct.CaptureServer.Contract")]
        Syrinex.Direct.CaptureServer.Contract.ChangeUserPasswordEnhancedResponse ChangeUserPasswordEnhanced(Syrinex.Direct.CaptureServer.Contract.ChangeUserPasswordEnhancedRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/ChangeUserPasswordEnhanced", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/ChangeUserPasswordEnhancedResponse")]
        System.IAsyncResult BeginChangeUserPasswordEnhanced(Syrinex.Direct.CaptureServer.Contract.ChangeUserPasswordEnhancedRequest request, System.AsyncCallback callback, object asyncState);
        
        Syrinex.Direct.CaptureServer.Contract.ChangeUserPasswordEnhancedResponse EndChangeUserPasswordEnhanced(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/Clear", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/ClearResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Syrinex.Direct.CaptureServer.Contract.CEServiceFault), Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/ClearCEServiceFaultFault", Name="CEServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Syrinex.Direct.CaptureServer.Contract")]
        void Clear();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/Clear", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/ClearResponse")]
        System.IAsyncResult BeginClear(System.AsyncCallback callback, object asyncState);
        
        void EndClear(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/ExecuteReport", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/ExecuteReportResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Syrinex.Direct.CaptureServer.Contract.CEServiceFault), Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/ExecuteReportCEServiceFaultFault", Name="CEServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Syrinex.Direct.CaptureServer.Contract")]
        Syrinex.Direct.CaptureServer.Contract.ExecuteReportResponse ExecuteReport(Syrinex.Direct.CaptureServer.Contract.ExecuteReportRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/ExecuteReport", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/ExecuteReportResponse")]
        System.IAsyncResult BeginExecuteReport(Syrinex.Direct.CaptureServer.Contract.ExecuteReportRequest request, System.AsyncCallback callback, object asyncState);
        
        Syrinex.Direct.CaptureServer.Contract.ExecuteReportResponse EndExecuteReport(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/ExecuteSubReport", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/ExecuteSubReportResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Syrinex.Direct.CaptureServer.Contract.CEServiceFault), Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/ExecuteSubReportCEServiceFaultFault", Name="CEServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Syrinex.Direct.CaptureServer.Contract")]
        Syrinex.Direct.CaptureServer.Contract.ExecuteSubReportResponse ExecuteSubReport(Syrinex.Direct.CaptureServer.Contract.ExecuteSubReportRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/ExecuteSubReport", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/ExecuteSubReportResponse")]
        System.IAsyncResult BeginExecuteSubReport(Syrinex.Direct.CaptureServer.Contract.ExecuteSubReportRequest request, System.AsyncCallback callback, object asyncState);
        
        Syrinex.Direct.CaptureServer.Contract.ExecuteSubReportResponse EndExecuteSubReport(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/MarkRunsForUpload", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/MarkRunsForUploadResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Syrinex.Direct.CaptureServer.Contract.CEServiceFault), Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/MarkRunsForUploadCEServiceFaultFault", Name="CEServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Syrinex.Direct.CaptureServer.Contract")]
        Syrinex.Direct.CaptureServer.Contract.MarkRunsForUploadResponse MarkRunsForUpload(Syrinex.Direct.CaptureServer.Contract.MarkRunsForUploadRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/MarkRunsForUpload", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/MarkRunsForUploadResponse")]
        System.IAsyncResult BeginMarkRunsForUpload(Syrinex.Direct.CaptureServer.Contract.MarkRunsForUploadRequest request, System.AsyncCallback callback, object asyncState);
        
        Syrinex.Direct.CaptureServer.Contract.MarkRunsForUploadResponse EndMarkRunsForUpload(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/IsUpdateAvailable", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/IsUpdateAvailableResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Syrinex.Direct.CaptureServer.Contract.CEServiceFault), Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/IsUpdateAvailableCEServiceFaultFault", Name="CEServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Syrinex.Direct.CaptureServer.Contract")]
        Syrinex.Direct.CaptureServer.Contract.IsUpdateAvailableResponse IsUpdateAvailable(Syrinex.Direct.CaptureServer.Contract.IsUpdateAvailableRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/IsUpdateAvailable", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/IsUpdateAvailableResponse")]
        System.IAsyncResult BeginIsUpdateAvailable(Syrinex.Direct.CaptureServer.Contract.IsUpdateAvailableRequest request, System.AsyncCallback callback, object asyncState);
        
        Syrinex.Direct.CaptureServer.Contract.IsUpdateAvailableResponse EndIsUpdateAvailable(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/IsVersionCompatible", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/IsVersionCompatibleResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Syrinex.Direct.CaptureServer.Contract.CEServiceFault), Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/IsVersionCompatibleCEServiceFaultFault", Name="CEServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Syrinex.Direct.CaptureServer.Contract")]
        Syrinex.Direct.CaptureServer.Contract.IsVersionCompatibleResponse IsVersionCompatible(Syrinex.Direct.CaptureServer.Contract.IsVersionCompatibleRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/IsVersionCompatible", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/IsVersionCompatibleResponse")]
        System.IAsyncResult BeginIsVersionCompatible(Syrinex.Direct.CaptureServer.Contract.IsVersionCompatibleRequest request, System.AsyncCallback callback, object asyncState);
        
        Syrinex.Direct.CaptureServer.Contract.IsVersionCompatibleResponse EndIsVersionCompatible(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GetMessagesCount", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GetMessagesCountResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Syrinex.Direct.CaptureServer.Contract.CEServiceFault), Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GetMessagesCountCEServiceFaultFault", Name="CEServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Syrinex.Direct.CaptureServer.Contract")]
        Syrinex.Direct.CaptureServer.Contract.GetMessagesCountResponse GetMessagesCount(Syrinex.Direct.CaptureServer.Contract.GetMessagesCountRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GetMessagesCount", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GetMessagesCountResponse")]
        System.IAsyncResult BeginGetMessagesCount(Syrinex.Direct.CaptureServer.Contract.GetMessagesCountRequest request, System.AsyncCallback callback, object asyncState);
        
        Syrinex.Direct.CaptureServer.Contract.GetMessagesCountResponse EndGetMessagesCount(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GetMessages", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GetMessagesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Syrinex.Direct.CaptureServer.Contract.CEServiceFault), Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GetMessagesCEServiceFaultFault", Name="CEServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Syrinex.Direct.CaptureServer.Contract")]
        Syrinex.Direct.CaptureServer.Contract.GetMessagesResponse GetMessages(Syrinex.Direct.CaptureServer.Contract.GetMessagesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GetMessages", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GetMessagesResponse")]
        System.IAsyncResult BeginGetMessages(Syrinex.Direct.CaptureServer.Contract.GetMessagesRequest request, System.AsyncCallback callback, object asyncState);
        
        Syrinex.Direct.CaptureServer.Contract.GetMessagesResponse EndGetMessages(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/ExtractRun", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/ExtractRunResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Syrinex.Direct.CaptureServer.Contract.CEServiceFault), Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/ExtractRunCEServiceFaultFault", Name="CEServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Syrinex.Direct.CaptureServer.Contract")]
        Syrinex.Direct.CaptureServer.Contract.ExtractRunResponse ExtractRun(Syrinex.Direct.CaptureServer.Contract.ExtractRunRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/ExtractRun", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/ExtractRunResponse")]
        System.IAsyncResult BeginExtractRun(Syrinex.Direct.CaptureServer.Contract.ExtractRunRequest request, System.AsyncCallback callback, object asyncState);
        
        Syrinex.Direct.CaptureServer.Contract.ExtractRunResponse EndExtractRun(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/RegisterImagesAndAnalyze", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/RegisterImagesAndAnalyzeResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Syrinex.Direct.CaptureServer.Contract.CEServiceFault), Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/RegisterImagesAndAnalyzeCEServiceFaultFault", Name="CEServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Syrinex.Direct.CaptureServer.Contract")]
        Syrinex.Direct.CaptureServer.Contract.RegisterImagesAndAnalyzeResponse RegisterImagesAndAnalyze(Syrinex.Direct.CaptureServer.Contract.RegisterImagesAndAnalyzeRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/RegisterImagesAndAnalyze", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/RegisterImagesAndAnalyzeResponse")]
        System.IAsyncResult BeginRegisterImagesAndAnalyze(Syrinex.Direct.CaptureServer.Contract.RegisterImagesAndAnalyzeRequest request, System.AsyncCallback callback, object asyncState);
        
        Syrinex.Direct.CaptureServer.Contract.RegisterImagesAndAnalyzeResponse EndRegisterImagesAndAnalyze(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GetAnalysis", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GetAnalysisResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Syrinex.Direct.CaptureServer.Contract.CEServiceFault), Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GetAnalysisCEServiceFaultFault", Name="CEServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Syrinex.Direct.CaptureServer.Contract")]
        Syrinex.Direct.CaptureServer.Contract.GetAnalysisResponse GetAnalysis(Syrinex.Direct.CaptureServer.Contract.GetAnalysisRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GetAnalysis", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GetAnalysisResponse")]
        System.IAsyncResult BeginGetAnalysis(Syrinex.Direct.CaptureServer.Contract.GetAnalysisRequest request, System.AsyncCallback callback, object asyncState);
        
        Syrinex.Direct.CaptureServer.Contract.GetAnalysisResponse EndGetAnalysis(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GetGatewayItem", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GetGatewayItemResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Syrinex.Direct.CaptureServer.Contract.CEServiceFault), Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GetGatewayItemCEServiceFaultFault", Name="CEServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Syrinex.Direct.CaptureServer.Contract")]
        Syrinex.Direct.CaptureServer.Contract.GetGatewayItemResponse GetGatewayItem(Syrinex.Direct.CaptureServer.Contract.GetGatewayItemRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GetGatewayItem", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GetGatewayItemResponse")]
        System.IAsyncResult BeginGetGatewayItem(Syrinex.Direct.CaptureServer.Contract.GetGatewayItemRequest request, System.AsyncCallback callback, object asyncState);
        
        Syrinex.Direct.CaptureServer.Contract.GetGatewayItemResponse EndGetGatewayItem(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GetTicket", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GetTicketResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Syrinex.Direct.CaptureServer.Contract.CEServiceFault), Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GetTicketCEServiceFaultFault", Name="CEServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Syrinex.Direct.CaptureServer.Contract")]
        Syrinex.Direct.CaptureServer.Contract.GetTicketResponse GetTicket(Syrinex.Direct.CaptureServer.Contract.GetTicketRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GetTicket", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GetTicketResponse")]
        System.IAsyncResult BeginGetTicket(Syrinex.Direct.CaptureServer.Contract.GetTicketRequest request, System.AsyncCallback callback, object asyncState);
        
        Syrinex.Direct.CaptureServer.Contract.GetTicketResponse EndGetTicket(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/CloseTransmission", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/CloseTransmissionResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Syrinex.Direct.CaptureServer.Contract.CEServiceFault), Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/CloseTransmissionCEServiceFaultFault", Name="CEServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Syrinex.Direct.CaptureServer.Contract")]
        Syrinex.Direct.CaptureServer.Contract.CloseTransmissionResponse CloseTransmission(Syrinex.Direct.CaptureServer.Contract.CloseTransmissionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/CloseTransmission", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/CloseTransmissionResponse")]
        System.IAsyncResult BeginCloseTransmission(Syrinex.Direct.CaptureServer.Contract.CloseTransmissionRequest request, System.AsyncCallback callback, object asyncState);
        
        Syrinex.Direct.CaptureServer.Contract.CloseTransmissionResponse EndCloseTransmission(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/TransmitItems", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/TransmitItemsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Syrinex.Direct.CaptureServer.Contract.CEServiceFault), Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/TransmitItemsCEServiceFaultFault", Name="CEServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Syrinex.Direct.CaptureServer.Contract")]
        Syrinex.Direct.CaptureServer.Contract.TransmitItemResponse TransmitItems(Syrinex.Direct.CaptureServer.Contract.TransmitItemRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/TransmitItems", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/TransmitItemsResponse")]
        System.IAsyncResult BeginTransmitItems(Syrinex.Direct.CaptureServer.Contract.TransmitItemRequest request, System.AsyncCallback callback, object asyncState);
        
        Syrinex.Direct.CaptureServer.Contract.TransmitItemResponse EndTransmitItems(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/TransmitRun", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/TransmitRunResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Syrinex.Direct.CaptureServer.Contract.CEServiceFault), Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/TransmitRunCEServiceFaultFault", Name="CEServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Syrinex.Direct.CaptureServer.Contract")]
        Syrinex.Direct.CaptureServer.Contract.TransmitRunResponse TransmitRun(Syrinex.Direct.CaptureServer.Contract.TransmitRunRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/TransmitRun", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/TransmitRunResponse")]
        System.IAsyncResult BeginTransmitRun(Syrinex.Direct.CaptureServer.Contract.TransmitRunRequest request, System.AsyncCallback callback, object asyncState);
        
        Syrinex.Direct.CaptureServer.Contract.TransmitRunResponse EndTransmitRun(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/RegisterClient", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/RegisterClientResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Syrinex.Direct.CaptureServer.Contract.CEServiceFault), Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/RegisterClientCEServiceFaultFault", Name="CEServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Syrinex.Direct.CaptureServer.Contract")]
        Syrinex.Direct.CaptureServer.Contract.RegisterClientResponse RegisterClient(Syrinex.Direct.CaptureServer.Contract.RegisterClientRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/RegisterClient", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/RegisterClientResponse")]
        System.IAsyncResult BeginRegisterClient(Syrinex.Direct.CaptureServer.Contract.RegisterClientRequest request, System.AsyncCallback callback, object asyncState);
        
        Syrinex.Direct.CaptureServer.Contract.RegisterClientResponse EndRegisterClient(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GetBranchConfiguration", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GetBranchConfigurationResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Syrinex.Direct.CaptureServer.Contract.CEServiceFault), Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GetBranchConfigurationCEServiceFaultFault", Name="CEServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Syrinex.Direct.CaptureServer.Contract")]
        Syrinex.Direct.CaptureServer.Contract.GetBranchConfigurationResponse GetBranchConfiguration(Syrinex.Direct.CaptureServer.Contract.GetBranchConfigurationRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GetBranchConfiguration", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GetBranchConfigurationResponse")]
        System.IAsyncResult BeginGetBranchConfiguration(Syrinex.Direct.CaptureServer.Contract.GetBranchConfigurationRequest request, System.AsyncCallback callback, object asyncState);
        
        Syrinex.Direct.CaptureServer.Contract.GetBranchConfigurationResponse EndGetBranchConfiguration(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/UpdateRequired", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/UpdateRequiredResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Syrinex.Direct.CaptureServer.Contract.CEServiceFault), Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/UpdateRequiredCEServiceFaultFault", Name="CEServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Syrinex.Direct.CaptureServer.Contract")]
        Syrinex.Direct.CaptureServer.Contract.UpdateRequiredResponse UpdateRequired(Syrinex.Direct.CaptureServer.Contract.UpdateRequiredRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/UpdateRequired", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/UpdateRequiredResponse")]
        System.IAsyncResult BeginUpdateRequired(Syrinex.Direct.CaptureServer.Contract.UpdateRequiredRequest request, System.AsyncCallback callback, object asyncState);
        
        Syrinex.Direct.CaptureServer.Contract.UpdateRequiredResponse EndUpdateRequired(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/SubmitEndOfDay", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/SubmitEndOfDayResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Syrinex.Direct.CaptureServer.Contract.CEServiceFault), Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/SubmitEndOfDayCEServiceFaultFault", Name="CEServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Syrinex.Direct.CaptureServer.Contract")]
        Syrinex.Direct.CaptureServer.Contract.SubmitEndOfDayResponse SubmitEndOfDay(Syrinex.Direct.CaptureServer.Contract.SubmitEndOfDayRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/SubmitEndOfDay", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/SubmitEndOfDayResponse")]
        System.IAsyncResult BeginSubmitEndOfDay(Syrinex.Direct.CaptureServer.Contract.SubmitEndOfDayRequest request, System.AsyncCallback callback, object asyncState);
        
        Syrinex.Direct.CaptureServer.Contract.SubmitEndOfDayResponse EndSubmitEndOfDay(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/CheckEndOfDaySubmitted", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/CheckEndOfDaySubmittedResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Syrinex.Direct.CaptureServer.Contract.CEServiceFault), Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/CheckEndOfDaySubmittedCEServiceFaultFault", Name="CEServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Syrinex.Direct.CaptureServer.Contract")]
        Syrinex.Direct.CaptureServer.Contract.CheckEndOfDaySubmittedResponse CheckEndOfDaySubmitted(Syrinex.Direct.CaptureServer.Contract.CheckEndOfDaySubmittedRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/CheckEndOfDaySubmitted", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/CheckEndOfDaySubmittedResponse")]
        System.IAsyncResult BeginCheckEndOfDaySubmitted(Syrinex.Direct.CaptureServer.Contract.CheckEndOfDaySubmittedRequest request, System.AsyncCallback callback, object asyncState);
        
        Syrinex.Direct.CaptureServer.Contract.CheckEndOfDaySubmittedResponse EndCheckEndOfDaySubmitted(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/LockCaptureRun", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/LockCaptureRunResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Syrinex.Direct.CaptureServer.Contract.CEServiceFault), Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/LockCaptureRunCEServiceFaultFault", Name="CEServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Syrinex.Direct.CaptureServer.Contract")]
        Syrinex.Direct.CaptureServer.Contract.LockCaptureRunResponse LockCaptureRun(Syrinex.Direct.CaptureServer.Contract.LockCaptureRunRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/LockCaptureRun", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/LockCaptureRunResponse")]
        System.IAsyncResult BeginLockCaptureRun(Syrinex.Direct.CaptureServer.Contract.LockCaptureRunRequest request, System.AsyncCallback callback, object asyncState);
        
        Syrinex.Direct.CaptureServer.Contract.LockCaptureRunResponse EndLockCaptureRun(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/Ping", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/PingResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Syrinex.Direct.CaptureServer.Contract.CEServiceFault), Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/PingCEServiceFaultFault", Name="CEServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Syrinex.Direct.CaptureServer.Contract")]
        bool Ping();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/Ping", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/PingResponse")]
        System.IAsyncResult BeginPing(System.AsyncCallback callback, object asyncState);
        
        bool EndPing(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/UpdateCaptureRun", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/UpdateCaptureRunResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Syrinex.Direct.CaptureServer.Contract.CEServiceFault), Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/UpdateCaptureRunCEServiceFaultFault", Name="CEServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Syrinex.Direct.CaptureServer.Contract")]
        Syrinex.Direct.CaptureServer.Contract.UpdateCaptureRunResponse UpdateCaptureRun(Syrinex.Direct.CaptureServer.Contract.UpdateCaptureRunRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/UpdateCaptureRun", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/UpdateCaptureRunResponse")]
        System.IAsyncResult BeginUpdateCaptureRun(Syrinex.Direct.CaptureServer.Contract.UpdateCaptureRunRequest request, System.AsyncCallback callback, object asyncState);
        
        Syrinex.Direct.CaptureServer.Contract.UpdateCaptureRunResponse EndUpdateCaptureRun(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/SubmitMessage", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/SubmitMessageResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Syrinex.Direct.CaptureServer.Contract.CEServiceFault), Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/SubmitMessageCEServiceFaultFault", Name="CEServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Syrinex.Direct.CaptureServer.Contract")]
        Syrinex.Direct.CaptureServer.Contract.SubmitMessageResponse SubmitMessage(Syrinex.Direct.CaptureServer.Contract.SubmitMessageRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/SubmitMessage", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/SubmitMessageResponse")]
        System.IAsyncResult BeginSubmitMessage(Syrinex.Direct.CaptureServer.Contract.SubmitMessageRequest request, System.AsyncCallback callback, object asyncState);
        
        Syrinex.Direct.CaptureServer.Contract.SubmitMessageResponse EndSubmitMessage(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/SubmitCaptureRun", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/SubmitCaptureRunResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Syrinex.Direct.CaptureServer.Contract.CEServiceFault), Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/SubmitCaptureRunCEServiceFaultFault", Name="CEServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Syrinex.Direct.CaptureServer.Contract")]
        Syrinex.Direct.CaptureServer.Contract.SubmitCaptureRunResponse SubmitCaptureRun(Syrinex.Direct.CaptureServer.Contract.SubmitCaptureRunRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/SubmitCaptureRun", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/SubmitCaptureRunResponse")]
        System.IAsyncResult BeginSubmitCaptureRun(Syrinex.Direct.CaptureServer.Contract.SubmitCaptureRunRequest request, System.AsyncCallback callback, object asyncState);
        
        Syrinex.Direct.CaptureServer.Contract.SubmitCaptureRunResponse EndSubmitCaptureRun(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/UpdateItemCancel", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/UpdateItemCancelResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Syrinex.Direct.CaptureServer.Contract.CEServiceFault), Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/UpdateItemCancelCEServiceFaultFault", Name="CEServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Syrinex.Direct.CaptureServer.Contract")]
        Syrinex.Direct.CaptureServer.Contract.UpdateItemCancelResponse UpdateItemCancel(Syrinex.Direct.CaptureServer.Contract.UpdateItemCancelRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/UpdateItemCancel", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/UpdateItemCancelResponse")]
        System.IAsyncResult BeginUpdateItemCancel(Syrinex.Direct.CaptureServer.Contract.UpdateItemCancelRequest request, System.AsyncCallback callback, object asyncState);
        
        Syrinex.Direct.CaptureServer.Contract.UpdateItemCancelResponse EndUpdateItemCancel(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/UpdateGroupCancel", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/UpdateGroupCancelResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Syrinex.Direct.CaptureServer.Contract.CEServiceFault), Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/UpdateGroupCancelCEServiceFaultFault", Name="CEServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Syrinex.Direct.CaptureServer.Contract")]
        Syrinex.Direct.CaptureServer.Contract.UpdateGroupCancelResponse UpdateGroupCancel(Syrinex.Direct.CaptureServer.Contract.UpdateGroupCancelRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/UpdateGroupCancel", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/UpdateGroupCancelResponse")]
        System.IAsyncResult BeginUpdateGroupCancel(Syrinex.Direct.CaptureServer.Contract.UpdateGroupCancelRequest request, System.AsyncCallback callback, object asyncState);
        
        Syrinex.Direct.CaptureServer.Contract.UpdateGroupCancelResponse EndUpdateGroupCancel(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/UpdateRunCancel", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/UpdateRunCancelResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Syrinex.Direct.CaptureServer.Contract.CEServiceFault), Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/UpdateRunCancelCEServiceFaultFault", Name="CEServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Syrinex.Direct.CaptureServer.Contract")]
        Syrinex.Direct.CaptureServer.Contract.UpdateRunCancelResponse UpdateRunCancel(Syrinex.Direct.CaptureServer.Contract.UpdateRunCancelRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/UpdateRunCancel", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/UpdateRunCancelResponse")]
        System.IAsyncResult BeginUpdateRunCancel(Syrinex.Direct.CaptureServer.Contract.UpdateRunCancelRequest request, System.AsyncCallback callback, object asyncState);
        
        Syrinex.Direct.CaptureServer.Contract.UpdateRunCancelResponse EndUpdateRunCancel(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GetItemAnalysis", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GetItemAnalysisResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Syrinex.Direct.CaptureServer.Contract.CEServiceFault), Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GetItemAnalysisCEServiceFaultFault", Name="CEServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Syrinex.Direct.CaptureServer.Contract")]
        Syrinex.Direct.CaptureServer.Contract.GetItemAnalysisResponse GetItemAnalysis(Syrinex.Direct.CaptureServer.Contract.GetItemAnalysisRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GetItemAnalysis", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GetItemAnalysisResponse")]
        System.IAsyncResult BeginGetItemAnalysis(Syrinex.Direct.CaptureServer.Contract.GetItemAnalysisRequest request, System.AsyncCallback callback, object asyncState);
        
        Syrinex.Direct.CaptureServer.Contract.GetItemAnalysisResponse EndGetItemAnalysis(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/RegisterRun", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/RegisterRunResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Syrinex.Direct.CaptureServer.Contract.CEServiceFault), Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/RegisterRunCEServiceFaultFault", Name="CEServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Syrinex.Direct.CaptureServer.Contract")]
        Syrinex.Direct.CaptureServer.Contract.RegisterRunResponse RegisterRun(Syrinex.Direct.CaptureServer.Contract.RegisterRunRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/RegisterRun", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/RegisterRunResponse")]
        System.IAsyncResult BeginRegisterRun(Syrinex.Direct.CaptureServer.Contract.RegisterRunRequest request, System.AsyncCallback callback, object asyncState);
        
        Syrinex.Direct.CaptureServer.Contract.RegisterRunResponse EndRegisterRun(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/RegisterImages", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/RegisterImagesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Syrinex.Direct.CaptureServer.Contract.CEServiceFault), Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/RegisterImagesCEServiceFaultFault", Name="CEServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Syrinex.Direct.CaptureServer.Contract")]
        Syrinex.Direct.CaptureServer.Contract.RegisterImagesResponse RegisterImages(Syrinex.Direct.CaptureServer.Contract.RegisterImagesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/RegisterImages", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/RegisterImagesResponse")]
        System.IAsyncResult BeginRegisterImages(Syrinex.Direct.CaptureServer.Contract.RegisterImagesRequest request, System.AsyncCallback callback, object asyncState);
        
        Syrinex.Direct.CaptureServer.Contract.RegisterImagesResponse EndRegisterImages(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GetCaptureRunXmlFromGuid", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GetCaptureRunXmlFromGuidResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Syrinex.Direct.CaptureServer.Contract.CEServiceFault), Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GetCaptureRunXmlFromGuidCEServiceFaultFault", Name="CEServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Syrinex.Direct.CaptureServer.Contract")]
        Syrinex.Direct.CaptureServer.Contract.GetCaptureRunXmlFromGuidResponse GetCaptureRunXmlFromGuid(Syrinex.Direct.CaptureServer.Contract.GetCaptureRunXmlFromGuidRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GetCaptureRunXmlFromGuid", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GetCaptureRunXmlFromGuidResponse")]
        System.IAsyncResult BeginGetCaptureRunXmlFromGuid(Syrinex.Direct.CaptureServer.Contract.GetCaptureRunXmlFromGuidRequest request, System.AsyncCallback callback, object asyncState);
        
        Syrinex.Direct.CaptureServer.Contract.GetCaptureRunXmlFromGuidResponse EndGetCaptureRunXmlFromGuid(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GetItemRunId", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GetItemRunIdResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Syrinex.Direct.CaptureServer.Contract.CEServiceFault), Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GetItemRunIdCEServiceFaultFault", Name="CEServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Syrinex.Direct.CaptureServer.Contract")]
        Syrinex.Direct.CaptureServer.Contract.GetItemRunIdResponse GetItemRunId(Syrinex.Direct.CaptureServer.Contract.GetItemRunIdRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GetItemRunId", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GetItemRunIdResponse")]
        System.IAsyncResult BeginGetItemRunId(Syrinex.Direct.CaptureServer.Contract.GetItemRunIdRequest request, System.AsyncCallback callback, object asyncState);
        
        Syrinex.Direct.CaptureServer.Contract.GetItemRunIdResponse EndGetItemRunId(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GetGroupRunId", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GetGroupRunIdResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Syrinex.Direct.CaptureServer.Contract.CEServiceFault), Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GetGroupRunIdCEServiceFaultFault", Name="CEServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Syrinex.Direct.CaptureServer.Contract")]
        Syrinex.Direct.CaptureServer.Contract.GetGroupRunIdResponse GetGroupRunId(Syrinex.Direct.CaptureServer.Contract.GetGroupRunIdRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GetGroupRunId", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GetGroupRunIdResponse")]
        System.IAsyncResult BeginGetGroupRunId(Syrinex.Direct.CaptureServer.Contract.GetGroupRunIdRequest request, System.AsyncCallback callback, object asyncState);
        
        Syrinex.Direct.CaptureServer.Contract.GetGroupRunIdResponse EndGetGroupRunId(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GetImageBytes", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GetImageBytesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Syrinex.Direct.CaptureServer.Contract.CEServiceFault), Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GetImageBytesCEServiceFaultFault", Name="CEServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Syrinex.Direct.CaptureServer.Contract")]
        Syrinex.Direct.CaptureServer.Contract.GetImageBytesResponse GetImageBytes(Syrinex.Direct.CaptureServer.Contract.GetImageBytesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GetImageBytes", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GetImageBytesResponse")]
        System.IAsyncResult BeginGetImageBytes(Syrinex.Direct.CaptureServer.Contract.GetImageBytesRequest request, System.AsyncCallback callback, object asyncState);
        
        Syrinex.Direct.CaptureServer.Contract.GetImageBytesResponse EndGetImageBytes(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GetAvailableRunIds", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GetAvailableRunIdsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Syrinex.Direct.CaptureServer.Contract.CEServiceFault), Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GetAvailableRunIdsCEServiceFaultFault", Name="CEServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Syrinex.Direct.CaptureServer.Contract")]
        Syrinex.Direct.CaptureServer.Contract.GetAvailableRunIdsResponse GetAvailableRunIds(Syrinex.Direct.CaptureServer.Contract.GetAvailableRunIdsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GetAvailableRunIds", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GetAvailableRunIdsResponse")]
        System.IAsyncResult BeginGetAvailableRunIds(Syrinex.Direct.CaptureServer.Contract.GetAvailableRunIdsRequest request, System.AsyncCallback callback, object asyncState);
        
        Syrinex.Direct.CaptureServer.Contract.GetAvailableRunIdsResponse EndGetAvailableRunIds(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GetAvailableForCancelRunIds", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GetAvailableForCancelRunIdsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Syrinex.Direct.CaptureServer.Contract.CEServiceFault), Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GetAvailableForCancelRunIdsCEServiceFaultFault", Name="CEServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Syrinex.Direct.CaptureServer.Contract")]
        Syrinex.Direct.CaptureServer.Contract.GetAvailableForCancelRunIdsResponse GetAvailableForCancelRunIds(Syrinex.Direct.CaptureServer.Contract.GetAvailableForCancelRunIdsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GetAvailableForCancelRunIds", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GetAvailableForCancelRunIdsResponse")]
        System.IAsyncResult BeginGetAvailableForCancelRunIds(Syrinex.Direct.CaptureServer.Contract.GetAvailableForCancelRunIdsRequest request, System.AsyncCallback callback, object asyncState);
        
        Syrinex.Direct.CaptureServer.Contract.GetAvailableForCancelRunIdsResponse EndGetAvailableForCancelRunIds(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GetTransmittableCaptureRuns", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GetTransmittableCaptureRunsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Syrinex.Direct.CaptureServer.Contract.CEServiceFault), Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GetTransmittableCaptureRunsCEServiceFaultFault", Name="CEServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Syrinex.Direct.CaptureServer.Contract")]
        Syrinex.Direct.CaptureServer.Contract.GetTransmittableCaptureRunsResponse GetTransmittableCaptureRuns(Syrinex.Direct.CaptureServer.Contract.GetTransmittableCaptureRunsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GetTransmittableCaptureRuns", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GetTransmittableCaptureRunsResponse")]
        System.IAsyncResult BeginGetTransmittableCaptureRuns(Syrinex.Direct.CaptureServer.Contract.GetTransmittableCaptureRunsRequest request, System.AsyncCallback callback, object asyncState);
        
        Syrinex.Direct.CaptureServer.Contract.GetTransmittableCaptureRunsResponse EndGetTransmittableCaptureRuns(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GetReviewableCaptureRuns", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GetReviewableCaptureRunsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Syrinex.Direct.CaptureServer.Contract.CEServiceFault), Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GetReviewableCaptureRunsCEServiceFaultFault", Name="CEServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Syrinex.Direct.CaptureServer.Contract")]
        Syrinex.Direct.CaptureServer.Contract.GetReviewableCaptureRunsResponse GetReviewableCaptureRuns(Syrinex.Direct.CaptureServer.Contract.GetReviewableCaptureRunsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GetReviewableCaptureRuns", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GetReviewableCaptureRunsResponse")]
        System.IAsyncResult BeginGetReviewableCaptureRuns(Syrinex.Direct.CaptureServer.Contract.GetReviewableCaptureRunsRequest request, System.AsyncCallback callback, object asyncState);
        
        Syrinex.Direct.CaptureServer.Contract.GetReviewableCaptureRunsResponse EndGetReviewableCaptureRuns(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GetEmail", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GetEmailResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Syrinex.Direct.CaptureServer.Contract.CEServiceFault), Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GetEmailCEServiceFaultFault", Name="CEServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Syrinex.Direct.CaptureServer.Contract")]
        Syrinex.Direct.CaptureServer.Contract.GetEmailResponse GetEmail(Syrinex.Direct.CaptureServer.Contract.GetEmailRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GetEmail", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GetEmailResponse")]
        System.IAsyncResult BeginGetEmail(Syrinex.Direct.CaptureServer.Contract.GetEmailRequest request, System.AsyncCallback callback, object asyncState);
        
        Syrinex.Direct.CaptureServer.Contract.GetEmailResponse EndGetEmail(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/AddEmailNotificationForResetAndChangePword", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/AddEmailNotificationForResetAndChangePwordResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Syrinex.Direct.CaptureServer.Contract.CEServiceFault), Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/AddEmailNotificationForResetAndChangePwordCEServiceFaultFault", Name="CEServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Syrinex.Direct.CaptureServer.Contract")]
        Syrinex.Direct.CaptureServer.Contract.AddEmailNotificationForResetAndChangePwordResponse AddEmailNotificationForResetAndChangePword(Syrinex.Direct.CaptureServer.Contract.AddEmailNotificationForResetAndChangePwordRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/AddEmailNotificationForResetAndChangePword", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/AddEmailNotificationForResetAndChangePwordResponse")]
        System.IAsyncResult BeginAddEmailNotificationForResetAndChangePword(Syrinex.Direct.CaptureServer.Contract.AddEmailNotificationForResetAndChangePwordRequest request, System.AsyncCallback callback, object asyncState);
        
        Syrinex.Direct.CaptureServer.Contract.AddEmailNotificationForResetAndChangePwordResponse EndAddEmailNotificationForResetAndChangePword(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/HasDefaultBranch", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/HasDefaultBranchResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Syrinex.Direct.CaptureServer.Contract.CEServiceFault), Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/HasDefaultBranchCEServiceFaultFault", Name="CEServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Syrinex.Direct.CaptureServer.Contract")]
        Syrinex.Direct.CaptureServer.Contract.HasDefaultBranchResponse HasDefaultBranch(Syrinex.Direct.CaptureServer.Contract.HasDefaultBranchRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/HasDefaultBranch", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/HasDefaultBranchResponse")]
        System.IAsyncResult BeginHasDefaultBranch(Syrinex.Direct.CaptureServer.Contract.HasDefaultBranchRequest request, System.AsyncCallback callback, object asyncState);
        
        Syrinex.Direct.CaptureServer.Contract.HasDefaultBranchResponse EndHasDefaultBranch(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/SetBranchForUser", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/SetBranchForUserResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Syrinex.Direct.CaptureServer.Contract.CEServiceFault), Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/SetBranchForUserCEServiceFaultFault", Name="CEServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Syrinex.Direct.CaptureServer.Contract")]
        Syrinex.Direct.CaptureServer.Contract.SetBranchForUserResponse SetBranchForUser(Syrinex.Direct.CaptureServer.Contract.SetBranchForUserRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/SetBranchForUser", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/SetBranchForUserResponse")]
        System.IAsyncResult BeginSetBranchForUser(Syrinex.Direct.CaptureServer.Contract.SetBranchForUserRequest request, System.AsyncCallback callback, object asyncState);
        
        Syrinex.Direct.CaptureServer.Contract.SetBranchForUserResponse EndSetBranchForUser(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GetUserInstitution", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GetUserInstitutionResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Syrinex.Direct.CaptureServer.Contract.CEServiceFault), Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GetUserInstitutionCEServiceFaultFault", Name="CEServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Syrinex.Direct.CaptureServer.Contract")]
        Syrinex.Direct.CaptureServer.Contract.GetUserInstitutionResponse GetUserInstitution(Syrinex.Direct.CaptureServer.Contract.GetUserInstitutionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GetUserInstitution", ReplyAction="http://schemas.solnero.com/direct/captureengine/05/2012/ICaptureEngineService/GetUserInstitutionResponse")]
        System.IAsyncResult BeginGetUserInstitution(Syrinex.Direct.CaptureServer.Contract.GetUserInstitutionRequest request, System.AsyncCallback callback, object asyncState);
        
        Syrinex.Direct.CaptureServer.Contract.GetUserInstitutionResponse EndGetUserInstitution(System.IAsyncResult result);
    }
    #endregion
}
