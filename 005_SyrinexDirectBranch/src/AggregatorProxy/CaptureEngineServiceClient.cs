namespace Syrinex.Direct.Branch.AggregatorProxy {
    using System.Diagnostics;
    using System.ServiceModel;
    using System.CodeDom.Compiler;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class CaptureEngineServiceClient : System.ServiceModel.ClientBase<ICaptureEngineService>, ICaptureEngineService {
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate onBeginGetReviewableCaptureRunsInfoDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate onEndGetReviewableCaptureRunsInfoDelegate;
        
        private System.Threading.SendOrPostCallback onGetReviewableCaptureRunsInfoCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate onBeginGetConfigurationZipDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate onEndGetConfigurationZipDelegate;
        
        private System.Threading.SendOrPostCallback onGetConfigurationZipCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate onBeginValidateCredentialsDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate onEndValidateCredentialsDelegate;
        
        private System.Threading.SendOrPostCallback onValidateCredentialsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate onBeginGetEmailDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate onEndGetEmailDelegate;
        
        private System.Threading.SendOrPostCallback onGetEmailCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate onBeginAddEmailNotificationForResetAndChangePwordDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate onEndAddEmailNotificationForResetAndChangePwordDelegate;
        
        private System.Threading.SendOrPostCallback onAddEmailNotificationForResetAndChangePwordCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate onBeginHasDefaultBranchDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate onEndHasDefaultBranchDelegate;
        
        private System.Threading.SendOrPostCallback onHasDefaultBranchCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate onBeginSetBranchForUserDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate onEndSetBranchForUserDelegate;
        
        private System.Threading.SendOrPostCallback onSetBranchForUserCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate onBeginGetUserInstitutionDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate onEndGetUserInstitutionDelegate;
        
        private System.Threading.SendOrPostCallback onGetUserInstitutionCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate onBeginChangeUserPasswordDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate onEndChangeUserPasswordDelegate;
        
        private System.Threading.SendOrPostCallback onChangeUserPasswordCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate onBeginCreateUserDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate onEndCreateUserDelegate;
        
        private System.Threading.SendOrPostCallback onCreateUserCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate onBeginGeneratePasswordDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate onEndGeneratePasswordDelegate;
        
        private System.Threading.SendOrPostCallback onGeneratePasswordCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate onBeginChangeUserPasswordEnhancedDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate onEndChangeUserPasswordEnhancedDelegate;
        
        private System.Threading.SendOrPostCallback onChangeUserPasswordEnhancedCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate onBeginClearDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate onEndClearDelegate;
        
        private System.Threading.SendOrPostCallback onClearCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate onBeginExecuteReportDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate onEndExecuteReportDelegate;
        
        private System.Threading.SendOrPostCallback onExecuteReportCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate onBeginExecuteSubReportDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate onEndExecuteSubReportDelegate;
        
        private System.Threading.SendOrPostCallback onExecuteSubReportCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate onBeginMarkRunsForUploadDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate onEndMarkRunsForUploadDelegate;
        
        private System.Threading.SendOrPostCallback onMarkRunsForUploadCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate onBeginIsUpdateAvailableDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate onEndIsUpdateAvailableDelegate;
        
        private System.Threading.SendOrPostCallback onIsUpdateAvailableCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate onBeginIsVersionCompatibleDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate onEndIsVersionCompatibleDelegate;
        
        private System.Threading.SendOrPostCallback onIsVersionCompatibleCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate onBeginGetMessagesCountDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate onEndGetMessagesCountDelegate;
        
        private System.Threading.SendOrPostCallback onGetMessagesCountCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate onBeginGetMessagesDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate onEndGetMessagesDelegate;
        
        private System.Threading.SendOrPostCallback onGetMessagesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate onBeginExtractRunDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate onEndExtractRunDelegate;
        
        private System.Threading.SendOrPostCallback onExtractRunCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate onBeginRegisterImagesAndAnalyzeDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate onEndRegisterImagesAndAnalyzeDelegate;
        
        private System.Threading.SendOrPostCallback onRegisterImagesAndAnalyzeCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate onBeginGetAnalysisDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate onEndGetAnalysisDelegate;
        
        private System.Threading.SendOrPostCallback onGetAnalysisCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate onBeginGetGatewayItemDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate onEndGetGatewayItemDelegate;
        
        private System.Threading.SendOrPostCallback onGetGatewayItemCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate onBeginGetTicketDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate onEndGetTicketDelegate;
        
        private System.Threading.SendOrPostCallback onGetTicketCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate onBeginCloseTransmissionDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate onEndCloseTransmissionDelegate;
        
        private System.Threading.SendOrPostCallback onCloseTransmissionCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate onBeginTransmitItemsDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate onEndTransmitItemsDelegate;
        
        private System.Threading.SendOrPostCallback onTransmitItemsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate onBeginTransmitRunDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate onEndTransmitRunDelegate;
        
        private System.Threading.SendOrPostCallback onTransmitRunCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate onBeginRegisterClientDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate onEndRegisterClientDelegate;
        
        private System.Threading.SendOrPostCallback onRegisterClientCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate onBeginGetBranchConfigurationDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate onEndGetBranchConfigurationDelegate;
        
        private System.Threading.SendOrPostCallback onGetBranchConfigurationCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate onBeginUpdateRequiredDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate onEndUpdateRequiredDelegate;
        
        private System.Threading.SendOrPostCallback onUpdateRequiredCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate onBeginSubmitEndOfDayDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate onEndSubmitEndOfDayDelegate;
        
        private System.Threading.SendOrPostCallback onSubmitEndOfDayCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate onBeginCheckEndOfDaySubmittedDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate onEndCheckEndOfDaySubmittedDelegate;
        
        private System.Threading.SendOrPostCallback onCheckEndOfDaySubmittedCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate onBeginLockCaptureRunDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate onEndLockCaptureRunDelegate;
        
        private System.Threading.SendOrPostCallback onLockCaptureRunCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate onBeginPingDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate onEndPingDelegate;
        
        private System.Threading.SendOrPostCallback onPingCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate onBeginUpdateCaptureRunDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate onEndUpdateCaptureRunDelegate;
        
        private System.Threading.SendOrPostCallback onUpdateCaptureRunCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate onBeginSubmitMessageDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate onEndSubmitMessageDelegate;
        
        private System.Threading.SendOrPostCallback onSubmitMessageCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate onBeginSubmitCaptureRunDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate onEndSubmitCaptureRunDelegate;
        
        private System.Threading.SendOrPostCallback onSubmitCaptureRunCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate onBeginUpdateItemCancelDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate onEndUpdateItemCancelDelegate;
        
        private System.Threading.SendOrPostCallback onUpdateItemCancelCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate onBeginUpdateGroupCancelDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate onEndUpdateGroupCancelDelegate;
        
        private System.Threading.SendOrPostCallback onUpdateGroupCancelCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate onBeginUpdateRunCancelDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate onEndUpdateRunCancelDelegate;
        
        private System.Threading.SendOrPostCallback onUpdateRunCancelCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate onBeginGetItemAnalysisDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate onEndGetItemAnalysisDelegate;
        
        private System.Threading.SendOrPostCallback onGetItemAnalysisCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate onBeginRegisterRunDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate onEndRegisterRunDelegate;
        
        private System.Threading.SendOrPostCallback onRegisterRunCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate onBeginRegisterImagesDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate onEndRegisterImagesDelegate;
        
        private System.Threading.SendOrPostCallback onRegisterImagesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate onBeginGetCaptureRunXmlFromGuidDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate onEndGetCaptureRunXmlFromGuidDelegate;
        
        private System.Threading.SendOrPostCallback onGetCaptureRunXmlFromGuidCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate onBeginGetItemRunIdDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate onEndGetItemRunIdDelegate;
        
        private System.Threading.SendOrPostCallback onGetItemRunIdCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate onBeginGetGroupRunIdDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate onEndGetGroupRunIdDelegate;
        
        private System.Threading.SendOrPostCallback onGetGroupRunIdCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate onBeginGetImageBytesDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate onEndGetImageBytesDelegate;
        
        private System.Threading.SendOrPostCallback onGetImageBytesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate onBeginGetAvailableRunIdsDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate onEndGetAvailableRunIdsDelegate;
        
        private System.Threading.SendOrPostCallback onGetAvailableRunIdsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate onBeginGetAvailableForCancelRunIdsDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate onEndGetAvailableForCancelRunIdsDelegate;
        
        private System.Threading.SendOrPostCallback onGetAvailableForCancelRunIdsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate onBeginGetTransmittableCaptureRunsDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate onEndGetTransmittableCaptureRunsDelegate;
        
        private System.Threading.SendOrPostCallback onGetTransmittableCaptureRunsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate onBeginGetReviewableCaptureRunsDelegate;
        
        private System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate onEndGetReviewableCaptureRunsDelegate;
        
        private System.Threading.SendOrPostCallback onGetReviewableCaptureRunsCompletedDelegate;
        
        /// <remarks/>
        public event System.EventHandler<GetReviewableCaptureRunsInfoCompletedEventArgs> GetReviewableCaptureRunsInfoCompleted;
        
        /// <remarks/>
        public event System.EventHandler<GetConfigurationZipCompletedEventArgs> GetConfigurationZipCompleted;
        
        /// <remarks/>
        public event System.EventHandler<ValidateCredentialsCompletedEventArgs> ValidateCredentialsCompleted;
        
        /// <remarks/>
        public event System.EventHandler<GetEmailCompletedEventArgs> GetEmailCompleted;
        
        /// <remarks/>
        public event System.EventHandler<AddEmailNotificationForResetAndChangePwordCompletedEventArgs> AddEmailNotificationForResetAndChangePwordCompleted;
        
        /// <remarks/>
        public event System.EventHandler<HasDefaultBranchCompletedEventArgs> HasDefaultBranchCompleted;
        
        /// <remarks/>
        public event System.EventHandler<SetBranchForUserCompletedEventArgs> SetBranchForUserCompleted;
        
        /// <remarks/>
        public event System.EventHandler<GetUserInstitutionCompletedEventArgs> GetUserInstitutionCompleted;
        
        /// <remarks/>
        public event System.EventHandler<ChangeUserPasswordCompletedEventArgs> ChangeUserPasswordCompleted;
        
        /// <remarks/>
        public event System.EventHandler<CreateUserCompletedEventArgs> CreateUserCompleted;
        
        /// <remarks/>
        public event System.EventHandler<GeneratePasswordCompletedEventArgs> GeneratePasswordCompleted;
        
        /// <remarks/>
        public event System.EventHandler<ChangeUserPasswordEnhancedCompletedEventArgs> ChangeUserPasswordEnhancedCompleted;
        
        /// <remarks/>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> ClearCompleted;
        
        /// <remarks/>
        public event System.EventHandler<ExecuteReportCompletedEventArgs> ExecuteReportCompleted;
        
        /// <remarks/>
        public event System.EventHandler<ExecuteSubReportCompletedEventArgs> ExecuteSubReportCompleted;
        
        /// <remarks/>
        public event System.EventHandler<MarkRunsForUploadCompletedEventArgs> MarkRunsForUploadCompleted;
        
        /// <remarks/>
        public event System.EventHandler<IsUpdateAvailableCompletedEventArgs> IsUpdateAvailableCompleted;
        
        /// <remarks/>
        public event System.EventHandler<IsVersionCompatibleCompletedEventArgs> IsVersionCompatibleCompleted;
        
        /// <remarks/>
        public event System.EventHandler<GetMessagesCountCompletedEventArgs> GetMessagesCountCompleted;
        
        /// <remarks/>
        public event System.EventHandler<GetMessagesCompletedEventArgs> GetMessagesCompleted;
        
        /// <remarks/>
        public event System.EventHandler<ExtractRunCompletedEventArgs> ExtractRunCompleted;
        
        /// <remarks/>
        public event System.EventHandler<RegisterImagesAndAnalyzeCompletedEventArgs> RegisterImagesAndAnalyzeCompleted;
        
        /// <remarks/>
        public event System.EventHandler<GetAnalysisCompletedEventArgs> GetAnalysisCompleted;
        
        /// <remarks/>
        public event System.EventHandler<GetGatewayItemCompletedEventArgs> GetGatewayItemCompleted;
        
        /// <remarks/>
        public event System.EventHandler<GetTicketCompletedEventArgs> GetTicketCompleted;
        
        /// <remarks/>
        public event System.EventHandler<CloseTransmissionCompletedEventArgs> CloseTransmissionCompleted;
        
        /// <remarks/>
        public event System.EventHandler<TransmitItemsCompletedEventArgs> TransmitItemsCompleted;
        
        /// <remarks/>
        public event System.EventHandler<TransmitRunCompletedEventArgs> TransmitRunCompleted;
        
        /// <remarks/>
        public event System.EventHandler<RegisterClientCompletedEventArgs> RegisterClientCompleted;
        
        /// <remarks/>
        public event System.EventHandler<GetBranchConfigurationCompletedEventArgs> GetBranchConfigurationCompleted;
        
        /// <remarks/>
        public event System.EventHandler<UpdateRequiredCompletedEventArgs> UpdateRequiredCompleted;
        
        /// <remarks/>
        public event System.EventHandler<SubmitEndOfDayCompletedEventArgs> SubmitEndOfDayCompleted;
        
        /// <remarks/>
        public event System.EventHandler<CheckEndOfDaySubmittedCompletedEventArgs> CheckEndOfDaySubmittedCompleted;
        
        /// <remarks/>
        public event System.EventHandler<LockCaptureRunCompletedEventArgs> LockCaptureRunCompleted;
        
        /// <remarks/>
        public event System.EventHandler<PingCompletedEventArgs> PingCompleted;
        
        /// <remarks/>
        public event System.EventHandler<UpdateCaptureRunCompletedEventArgs> UpdateCaptureRunCompleted;
        
        /// <remarks/>
        public event System.EventHandler<SubmitMessageCompletedEventArgs> SubmitMessageCompleted;
        
        /// <remarks/>
        public event System.EventHandler<SubmitCaptureRunCompletedEventArgs> SubmitCaptureRunCompleted;
        
        /// <remarks/>
        public event System.EventHandler<UpdateItemCancelCompletedEventArgs> UpdateItemCancelCompleted;
        
        /// <remarks/>
        public event System.EventHandler<UpdateGroupCancelCompletedEventArgs> UpdateGroupCancelCompleted;
        
        /// <remarks/>
        public event System.EventHandler<UpdateRunCancelCompletedEventArgs> UpdateRunCancelCompleted;
        
        /// <remarks/>
        public event System.EventHandler<GetItemAnalysisCompletedEventArgs> GetItemAnalysisCompleted;
        
        /// <remarks/>
        public event System.EventHandler<RegisterRunCompletedEventArgs> RegisterRunCompleted;
        
        /// <remarks/>
        public event System.EventHandler<RegisterImagesCompletedEventArgs> RegisterImagesCompleted;
        
        /// <remarks/>
        public event System.EventHandler<GetCaptureRunXmlFromGuidCompletedEventArgs> GetCaptureRunXmlFromGuidCompleted;
        
        /// <remarks/>
        public event System.EventHandler<GetItemRunIdCompletedEventArgs> GetItemRunIdCompleted;
        
        /// <remarks/>
        public event System.EventHandler<GetGroupRunIdCompletedEventArgs> GetGroupRunIdCompleted;
        
        /// <remarks/>
        public event System.EventHandler<GetImageBytesCompletedEventArgs> GetImageBytesCompleted;
        
        /// <remarks/>
        public event System.EventHandler<GetAvailableRunIdsCompletedEventArgs> GetAvailableRunIdsCompleted;
        
        /// <remarks/>
        public event System.EventHandler<GetAvailableForCancelRunIdsCompletedEventArgs> GetAvailableForCancelRunIdsCompleted;
        
        /// <remarks/>
        public event System.EventHandler<GetTransmittableCaptureRunsCompletedEventArgs> GetTransmittableCaptureRunsCompleted;
        
        /// <remarks/>
        public event System.EventHandler<GetReviewableCaptureRunsCompletedEventArgs> GetReviewableCaptureRunsCompleted;
        
        /// <remarks/>
        public CaptureEngineServiceClient() {
        }

        public CaptureEngineServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }

        public CaptureEngineServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public CaptureEngineServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }

        public CaptureEngineServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        /// <remarks/>
        public Syrinex.Direct.CaptureServer.Contract.GetReviewableCaptureRunsInfoResponse GetReviewableCaptureRunsInfo(Syrinex.Direct.CaptureServer.Contract.GetReviewableCaptureRunsInfoRequest request) {
            return base.Channel.GetReviewableCaptureRunsInfo(request);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetReviewableCaptureRunsInfo(Syrinex.Direct.CaptureServer.Contract.GetReviewableCaptureRunsInfoRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetReviewableCaptureRunsInfo(request, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Syrinex.Direct.CaptureServer.Contract.GetReviewableCaptureRunsInfoResponse EndGetReviewableCaptureRunsInfo(System.IAsyncResult result) {
            return base.Channel.EndGetReviewableCaptureRunsInfo(result);
        }
        
        private System.IAsyncResult OnBeginGetReviewableCaptureRunsInfo(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Syrinex.Direct.CaptureServer.Contract.GetReviewableCaptureRunsInfoRequest request = ((Syrinex.Direct.CaptureServer.Contract.GetReviewableCaptureRunsInfoRequest)(inValues[0]));
            return this.BeginGetReviewableCaptureRunsInfo(request, callback, asyncState);
        }
        
        private object[] OnEndGetReviewableCaptureRunsInfo(System.IAsyncResult result) {
            Syrinex.Direct.CaptureServer.Contract.GetReviewableCaptureRunsInfoResponse retVal = this.EndGetReviewableCaptureRunsInfo(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetReviewableCaptureRunsInfoCompleted(object state) {
            if ((this.GetReviewableCaptureRunsInfoCompleted != null)) {
                System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetReviewableCaptureRunsInfoCompleted(this, new GetReviewableCaptureRunsInfoCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetReviewableCaptureRunsInfoAsync(Syrinex.Direct.CaptureServer.Contract.GetReviewableCaptureRunsInfoRequest request) {
            this.GetReviewableCaptureRunsInfoAsync(request, null);
        }
        
        /// <remarks/>
        public void GetReviewableCaptureRunsInfoAsync(Syrinex.Direct.CaptureServer.Contract.GetReviewableCaptureRunsInfoRequest request, object userState) {
            if ((this.onBeginGetReviewableCaptureRunsInfoDelegate == null)) {
                this.onBeginGetReviewableCaptureRunsInfoDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate(this.OnBeginGetReviewableCaptureRunsInfo);
            }
            if ((this.onEndGetReviewableCaptureRunsInfoDelegate == null)) {
                this.onEndGetReviewableCaptureRunsInfoDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate(this.OnEndGetReviewableCaptureRunsInfo);
            }
            if ((this.onGetReviewableCaptureRunsInfoCompletedDelegate == null)) {
                this.onGetReviewableCaptureRunsInfoCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetReviewableCaptureRunsInfoCompleted);
            }
            base.InvokeAsync(this.onBeginGetReviewableCaptureRunsInfoDelegate, new object[] {
                        request}, this.onEndGetReviewableCaptureRunsInfoDelegate, this.onGetReviewableCaptureRunsInfoCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public Syrinex.Direct.CaptureServer.Contract.GetConfigurationZipResponse GetConfigurationZip(Syrinex.Direct.CaptureServer.Contract.GetConfigurationZipRequest request) {
            return base.Channel.GetConfigurationZip(request);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetConfigurationZip(Syrinex.Direct.CaptureServer.Contract.GetConfigurationZipRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetConfigurationZip(request, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Syrinex.Direct.CaptureServer.Contract.GetConfigurationZipResponse EndGetConfigurationZip(System.IAsyncResult result) {
            return base.Channel.EndGetConfigurationZip(result);
        }
        
        private System.IAsyncResult OnBeginGetConfigurationZip(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Syrinex.Direct.CaptureServer.Contract.GetConfigurationZipRequest request = ((Syrinex.Direct.CaptureServer.Contract.GetConfigurationZipRequest)(inValues[0]));
            return this.BeginGetConfigurationZip(request, callback, asyncState);
        }
        
        private object[] OnEndGetConfigurationZip(System.IAsyncResult result) {
            Syrinex.Direct.CaptureServer.Contract.GetConfigurationZipResponse retVal = this.EndGetConfigurationZip(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetConfigurationZipCompleted(object state) {
            if ((this.GetConfigurationZipCompleted != null)) {
                System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetConfigurationZipCompleted(this, new GetConfigurationZipCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetConfigurationZipAsync(Syrinex.Direct.CaptureServer.Contract.GetConfigurationZipRequest request) {
            this.GetConfigurationZipAsync(request, null);
        }
        
        /// <remarks/>
        public void GetConfigurationZipAsync(Syrinex.Direct.CaptureServer.Contract.GetConfigurationZipRequest request, object userState) {
            if ((this.onBeginGetConfigurationZipDelegate == null)) {
                this.onBeginGetConfigurationZipDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate(this.OnBeginGetConfigurationZip);
            }
            if ((this.onEndGetConfigurationZipDelegate == null)) {
                this.onEndGetConfigurationZipDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate(this.OnEndGetConfigurationZip);
            }
            if ((this.onGetConfigurationZipCompletedDelegate == null)) {
                this.onGetConfigurationZipCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetConfigurationZipCompleted);
            }
            base.InvokeAsync(this.onBeginGetConfigurationZipDelegate, new object[] {
                        request}, this.onEndGetConfigurationZipDelegate, this.onGetConfigurationZipCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public Syrinex.Direct.CaptureServer.Contract.ValidateCredentialsResponse ValidateCredentials(Syrinex.Direct.CaptureServer.Contract.ValidateCredentialsRequest request) {
            return base.Channel.ValidateCredentials(request);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginValidateCredentials(Syrinex.Direct.CaptureServer.Contract.ValidateCredentialsRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginValidateCredentials(request, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Syrinex.Direct.CaptureServer.Contract.ValidateCredentialsResponse EndValidateCredentials(System.IAsyncResult result) {
            return base.Channel.EndValidateCredentials(result);
        }
        
        private System.IAsyncResult OnBeginValidateCredentials(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Syrinex.Direct.CaptureServer.Contract.ValidateCredentialsRequest request = ((Syrinex.Direct.CaptureServer.Contract.ValidateCredentialsRequest)(inValues[0]));
            return this.BeginValidateCredentials(request, callback, asyncState);
        }
        
        private object[] OnEndValidateCredentials(System.IAsyncResult result) {
            Syrinex.Direct.CaptureServer.Contract.ValidateCredentialsResponse retVal = this.EndValidateCredentials(result);
            return new object[] {
                    retVal};
        }
        
        private void OnValidateCredentialsCompleted(object state) {
            if ((this.ValidateCredentialsCompleted != null)) {
                System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs)(state));
                this.ValidateCredentialsCompleted(this, new ValidateCredentialsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void ValidateCredentialsAsync(Syrinex.Direct.CaptureServer.Contract.ValidateCredentialsRequest request) {
            this.ValidateCredentialsAsync(request, null);
        }
        
        /// <remarks/>
        public void ValidateCredentialsAsync(Syrinex.Direct.CaptureServer.Contract.ValidateCredentialsRequest request, object userState) {
            if ((this.onBeginValidateCredentialsDelegate == null)) {
                this.onBeginValidateCredentialsDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate(this.OnBeginValidateCredentials);
            }
            if ((this.onEndValidateCredentialsDelegate == null)) {
                this.onEndValidateCredentialsDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate(this.OnEndValidateCredentials);
            }
            if ((this.onValidateCredentialsCompletedDelegate == null)) {
                this.onValidateCredentialsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnValidateCredentialsCompleted);
            }
            base.InvokeAsync(this.onBeginValidateCredentialsDelegate, new object[] {
                        request}, this.onEndValidateCredentialsDelegate, this.onValidateCredentialsCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public Syrinex.Direct.CaptureServer.Contract.GetEmailResponse GetEmail(Syrinex.Direct.CaptureServer.Contract.GetEmailRequest request) {
            return base.Channel.GetEmail(request);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetEmail(Syrinex.Direct.CaptureServer.Contract.GetEmailRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetEmail(request, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Syrinex.Direct.CaptureServer.Contract.GetEmailResponse EndGetEmail(System.IAsyncResult result) {
            return base.Channel.EndGetEmail(result);
        }
        
        private System.IAsyncResult OnBeginGetEmail(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Syrinex.Direct.CaptureServer.Contract.GetEmailRequest request = ((Syrinex.Direct.CaptureServer.Contract.GetEmailRequest)(inValues[0]));
            return this.BeginGetEmail(request, callback, asyncState);
        }
        
        private object[] OnEndGetEmail(System.IAsyncResult result) {
            Syrinex.Direct.CaptureServer.Contract.GetEmailResponse retVal = this.EndGetEmail(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetEmailCompleted(object state) {
            if ((this.GetEmailCompleted != null)) {
                System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetEmailCompleted(this, new GetEmailCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetEmailAsync(Syrinex.Direct.CaptureServer.Contract.GetEmailRequest request) {
            this.GetEmailAsync(request, null);
        }
        
        /// <remarks/>
        public void GetEmailAsync(Syrinex.Direct.CaptureServer.Contract.GetEmailRequest request, object userState) {
            if ((this.onBeginGetEmailDelegate == null)) {
                this.onBeginGetEmailDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate(this.OnBeginGetEmail);
            }
            if ((this.onEndGetEmailDelegate == null)) {
                this.onEndGetEmailDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate(this.OnEndGetEmail);
            }
            if ((this.onGetEmailCompletedDelegate == null)) {
                this.onGetEmailCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetEmailCompleted);
            }
            base.InvokeAsync(this.onBeginGetEmailDelegate, new object[] {
                        request}, this.onEndGetEmailDelegate, this.onGetEmailCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public Syrinex.Direct.CaptureServer.Contract.AddEmailNotificationForResetAndChangePwordResponse AddEmailNotificationForResetAndChangePword(Syrinex.Direct.CaptureServer.Contract.AddEmailNotificationForResetAndChangePwordRequest request) {
            return base.Channel.AddEmailNotificationForResetAndChangePword(request);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginAddEmailNotificationForResetAndChangePword(Syrinex.Direct.CaptureServer.Contract.AddEmailNotificationForResetAndChangePwordRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddEmailNotificationForResetAndChangePword(request, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Syrinex.Direct.CaptureServer.Contract.AddEmailNotificationForResetAndChangePwordResponse EndAddEmailNotificationForResetAndChangePword(System.IAsyncResult result) {
            return base.Channel.EndAddEmailNotificationForResetAndChangePword(result);
        }
        
        private System.IAsyncResult OnBeginAddEmailNotificationForResetAndChangePword(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Syrinex.Direct.CaptureServer.Contract.AddEmailNotificationForResetAndChangePwordRequest request = ((Syrinex.Direct.CaptureServer.Contract.AddEmailNotificationForResetAndChangePwordRequest)(inValues[0]));
            return this.BeginAddEmailNotificationForResetAndChangePword(request, callback, asyncState);
        }
        
        private object[] OnEndAddEmailNotificationForResetAndChangePword(System.IAsyncResult result) {
            Syrinex.Direct.CaptureServer.Contract.AddEmailNotificationForResetAndChangePwordResponse retVal = this.EndAddEmailNotificationForResetAndChangePword(result);
            return new object[] {
                    retVal};
        }
        
        private void OnAddEmailNotificationForResetAndChangePwordCompleted(object state) {
            if ((this.AddEmailNotificationForResetAndChangePwordCompleted != null)) {
                System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs)(state));
                this.AddEmailNotificationForResetAndChangePwordCompleted(this, new AddEmailNotificationForResetAndChangePwordCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void AddEmailNotificationForResetAndChangePwordAsync(Syrinex.Direct.CaptureServer.Contract.AddEmailNotificationForResetAndChangePwordRequest request) {
            this.AddEmailNotificationForResetAndChangePwordAsync(request, null);
        }
        
        /// <remarks/>
        public void AddEmailNotificationForResetAndChangePwordAsync(Syrinex.Direct.CaptureServer.Contract.AddEmailNotificationForResetAndChangePwordRequest request, object userState) {
            if ((this.onBeginAddEmailNotificationForResetAndChangePwordDelegate == null)) {
                this.onBeginAddEmailNotificationForResetAndChangePwordDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate(this.OnBeginAddEmailNotificationForResetAndChangePword);
            }
            if ((this.onEndAddEmailNotificationForResetAndChangePwordDelegate == null)) {
                this.onEndAddEmailNotificationForResetAndChangePwordDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate(this.OnEndAddEmailNotificationForResetAndChangePword);
            }
            if ((this.onAddEmailNotificationForResetAndChangePwordCompletedDelegate == null)) {
                this.onAddEmailNotificationForResetAndChangePwordCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddEmailNotificationForResetAndChangePwordCompleted);
            }
            base.InvokeAsync(this.onBeginAddEmailNotificationForResetAndChangePwordDelegate, new object[] {
                        request}, this.onEndAddEmailNotificationForResetAndChangePwordDelegate, this.onAddEmailNotificationForResetAndChangePwordCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public Syrinex.Direct.CaptureServer.Contract.HasDefaultBranchResponse HasDefaultBranch(Syrinex.Direct.CaptureServer.Contract.HasDefaultBranchRequest request) {
            return base.Channel.HasDefaultBranch(request);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginHasDefaultBranch(Syrinex.Direct.CaptureServer.Contract.HasDefaultBranchRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginHasDefaultBranch(request, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Syrinex.Direct.CaptureServer.Contract.HasDefaultBranchResponse EndHasDefaultBranch(System.IAsyncResult result) {
            return base.Channel.EndHasDefaultBranch(result);
        }
        
        private System.IAsyncResult OnBeginHasDefaultBranch(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Syrinex.Direct.CaptureServer.Contract.HasDefaultBranchRequest request = ((Syrinex.Direct.CaptureServer.Contract.HasDefaultBranchRequest)(inValues[0]));
            return this.BeginHasDefaultBranch(request, callback, asyncState);
        }
        
        private object[] OnEndHasDefaultBranch(System.IAsyncResult result) {
            Syrinex.Direct.CaptureServer.Contract.HasDefaultBranchResponse retVal = this.EndHasDefaultBranch(result);
            return new object[] {
                    retVal};
        }
        
        private void OnHasDefaultBranchCompleted(object state) {
            if ((this.HasDefaultBranchCompleted != null)) {
                System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs)(state));
                this.HasDefaultBranchCompleted(this, new HasDefaultBranchCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void HasDefaultBranchAsync(Syrinex.Direct.CaptureServer.Contract.HasDefaultBranchRequest request) {
            this.HasDefaultBranchAsync(request, null);
        }
        
        /// <remarks/>
        public void HasDefaultBranchAsync(Syrinex.Direct.CaptureServer.Contract.HasDefaultBranchRequest request, object userState) {
            if ((this.onBeginHasDefaultBranchDelegate == null)) {
                this.onBeginHasDefaultBranchDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate(this.OnBeginHasDefaultBranch);
            }
            if ((this.onEndHasDefaultBranchDelegate == null)) {
                this.onEndHasDefaultBranchDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate(this.OnEndHasDefaultBranch);
            }
            if ((this.onHasDefaultBranchCompletedDelegate == null)) {
                this.onHasDefaultBranchCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnHasDefaultBranchCompleted);
            }
            base.InvokeAsync(this.onBeginHasDefaultBranchDelegate, new object[] {
                        request}, this.onEndHasDefaultBranchDelegate, this.onHasDefaultBranchCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public Syrinex.Direct.CaptureServer.Contract.SetBranchForUserResponse SetBranchForUser(Syrinex.Direct.CaptureServer.Contract.SetBranchForUserRequest request) {
            return base.Channel.SetBranchForUser(request);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetBranchForUser(Syrinex.Direct.CaptureServer.Contract.SetBranchForUserRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetBranchForUser(request, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Syrinex.Direct.CaptureServer.Contract.SetBranchForUserResponse EndSetBranchForUser(System.IAsyncResult result) {
            return base.Channel.EndSetBranchForUser(result);
        }
        
        private System.IAsyncResult OnBeginSetBranchForUser(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Syrinex.Direct.CaptureServer.Contract.SetBranchForUserRequest request = ((Syrinex.Direct.CaptureServer.Contract.SetBranchForUserRequest)(inValues[0]));
            return this.BeginSetBranchForUser(request, callback, asyncState);
        }
        
        private object[] OnEndSetBranchForUser(System.IAsyncResult result) {
            Syrinex.Direct.CaptureServer.Contract.SetBranchForUserResponse retVal = this.EndSetBranchForUser(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSetBranchForUserCompleted(object state) {
            if ((this.SetBranchForUserCompleted != null)) {
                System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs)(state));
                this.SetBranchForUserCompleted(this, new SetBranchForUserCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void SetBranchForUserAsync(Syrinex.Direct.CaptureServer.Contract.SetBranchForUserRequest request) {
            this.SetBranchForUserAsync(request, null);
        }
        
        /// <remarks/>
        public void SetBranchForUserAsync(Syrinex.Direct.CaptureServer.Contract.SetBranchForUserRequest request, object userState) {
            if ((this.onBeginSetBranchForUserDelegate == null)) {
                this.onBeginSetBranchForUserDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate(this.OnBeginSetBranchForUser);
            }
            if ((this.onEndSetBranchForUserDelegate == null)) {
                this.onEndSetBranchForUserDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate(this.OnEndSetBranchForUser);
            }
            if ((this.onSetBranchForUserCompletedDelegate == null)) {
                this.onSetBranchForUserCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetBranchForUserCompleted);
            }
            base.InvokeAsync(this.onBeginSetBranchForUserDelegate, new object[] {
                        request}, this.onEndSetBranchForUserDelegate, this.onSetBranchForUserCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public Syrinex.Direct.CaptureServer.Contract.GetUserInstitutionResponse GetUserInstitution(Syrinex.Direct.CaptureServer.Contract.GetUserInstitutionRequest request) {
            return base.Channel.GetUserInstitution(request);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetUserInstitution(Syrinex.Direct.CaptureServer.Contract.GetUserInstitutionRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetUserInstitution(request, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Syrinex.Direct.CaptureServer.Contract.GetUserInstitutionResponse EndGetUserInstitution(System.IAsyncResult result) {
            return base.Channel.EndGetUserInstitution(result);
        }
        
        private System.IAsyncResult OnBeginGetUserInstitution(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Syrinex.Direct.CaptureServer.Contract.GetUserInstitutionRequest request = ((Syrinex.Direct.CaptureServer.Contract.GetUserInstitutionRequest)(inValues[0]));
            return this.BeginGetUserInstitution(request, callback, asyncState);
        }
        
        private object[] OnEndGetUserInstitution(System.IAsyncResult result) {
            Syrinex.Direct.CaptureServer.Contract.GetUserInstitutionResponse retVal = this.EndGetUserInstitution(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetUserInstitutionCompleted(object state) {
            if ((this.GetUserInstitutionCompleted != null)) {
                System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetUserInstitutionCompleted(this, new GetUserInstitutionCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetUserInstitutionAsync(Syrinex.Direct.CaptureServer.Contract.GetUserInstitutionRequest request) {
            this.GetUserInstitutionAsync(request, null);
        }
        
        /// <remarks/>
        public void GetUserInstitutionAsync(Syrinex.Direct.CaptureServer.Contract.GetUserInstitutionRequest request, object userState) {
            if ((this.onBeginGetUserInstitutionDelegate == null)) {
                this.onBeginGetUserInstitutionDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate(this.OnBeginGetUserInstitution);
            }
            if ((this.onEndGetUserInstitutionDelegate == null)) {
                this.onEndGetUserInstitutionDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate(this.OnEndGetUserInstitution);
            }
            if ((this.onGetUserInstitutionCompletedDelegate == null)) {
                this.onGetUserInstitutionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetUserInstitutionCompleted);
            }
            base.InvokeAsync(this.onBeginGetUserInstitutionDelegate, new object[] {
                        request}, this.onEndGetUserInstitutionDelegate, this.onGetUserInstitutionCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public Syrinex.Direct.CaptureServer.Contract.ChangeUserPasswordResponse ChangeUserPassword(Syrinex.Direct.CaptureServer.Contract.ChangeUserPasswordRequest request) {
            return base.Channel.ChangeUserPassword(request);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginChangeUserPassword(Syrinex.Direct.CaptureServer.Contract.ChangeUserPasswordRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginChangeUserPassword(request, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Syrinex.Direct.CaptureServer.Contract.ChangeUserPasswordResponse EndChangeUserPassword(System.IAsyncResult result) {
            return base.Channel.EndChangeUserPassword(result);
        }
        
        private System.IAsyncResult OnBeginChangeUserPassword(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Syrinex.Direct.CaptureServer.Contract.ChangeUserPasswordRequest request = ((Syrinex.Direct.CaptureServer.Contract.ChangeUserPasswordRequest)(inValues[0]));
            return this.BeginChangeUserPassword(request, callback, asyncState);
        }
        
        private object[] OnEndChangeUserPassword(System.IAsyncResult result) {
            Syrinex.Direct.CaptureServer.Contract.ChangeUserPasswordResponse retVal = this.EndChangeUserPassword(result);
            return new object[] {
                    retVal};
        }
        
        private void OnChangeUserPasswordCompleted(object state) {
            if ((this.ChangeUserPasswordCompleted != null)) {
                System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs)(state));
                this.ChangeUserPasswordCompleted(this, new ChangeUserPasswordCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void ChangeUserPasswordAsync(Syrinex.Direct.CaptureServer.Contract.ChangeUserPasswordRequest request) {
            this.ChangeUserPasswordAsync(request, null);
        }
        
        /// <remarks/>
        public void ChangeUserPasswordAsync(Syrinex.Direct.CaptureServer.Contract.ChangeUserPasswordRequest request, object userState) {
            if ((this.onBeginChangeUserPasswordDelegate == null)) {
                this.onBeginChangeUserPasswordDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate(this.OnBeginChangeUserPassword);
            }
            if ((this.onEndChangeUserPasswordDelegate == null)) {
                this.onEndChangeUserPasswordDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate(this.OnEndChangeUserPassword);
            }
            if ((this.onChangeUserPasswordCompletedDelegate == null)) {
                this.onChangeUserPasswordCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnChangeUserPasswordCompleted);
            }
            base.InvokeAsync(this.onBeginChangeUserPasswordDelegate, new object[] {
                        request}, this.onEndChangeUserPasswordDelegate, this.onChangeUserPasswordCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public Syrinex.Direct.CaptureServer.Contract.CreateUserResponse CreateUser(Syrinex.Direct.CaptureServer.Contract.CreateUserRequest request) {
            return base.Channel.CreateUser(request);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCreateUser(Syrinex.Direct.CaptureServer.Contract.CreateUserRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCreateUser(request, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Syrinex.Direct.CaptureServer.Contract.CreateUserResponse EndCreateUser(System.IAsyncResult result) {
            return base.Channel.EndCreateUser(result);
        }
        
        private System.IAsyncResult OnBeginCreateUser(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Syrinex.Direct.CaptureServer.Contract.CreateUserRequest request = ((Syrinex.Direct.CaptureServer.Contract.CreateUserRequest)(inValues[0]));
            return this.BeginCreateUser(request, callback, asyncState);
        }
        
        private object[] OnEndCreateUser(System.IAsyncResult result) {
            Syrinex.Direct.CaptureServer.Contract.CreateUserResponse retVal = this.EndCreateUser(result);
            return new object[] {
                    retVal};
        }
        
        private void OnCreateUserCompleted(object state) {
            if ((this.CreateUserCompleted != null)) {
                System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs)(state));
                this.CreateUserCompleted(this, new CreateUserCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void CreateUserAsync(Syrinex.Direct.CaptureServer.Contract.CreateUserRequest request) {
            this.CreateUserAsync(request, null);
        }
        
        /// <remarks/>
        public void CreateUserAsync(Syrinex.Direct.CaptureServer.Contract.CreateUserRequest request, object userState) {
            if ((this.onBeginCreateUserDelegate == null)) {
                this.onBeginCreateUserDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate(this.OnBeginCreateUser);
            }
            if ((this.onEndCreateUserDelegate == null)) {
                this.onEndCreateUserDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate(this.OnEndCreateUser);
            }
            if ((this.onCreateUserCompletedDelegate == null)) {
                this.onCreateUserCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCreateUserCompleted);
            }
            base.InvokeAsync(this.onBeginCreateUserDelegate, new object[] {
                        request}, this.onEndCreateUserDelegate, this.onCreateUserCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public Syrinex.Direct.CaptureServer.Contract.GeneratePasswordResponse GeneratePassword(Syrinex.Direct.CaptureServer.Contract.GeneratePasswordRequest request) {
            return base.Channel.GeneratePassword(request);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGeneratePassword(Syrinex.Direct.CaptureServer.Contract.GeneratePasswordRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGeneratePassword(request, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Syrinex.Direct.CaptureServer.Contract.GeneratePasswordResponse EndGeneratePassword(System.IAsyncResult result) {
            return base.Channel.EndGeneratePassword(result);
        }
        
        private System.IAsyncResult OnBeginGeneratePassword(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Syrinex.Direct.CaptureServer.Contract.GeneratePasswordRequest request = ((Syrinex.Direct.CaptureServer.Contract.GeneratePasswordRequest)(inValues[0]));
            return this.BeginGeneratePassword(request, callback, asyncState);
        }
        
        private object[] OnEndGeneratePassword(System.IAsyncResult result) {
            Syrinex.Direct.CaptureServer.Contract.GeneratePasswordResponse retVal = this.EndGeneratePassword(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGeneratePasswordCompleted(object state) {
            if ((this.GeneratePasswordCompleted != null)) {
                System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs)(state));
                this.GeneratePasswordCompleted(this, new GeneratePasswordCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GeneratePasswordAsync(Syrinex.Direct.CaptureServer.Contract.GeneratePasswordRequest request) {
            this.GeneratePasswordAsync(request, null);
        }
        
        /// <remarks/>
        public void GeneratePasswordAsync(Syrinex.Direct.CaptureServer.Contract.GeneratePasswordRequest request, object userState) {
            if ((this.onBeginGeneratePasswordDelegate == null)) {
                this.onBeginGeneratePasswordDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate(this.OnBeginGeneratePassword);
            }
            if ((this.onEndGeneratePasswordDelegate == null)) {
                this.onEndGeneratePasswordDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate(this.OnEndGeneratePassword);
            }
            if ((this.onGeneratePasswordCompletedDelegate == null)) {
                this.onGeneratePasswordCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGeneratePasswordCompleted);
            }
            base.InvokeAsync(this.onBeginGeneratePasswordDelegate, new object[] {
                        request}, this.onEndGeneratePasswordDelegate, this.onGeneratePasswordCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public Syrinex.Direct.CaptureServer.Contract.ChangeUserPasswordEnhancedResponse ChangeUserPasswordEnhanced(Syrinex.Direct.CaptureServer.Contract.ChangeUserPasswordEnhancedRequest request) {
            return base.Channel.ChangeUserPasswordEnhanced(request);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginChangeUserPasswordEnhanced(Syrinex.Direct.CaptureServer.Contract.ChangeUserPasswordEnhancedRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginChangeUserPasswordEnhanced(request, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Syrinex.Direct.CaptureServer.Contract.ChangeUserPasswordEnhancedResponse EndChangeUserPasswordEnhanced(System.IAsyncResult result) {
            return base.Channel.EndChangeUserPasswordEnhanced(result);
        }
        
        private System.IAsyncResult OnBeginChangeUserPasswordEnhanced(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Syrinex.Direct.CaptureServer.Contract.ChangeUserPasswordEnhancedRequest request = ((Syrinex.Direct.CaptureServer.Contract.ChangeUserPasswordEnhancedRequest)(inValues[0]));
            return this.BeginChangeUserPasswordEnhanced(request, callback, asyncState);
        }
        
        private object[] OnEndChangeUserPasswordEnhanced(System.IAsyncResult result) {
            Syrinex.Direct.CaptureServer.Contract.ChangeUserPasswordEnhancedResponse retVal = this.EndChangeUserPasswordEnhanced(result);
            return new object[] {
                    retVal};
        }
        
        private void OnChangeUserPasswordEnhancedCompleted(object state) {
            if ((this.ChangeUserPasswordEnhancedCompleted != null)) {
                System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs)(state));
                this.ChangeUserPasswordEnhancedCompleted(this, new ChangeUserPasswordEnhancedCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void ChangeUserPasswordEnhancedAsync(Syrinex.Direct.CaptureServer.Contract.ChangeUserPasswordEnhancedRequest request) {
            this.ChangeUserPasswordEnhancedAsync(request, null);
        }
        
        /// <remarks/>
        public void ChangeUserPasswordEnhancedAsync(Syrinex.Direct.CaptureServer.Contract.ChangeUserPasswordEnhancedRequest request, object userState) {
            if ((this.onBeginChangeUserPasswordEnhancedDelegate == null)) {
                this.onBeginChangeUserPasswordEnhancedDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate(this.OnBeginChangeUserPasswordEnhanced);
            }
            if ((this.onEndChangeUserPasswordEnhancedDelegate == null)) {
                this.onEndChangeUserPasswordEnhancedDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate(this.OnEndChangeUserPasswordEnhanced);
            }
            if ((this.onChangeUserPasswordEnhancedCompletedDelegate == null)) {
                this.onChangeUserPasswordEnhancedCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnChangeUserPasswordEnhancedCompleted);
            }
            base.InvokeAsync(this.onBeginChangeUserPasswordEnhancedDelegate, new object[] {
                        request}, this.onEndChangeUserPasswordEnhancedDelegate, this.onChangeUserPasswordEnhancedCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public void Clear() {
            base.Channel.Clear();
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginClear(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginClear(callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndClear(System.IAsyncResult result) {
            base.Channel.EndClear(result);
        }
        
        private System.IAsyncResult OnBeginClear(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginClear(callback, asyncState);
        }
        
        private object[] OnEndClear(System.IAsyncResult result) {
            this.EndClear(result);
            return null;
        }
        
        private void OnClearCompleted(object state) {
            if ((this.ClearCompleted != null)) {
                System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs)(state));
                this.ClearCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void ClearAsync() {
            this.ClearAsync(null);
        }
        
        /// <remarks/>
        public void ClearAsync(object userState) {
            if ((this.onBeginClearDelegate == null)) {
                this.onBeginClearDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate(this.OnBeginClear);
            }
            if ((this.onEndClearDelegate == null)) {
                this.onEndClearDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate(this.OnEndClear);
            }
            if ((this.onClearCompletedDelegate == null)) {
                this.onClearCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnClearCompleted);
            }
            base.InvokeAsync(this.onBeginClearDelegate, null, this.onEndClearDelegate, this.onClearCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public Syrinex.Direct.CaptureServer.Contract.ExecuteReportResponse ExecuteReport(Syrinex.Direct.CaptureServer.Contract.ExecuteReportRequest request) {
            return base.Channel.ExecuteReport(request);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginExecuteReport(Syrinex.Direct.CaptureServer.Contract.ExecuteReportRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginExecuteReport(request, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Syrinex.Direct.CaptureServer.Contract.ExecuteReportResponse EndExecuteReport(System.IAsyncResult result) {
            return base.Channel.EndExecuteReport(result);
        }
        
        private System.IAsyncResult OnBeginExecuteReport(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Syrinex.Direct.CaptureServer.Contract.ExecuteReportRequest request = ((Syrinex.Direct.CaptureServer.Contract.ExecuteReportRequest)(inValues[0]));
            return this.BeginExecuteReport(request, callback, asyncState);
        }
        
        private object[] OnEndExecuteReport(System.IAsyncResult result) {
            Syrinex.Direct.CaptureServer.Contract.ExecuteReportResponse retVal = this.EndExecuteReport(result);
            return new object[] {
                    retVal};
        }
        
        private void OnExecuteReportCompleted(object state) {
            if ((this.ExecuteReportCompleted != null)) {
                System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs)(state));
                this.ExecuteReportCompleted(this, new ExecuteReportCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void ExecuteReportAsync(Syrinex.Direct.CaptureServer.Contract.ExecuteReportRequest request) {
            this.ExecuteReportAsync(request, null);
        }
        
        /// <remarks/>
        public void ExecuteReportAsync(Syrinex.Direct.CaptureServer.Contract.ExecuteReportRequest request, object userState) {
            if ((this.onBeginExecuteReportDelegate == null)) {
                this.onBeginExecuteReportDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate(this.OnBeginExecuteReport);
            }
            if ((this.onEndExecuteReportDelegate == null)) {
                this.onEndExecuteReportDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate(this.OnEndExecuteReport);
            }
            if ((this.onExecuteReportCompletedDelegate == null)) {
                this.onExecuteReportCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnExecuteReportCompleted);
            }
            base.InvokeAsync(this.onBeginExecuteReportDelegate, new object[] {
                        request}, this.onEndExecuteReportDelegate, this.onExecuteReportCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public Syrinex.Direct.CaptureServer.Contract.ExecuteSubReportResponse ExecuteSubReport(Syrinex.Direct.CaptureServer.Contract.ExecuteSubReportRequest request) {
            return base.Channel.ExecuteSubReport(request);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginExecuteSubReport(Syrinex.Direct.CaptureServer.Contract.ExecuteSubReportRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginExecuteSubReport(request, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Syrinex.Direct.CaptureServer.Contract.ExecuteSubReportResponse EndExecuteSubReport(System.IAsyncResult result) {
            return base.Channel.EndExecuteSubReport(result);
        }
        
        private System.IAsyncResult OnBeginExecuteSubReport(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Syrinex.Direct.CaptureServer.Contract.ExecuteSubReportRequest request = ((Syrinex.Direct.CaptureServer.Contract.ExecuteSubReportRequest)(inValues[0]));
            return this.BeginExecuteSubReport(request, callback, asyncState);
        }
        
        private object[] OnEndExecuteSubReport(System.IAsyncResult result) {
            Syrinex.Direct.CaptureServer.Contract.ExecuteSubReportResponse retVal = this.EndExecuteSubReport(result);
            return new object[] {
                    retVal};
        }
        
        private void OnExecuteSubReportCompleted(object state) {
            if ((this.ExecuteSubReportCompleted != null)) {
                System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs)(state));
                this.ExecuteSubReportCompleted(this, new ExecuteSubReportCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void ExecuteSubReportAsync(Syrinex.Direct.CaptureServer.Contract.ExecuteSubReportRequest request) {
            this.ExecuteSubReportAsync(request, null);
        }
        
        /// <remarks/>
        public void ExecuteSubReportAsync(Syrinex.Direct.CaptureServer.Contract.ExecuteSubReportRequest request, object userState) {
            if ((this.onBeginExecuteSubReportDelegate == null)) {
                this.onBeginExecuteSubReportDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate(this.OnBeginExecuteSubReport);
            }
            if ((this.onEndExecuteSubReportDelegate == null)) {
                this.onEndExecuteSubReportDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate(this.OnEndExecuteSubReport);
            }
            if ((this.onExecuteSubReportCompletedDelegate == null)) {
                this.onExecuteSubReportCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnExecuteSubReportCompleted);
            }
            base.InvokeAsync(this.onBeginExecuteSubReportDelegate, new object[] {
                        request}, this.onEndExecuteSubReportDelegate, this.onExecuteSubReportCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public Syrinex.Direct.CaptureServer.Contract.MarkRunsForUploadResponse MarkRunsForUpload(Syrinex.Direct.CaptureServer.Contract.MarkRunsForUploadRequest request) {
            return base.Channel.MarkRunsForUpload(request);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginMarkRunsForUpload(Syrinex.Direct.CaptureServer.Contract.MarkRunsForUploadRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginMarkRunsForUpload(request, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Syrinex.Direct.CaptureServer.Contract.MarkRunsForUploadResponse EndMarkRunsForUpload(System.IAsyncResult result) {
            return base.Channel.EndMarkRunsForUpload(result);
        }
        
        private System.IAsyncResult OnBeginMarkRunsForUpload(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Syrinex.Direct.CaptureServer.Contract.MarkRunsForUploadRequest request = ((Syrinex.Direct.CaptureServer.Contract.MarkRunsForUploadRequest)(inValues[0]));
            return this.BeginMarkRunsForUpload(request, callback, asyncState);
        }
        
        private object[] OnEndMarkRunsForUpload(System.IAsyncResult result) {
            Syrinex.Direct.CaptureServer.Contract.MarkRunsForUploadResponse retVal = this.EndMarkRunsForUpload(result);
            return new object[] {
                    retVal};
        }
        
        private void OnMarkRunsForUploadCompleted(object state) {
            if ((this.MarkRunsForUploadCompleted != null)) {
                System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs)(state));
                this.MarkRunsForUploadCompleted(this, new MarkRunsForUploadCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void MarkRunsForUploadAsync(Syrinex.Direct.CaptureServer.Contract.MarkRunsForUploadRequest request) {
            this.MarkRunsForUploadAsync(request, null);
        }
        
        /// <remarks/>
        public void MarkRunsForUploadAsync(Syrinex.Direct.CaptureServer.Contract.MarkRunsForUploadRequest request, object userState) {
            if ((this.onBeginMarkRunsForUploadDelegate == null)) {
                this.onBeginMarkRunsForUploadDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate(this.OnBeginMarkRunsForUpload);
            }
            if ((this.onEndMarkRunsForUploadDelegate == null)) {
                this.onEndMarkRunsForUploadDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate(this.OnEndMarkRunsForUpload);
            }
            if ((this.onMarkRunsForUploadCompletedDelegate == null)) {
                this.onMarkRunsForUploadCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnMarkRunsForUploadCompleted);
            }
            base.InvokeAsync(this.onBeginMarkRunsForUploadDelegate, new object[] {
                        request}, this.onEndMarkRunsForUploadDelegate, this.onMarkRunsForUploadCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public Syrinex.Direct.CaptureServer.Contract.IsUpdateAvailableResponse IsUpdateAvailable(Syrinex.Direct.CaptureServer.Contract.IsUpdateAvailableRequest request) {
            return base.Channel.IsUpdateAvailable(request);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginIsUpdateAvailable(Syrinex.Direct.CaptureServer.Contract.IsUpdateAvailableRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginIsUpdateAvailable(request, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Syrinex.Direct.CaptureServer.Contract.IsUpdateAvailableResponse EndIsUpdateAvailable(System.IAsyncResult result) {
            return base.Channel.EndIsUpdateAvailable(result);
        }
        
        private System.IAsyncResult OnBeginIsUpdateAvailable(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Syrinex.Direct.CaptureServer.Contract.IsUpdateAvailableRequest request = ((Syrinex.Direct.CaptureServer.Contract.IsUpdateAvailableRequest)(inValues[0]));
            return this.BeginIsUpdateAvailable(request, callback, asyncState);
        }
        
        private object[] OnEndIsUpdateAvailable(System.IAsyncResult result) {
            Syrinex.Direct.CaptureServer.Contract.IsUpdateAvailableResponse retVal = this.EndIsUpdateAvailable(result);
            return new object[] {
                    retVal};
        }
        
        private void OnIsUpdateAvailableCompleted(object state) {
            if ((this.IsUpdateAvailableCompleted != null)) {
                System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs)(state));
                this.IsUpdateAvailableCompleted(this, new IsUpdateAvailableCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void IsUpdateAvailableAsync(Syrinex.Direct.CaptureServer.Contract.IsUpdateAvailableRequest request) {
            this.IsUpdateAvailableAsync(request, null);
        }
        
        /// <remarks/>
        public void IsUpdateAvailableAsync(Syrinex.Direct.CaptureServer.Contract.IsUpdateAvailableRequest request, object userState) {
            if ((this.onBeginIsUpdateAvailableDelegate == null)) {
                this.onBeginIsUpdateAvailableDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate(this.OnBeginIsUpdateAvailable);
            }
            if ((this.onEndIsUpdateAvailableDelegate == null)) {
                this.onEndIsUpdateAvailableDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate(this.OnEndIsUpdateAvailable);
            }
            if ((this.onIsUpdateAvailableCompletedDelegate == null)) {
                this.onIsUpdateAvailableCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnIsUpdateAvailableCompleted);
            }
            base.InvokeAsync(this.onBeginIsUpdateAvailableDelegate, new object[] {
                        request}, this.onEndIsUpdateAvailableDelegate, this.onIsUpdateAvailableCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public Syrinex.Direct.CaptureServer.Contract.IsVersionCompatibleResponse IsVersionCompatible(Syrinex.Direct.CaptureServer.Contract.IsVersionCompatibleRequest request) {
            return base.Channel.IsVersionCompatible(request);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginIsVersionCompatible(Syrinex.Direct.CaptureServer.Contract.IsVersionCompatibleRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginIsVersionCompatible(request, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Syrinex.Direct.CaptureServer.Contract.IsVersionCompatibleResponse EndIsVersionCompatible(System.IAsyncResult result) {
            return base.Channel.EndIsVersionCompatible(result);
        }
        
        private System.IAsyncResult OnBeginIsVersionCompatible(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Syrinex.Direct.CaptureServer.Contract.IsVersionCompatibleRequest request = ((Syrinex.Direct.CaptureServer.Contract.IsVersionCompatibleRequest)(inValues[0]));
            return this.BeginIsVersionCompatible(request, callback, asyncState);
        }
        
        private object[] OnEndIsVersionCompatible(System.IAsyncResult result) {
            Syrinex.Direct.CaptureServer.Contract.IsVersionCompatibleResponse retVal = this.EndIsVersionCompatible(result);
            return new object[] {
                    retVal};
        }
        
        private void OnIsVersionCompatibleCompleted(object state) {
            if ((this.IsVersionCompatibleCompleted != null)) {
                System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs)(state));
                this.IsVersionCompatibleCompleted(this, new IsVersionCompatibleCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void IsVersionCompatibleAsync(Syrinex.Direct.CaptureServer.Contract.IsVersionCompatibleRequest request) {
            this.IsVersionCompatibleAsync(request, null);
        }
        
        /// <remarks/>
        public void IsVersionCompatibleAsync(Syrinex.Direct.CaptureServer.Contract.IsVersionCompatibleRequest request, object userState) {
            if ((this.onBeginIsVersionCompatibleDelegate == null)) {
                this.onBeginIsVersionCompatibleDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate(this.OnBeginIsVersionCompatible);
            }
            if ((this.onEndIsVersionCompatibleDelegate == null)) {
                this.onEndIsVersionCompatibleDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate(this.OnEndIsVersionCompatible);
            }
            if ((this.onIsVersionCompatibleCompletedDelegate == null)) {
                this.onIsVersionCompatibleCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnIsVersionCompatibleCompleted);
            }
            base.InvokeAsync(this.onBeginIsVersionCompatibleDelegate, new object[] {
                        request}, this.onEndIsVersionCompatibleDelegate, this.onIsVersionCompatibleCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public Syrinex.Direct.CaptureServer.Contract.GetMessagesCountResponse GetMessagesCount(Syrinex.Direct.CaptureServer.Contract.GetMessagesCountRequest request) {
            return base.Channel.GetMessagesCount(request);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetMessagesCount(Syrinex.Direct.CaptureServer.Contract.GetMessagesCountRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetMessagesCount(request, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Syrinex.Direct.CaptureServer.Contract.GetMessagesCountResponse EndGetMessagesCount(System.IAsyncResult result) {
            return base.Channel.EndGetMessagesCount(result);
        }
        
        private System.IAsyncResult OnBeginGetMessagesCount(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Syrinex.Direct.CaptureServer.Contract.GetMessagesCountRequest request = ((Syrinex.Direct.CaptureServer.Contract.GetMessagesCountRequest)(inValues[0]));
            return this.BeginGetMessagesCount(request, callback, asyncState);
        }
        
        private object[] OnEndGetMessagesCount(System.IAsyncResult result) {
            Syrinex.Direct.CaptureServer.Contract.GetMessagesCountResponse retVal = this.EndGetMessagesCount(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetMessagesCountCompleted(object state) {
            if ((this.GetMessagesCountCompleted != null)) {
                System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetMessagesCountCompleted(this, new GetMessagesCountCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetMessagesCountAsync(Syrinex.Direct.CaptureServer.Contract.GetMessagesCountRequest request) {
            this.GetMessagesCountAsync(request, null);
        }
        
        /// <remarks/>
        public void GetMessagesCountAsync(Syrinex.Direct.CaptureServer.Contract.GetMessagesCountRequest request, object userState) {
            if ((this.onBeginGetMessagesCountDelegate == null)) {
                this.onBeginGetMessagesCountDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate(this.OnBeginGetMessagesCount);
            }
            if ((this.onEndGetMessagesCountDelegate == null)) {
                this.onEndGetMessagesCountDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate(this.OnEndGetMessagesCount);
            }
            if ((this.onGetMessagesCountCompletedDelegate == null)) {
                this.onGetMessagesCountCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetMessagesCountCompleted);
            }
            base.InvokeAsync(this.onBeginGetMessagesCountDelegate, new object[] {
                        request}, this.onEndGetMessagesCountDelegate, this.onGetMessagesCountCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public Syrinex.Direct.CaptureServer.Contract.GetMessagesResponse GetMessages(Syrinex.Direct.CaptureServer.Contract.GetMessagesRequest request) {
            return base.Channel.GetMessages(request);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetMessages(Syrinex.Direct.CaptureServer.Contract.GetMessagesRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetMessages(request, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Syrinex.Direct.CaptureServer.Contract.GetMessagesResponse EndGetMessages(System.IAsyncResult result) {
            return base.Channel.EndGetMessages(result);
        }
        
        private System.IAsyncResult OnBeginGetMessages(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Syrinex.Direct.CaptureServer.Contract.GetMessagesRequest request = ((Syrinex.Direct.CaptureServer.Contract.GetMessagesRequest)(inValues[0]));
            return this.BeginGetMessages(request, callback, asyncState);
        }
        
        private object[] OnEndGetMessages(System.IAsyncResult result) {
            Syrinex.Direct.CaptureServer.Contract.GetMessagesResponse retVal = this.EndGetMessages(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetMessagesCompleted(object state) {
            if ((this.GetMessagesCompleted != null)) {
                System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetMessagesCompleted(this, new GetMessagesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetMessagesAsync(Syrinex.Direct.CaptureServer.Contract.GetMessagesRequest request) {
            this.GetMessagesAsync(request, null);
        }
        
        /// <remarks/>
        public void GetMessagesAsync(Syrinex.Direct.CaptureServer.Contract.GetMessagesRequest request, object userState) {
            if ((this.onBeginGetMessagesDelegate == null)) {
                this.onBeginGetMessagesDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate(this.OnBeginGetMessages);
            }
            if ((this.onEndGetMessagesDelegate == null)) {
                this.onEndGetMessagesDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate(this.OnEndGetMessages);
            }
            if ((this.onGetMessagesCompletedDelegate == null)) {
                this.onGetMessagesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetMessagesCompleted);
            }
            base.InvokeAsync(this.onBeginGetMessagesDelegate, new object[] {
                        request}, this.onEndGetMessagesDelegate, this.onGetMessagesCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public Syrinex.Direct.CaptureServer.Contract.ExtractRunResponse ExtractRun(Syrinex.Direct.CaptureServer.Contract.ExtractRunRequest request) {
            return base.Channel.ExtractRun(request);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginExtractRun(Syrinex.Direct.CaptureServer.Contract.ExtractRunRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginExtractRun(request, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Syrinex.Direct.CaptureServer.Contract.ExtractRunResponse EndExtractRun(System.IAsyncResult result) {
            return base.Channel.EndExtractRun(result);
        }
        
        private System.IAsyncResult OnBeginExtractRun(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Syrinex.Direct.CaptureServer.Contract.ExtractRunRequest request = ((Syrinex.Direct.CaptureServer.Contract.ExtractRunRequest)(inValues[0]));
            return this.BeginExtractRun(request, callback, asyncState);
        }
        
        private object[] OnEndExtractRun(System.IAsyncResult result) {
            Syrinex.Direct.CaptureServer.Contract.ExtractRunResponse retVal = this.EndExtractRun(result);
            return new object[] {
                    retVal};
        }
        
        private void OnExtractRunCompleted(object state) {
            if ((this.ExtractRunCompleted != null)) {
                System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs)(state));
                this.ExtractRunCompleted(this, new ExtractRunCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void ExtractRunAsync(Syrinex.Direct.CaptureServer.Contract.ExtractRunRequest request) {
            this.ExtractRunAsync(request, null);
        }
        
        /// <remarks/>
        public void ExtractRunAsync(Syrinex.Direct.CaptureServer.Contract.ExtractRunRequest request, object userState) {
            if ((this.onBeginExtractRunDelegate == null)) {
                this.onBeginExtractRunDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate(this.OnBeginExtractRun);
            }
            if ((this.onEndExtractRunDelegate == null)) {
                this.onEndExtractRunDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate(this.OnEndExtractRun);
            }
            if ((this.onExtractRunCompletedDelegate == null)) {
                this.onExtractRunCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnExtractRunCompleted);
            }
            base.InvokeAsync(this.onBeginExtractRunDelegate, new object[] {
                        request}, this.onEndExtractRunDelegate, this.onExtractRunCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public Syrinex.Direct.CaptureServer.Contract.RegisterImagesAndAnalyzeResponse RegisterImagesAndAnalyze(Syrinex.Direct.CaptureServer.Contract.RegisterImagesAndAnalyzeRequest request) {
            return base.Channel.RegisterImagesAndAnalyze(request);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginRegisterImagesAndAnalyze(Syrinex.Direct.CaptureServer.Contract.RegisterImagesAndAnalyzeRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRegisterImagesAndAnalyze(request, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Syrinex.Direct.CaptureServer.Contract.RegisterImagesAndAnalyzeResponse EndRegisterImagesAndAnalyze(System.IAsyncResult result) {
            return base.Channel.EndRegisterImagesAndAnalyze(result);
        }
        
        private System.IAsyncResult OnBeginRegisterImagesAndAnalyze(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Syrinex.Direct.CaptureServer.Contract.RegisterImagesAndAnalyzeRequest request = ((Syrinex.Direct.CaptureServer.Contract.RegisterImagesAndAnalyzeRequest)(inValues[0]));
            return this.BeginRegisterImagesAndAnalyze(request, callback, asyncState);
        }
        
        private object[] OnEndRegisterImagesAndAnalyze(System.IAsyncResult result) {
            Syrinex.Direct.CaptureServer.Contract.RegisterImagesAndAnalyzeResponse retVal = this.EndRegisterImagesAndAnalyze(result);
            return new object[] {
                    retVal};
        }
        
        private void OnRegisterImagesAndAnalyzeCompleted(object state) {
            if ((this.RegisterImagesAndAnalyzeCompleted != null)) {
                System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs)(state));
                this.RegisterImagesAndAnalyzeCompleted(this, new RegisterImagesAndAnalyzeCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void RegisterImagesAndAnalyzeAsync(Syrinex.Direct.CaptureServer.Contract.RegisterImagesAndAnalyzeRequest request) {
            this.RegisterImagesAndAnalyzeAsync(request, null);
        }
        
        /// <remarks/>
        public void RegisterImagesAndAnalyzeAsync(Syrinex.Direct.CaptureServer.Contract.RegisterImagesAndAnalyzeRequest request, object userState) {
            if ((this.onBeginRegisterImagesAndAnalyzeDelegate == null)) {
                this.onBeginRegisterImagesAndAnalyzeDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate(this.OnBeginRegisterImagesAndAnalyze);
            }
            if ((this.onEndRegisterImagesAndAnalyzeDelegate == null)) {
                this.onEndRegisterImagesAndAnalyzeDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate(this.OnEndRegisterImagesAndAnalyze);
            }
            if ((this.onRegisterImagesAndAnalyzeCompletedDelegate == null)) {
                this.onRegisterImagesAndAnalyzeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRegisterImagesAndAnalyzeCompleted);
            }
            base.InvokeAsync(this.onBeginRegisterImagesAndAnalyzeDelegate, new object[] {
                        request}, this.onEndRegisterImagesAndAnalyzeDelegate, this.onRegisterImagesAndAnalyzeCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public Syrinex.Direct.CaptureServer.Contract.GetAnalysisResponse GetAnalysis(Syrinex.Direct.CaptureServer.Contract.GetAnalysisRequest request) {
            return base.Channel.GetAnalysis(request);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetAnalysis(Syrinex.Direct.CaptureServer.Contract.GetAnalysisRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetAnalysis(request, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Syrinex.Direct.CaptureServer.Contract.GetAnalysisResponse EndGetAnalysis(System.IAsyncResult result) {
            return base.Channel.EndGetAnalysis(result);
        }
        
        private System.IAsyncResult OnBeginGetAnalysis(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Syrinex.Direct.CaptureServer.Contract.GetAnalysisRequest request = ((Syrinex.Direct.CaptureServer.Contract.GetAnalysisRequest)(inValues[0]));
            return this.BeginGetAnalysis(request, callback, asyncState);
        }
        
        private object[] OnEndGetAnalysis(System.IAsyncResult result) {
            Syrinex.Direct.CaptureServer.Contract.GetAnalysisResponse retVal = this.EndGetAnalysis(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetAnalysisCompleted(object state) {
            if ((this.GetAnalysisCompleted != null)) {
                System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetAnalysisCompleted(this, new GetAnalysisCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetAnalysisAsync(Syrinex.Direct.CaptureServer.Contract.GetAnalysisRequest request) {
            this.GetAnalysisAsync(request, null);
        }
        
        /// <remarks/>
        public void GetAnalysisAsync(Syrinex.Direct.CaptureServer.Contract.GetAnalysisRequest request, object userState) {
            if ((this.onBeginGetAnalysisDelegate == null)) {
                this.onBeginGetAnalysisDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate(this.OnBeginGetAnalysis);
            }
            if ((this.onEndGetAnalysisDelegate == null)) {
                this.onEndGetAnalysisDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate(this.OnEndGetAnalysis);
            }
            if ((this.onGetAnalysisCompletedDelegate == null)) {
                this.onGetAnalysisCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetAnalysisCompleted);
            }
            base.InvokeAsync(this.onBeginGetAnalysisDelegate, new object[] {
                        request}, this.onEndGetAnalysisDelegate, this.onGetAnalysisCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public Syrinex.Direct.CaptureServer.Contract.GetGatewayItemResponse GetGatewayItem(Syrinex.Direct.CaptureServer.Contract.GetGatewayItemRequest request) {
            return base.Channel.GetGatewayItem(request);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetGatewayItem(Syrinex.Direct.CaptureServer.Contract.GetGatewayItemRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetGatewayItem(request, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Syrinex.Direct.CaptureServer.Contract.GetGatewayItemResponse EndGetGatewayItem(System.IAsyncResult result) {
            return base.Channel.EndGetGatewayItem(result);
        }
        
        private System.IAsyncResult OnBeginGetGatewayItem(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Syrinex.Direct.CaptureServer.Contract.GetGatewayItemRequest request = ((Syrinex.Direct.CaptureServer.Contract.GetGatewayItemRequest)(inValues[0]));
            return this.BeginGetGatewayItem(request, callback, asyncState);
        }
        
        private object[] OnEndGetGatewayItem(System.IAsyncResult result) {
            Syrinex.Direct.CaptureServer.Contract.GetGatewayItemResponse retVal = this.EndGetGatewayItem(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetGatewayItemCompleted(object state) {
            if ((this.GetGatewayItemCompleted != null)) {
                System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetGatewayItemCompleted(this, new GetGatewayItemCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetGatewayItemAsync(Syrinex.Direct.CaptureServer.Contract.GetGatewayItemRequest request) {
            this.GetGatewayItemAsync(request, null);
        }
        
        /// <remarks/>
        public void GetGatewayItemAsync(Syrinex.Direct.CaptureServer.Contract.GetGatewayItemRequest request, object userState) {
            if ((this.onBeginGetGatewayItemDelegate == null)) {
                this.onBeginGetGatewayItemDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate(this.OnBeginGetGatewayItem);
            }
            if ((this.onEndGetGatewayItemDelegate == null)) {
                this.onEndGetGatewayItemDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate(this.OnEndGetGatewayItem);
            }
            if ((this.onGetGatewayItemCompletedDelegate == null)) {
                this.onGetGatewayItemCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetGatewayItemCompleted);
            }
            base.InvokeAsync(this.onBeginGetGatewayItemDelegate, new object[] {
                        request}, this.onEndGetGatewayItemDelegate, this.onGetGatewayItemCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public Syrinex.Direct.CaptureServer.Contract.GetTicketResponse GetTicket(Syrinex.Direct.CaptureServer.Contract.GetTicketRequest request) {
            return base.Channel.GetTicket(request);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetTicket(Syrinex.Direct.CaptureServer.Contract.GetTicketRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetTicket(request, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Syrinex.Direct.CaptureServer.Contract.GetTicketResponse EndGetTicket(System.IAsyncResult result) {
            return base.Channel.EndGetTicket(result);
        }
        
        private System.IAsyncResult OnBeginGetTicket(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Syrinex.Direct.CaptureServer.Contract.GetTicketRequest request = ((Syrinex.Direct.CaptureServer.Contract.GetTicketRequest)(inValues[0]));
            return this.BeginGetTicket(request, callback, asyncState);
        }
        
        private object[] OnEndGetTicket(System.IAsyncResult result) {
            Syrinex.Direct.CaptureServer.Contract.GetTicketResponse retVal = this.EndGetTicket(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetTicketCompleted(object state) {
            if ((this.GetTicketCompleted != null)) {
                System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetTicketCompleted(this, new GetTicketCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetTicketAsync(Syrinex.Direct.CaptureServer.Contract.GetTicketRequest request) {
            this.GetTicketAsync(request, null);
        }
        
        /// <remarks/>
        public void GetTicketAsync(Syrinex.Direct.CaptureServer.Contract.GetTicketRequest request, object userState) {
            if ((this.onBeginGetTicketDelegate == null)) {
                this.onBeginGetTicketDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate(this.OnBeginGetTicket);
            }
            if ((this.onEndGetTicketDelegate == null)) {
                this.onEndGetTicketDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate(this.OnEndGetTicket);
            }
            if ((this.onGetTicketCompletedDelegate == null)) {
                this.onGetTicketCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetTicketCompleted);
            }
            base.InvokeAsync(this.onBeginGetTicketDelegate, new object[] {
                        request}, this.onEndGetTicketDelegate, this.onGetTicketCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public Syrinex.Direct.CaptureServer.Contract.CloseTransmissionResponse CloseTransmission(Syrinex.Direct.CaptureServer.Contract.CloseTransmissionRequest request) {
            return base.Channel.CloseTransmission(request);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCloseTransmission(Syrinex.Direct.CaptureServer.Contract.CloseTransmissionRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCloseTransmission(request, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Syrinex.Direct.CaptureServer.Contract.CloseTransmissionResponse EndCloseTransmission(System.IAsyncResult result) {
            return base.Channel.EndCloseTransmission(result);
        }
        
        private System.IAsyncResult OnBeginCloseTransmission(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Syrinex.Direct.CaptureServer.Contract.CloseTransmissionRequest request = ((Syrinex.Direct.CaptureServer.Contract.CloseTransmissionRequest)(inValues[0]));
            return this.BeginCloseTransmission(request, callback, asyncState);
        }
        
        private object[] OnEndCloseTransmission(System.IAsyncResult result) {
            Syrinex.Direct.CaptureServer.Contract.CloseTransmissionResponse retVal = this.EndCloseTransmission(result);
            return new object[] {
                    retVal};
        }
        
        private void OnCloseTransmissionCompleted(object state) {
            if ((this.CloseTransmissionCompleted != null)) {
                System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs)(state));
                this.CloseTransmissionCompleted(this, new CloseTransmissionCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void CloseTransmissionAsync(Syrinex.Direct.CaptureServer.Contract.CloseTransmissionRequest request) {
            this.CloseTransmissionAsync(request, null);
        }
        
        /// <remarks/>
        public void CloseTransmissionAsync(Syrinex.Direct.CaptureServer.Contract.CloseTransmissionRequest request, object userState) {
            if ((this.onBeginCloseTransmissionDelegate == null)) {
                this.onBeginCloseTransmissionDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate(this.OnBeginCloseTransmission);
            }
            if ((this.onEndCloseTransmissionDelegate == null)) {
                this.onEndCloseTransmissionDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate(this.OnEndCloseTransmission);
            }
            if ((this.onCloseTransmissionCompletedDelegate == null)) {
                this.onCloseTransmissionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCloseTransmissionCompleted);
            }
            base.InvokeAsync(this.onBeginCloseTransmissionDelegate, new object[] {
                        request}, this.onEndCloseTransmissionDelegate, this.onCloseTransmissionCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public Syrinex.Direct.CaptureServer.Contract.TransmitItemResponse TransmitItems(Syrinex.Direct.CaptureServer.Contract.TransmitItemRequest request) {
            return base.Channel.TransmitItems(request);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTransmitItems(Syrinex.Direct.CaptureServer.Contract.TransmitItemRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTransmitItems(request, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Syrinex.Direct.CaptureServer.Contract.TransmitItemResponse EndTransmitItems(System.IAsyncResult result) {
            return base.Channel.EndTransmitItems(result);
        }
        
        private System.IAsyncResult OnBeginTransmitItems(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Syrinex.Direct.CaptureServer.Contract.TransmitItemRequest request = ((Syrinex.Direct.CaptureServer.Contract.TransmitItemRequest)(inValues[0]));
            return this.BeginTransmitItems(request, callback, asyncState);
        }
        
        private object[] OnEndTransmitItems(System.IAsyncResult result) {
            Syrinex.Direct.CaptureServer.Contract.TransmitItemResponse retVal = this.EndTransmitItems(result);
            return new object[] {
                    retVal};
        }
        
        private void OnTransmitItemsCompleted(object state) {
            if ((this.TransmitItemsCompleted != null)) {
                System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs)(state));
                this.TransmitItemsCompleted(this, new TransmitItemsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void TransmitItemsAsync(Syrinex.Direct.CaptureServer.Contract.TransmitItemRequest request) {
            this.TransmitItemsAsync(request, null);
        }
        
        /// <remarks/>
        public void TransmitItemsAsync(Syrinex.Direct.CaptureServer.Contract.TransmitItemRequest request, object userState) {
            if ((this.onBeginTransmitItemsDelegate == null)) {
                this.onBeginTransmitItemsDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate(this.OnBeginTransmitItems);
            }
            if ((this.onEndTransmitItemsDelegate == null)) {
                this.onEndTransmitItemsDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate(this.OnEndTransmitItems);
            }
            if ((this.onTransmitItemsCompletedDelegate == null)) {
                this.onTransmitItemsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTransmitItemsCompleted);
            }
            base.InvokeAsync(this.onBeginTransmitItemsDelegate, new object[] {
                        request}, this.onEndTransmitItemsDelegate, this.onTransmitItemsCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public Syrinex.Direct.CaptureServer.Contract.TransmitRunResponse TransmitRun(Syrinex.Direct.CaptureServer.Contract.TransmitRunRequest request) {
            return base.Channel.TransmitRun(request);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTransmitRun(Syrinex.Direct.CaptureServer.Contract.TransmitRunRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTransmitRun(request, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Syrinex.Direct.CaptureServer.Contract.TransmitRunResponse EndTransmitRun(System.IAsyncResult result) {
            return base.Channel.EndTransmitRun(result);
        }
        
        private System.IAsyncResult OnBeginTransmitRun(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Syrinex.Direct.CaptureServer.Contract.TransmitRunRequest request = ((Syrinex.Direct.CaptureServer.Contract.TransmitRunRequest)(inValues[0]));
            return this.BeginTransmitRun(request, callback, asyncState);
        }
        
        private object[] OnEndTransmitRun(System.IAsyncResult result) {
            Syrinex.Direct.CaptureServer.Contract.TransmitRunResponse retVal = this.EndTransmitRun(result);
            return new object[] {
                    retVal};
        }
        
        private void OnTransmitRunCompleted(object state) {
            if ((this.TransmitRunCompleted != null)) {
                System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs)(state));
                this.TransmitRunCompleted(this, new TransmitRunCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void TransmitRunAsync(Syrinex.Direct.CaptureServer.Contract.TransmitRunRequest request) {
            this.TransmitRunAsync(request, null);
        }
        
        /// <remarks/>
        public void TransmitRunAsync(Syrinex.Direct.CaptureServer.Contract.TransmitRunRequest request, object userState) {
            if ((this.onBeginTransmitRunDelegate == null)) {
                this.onBeginTransmitRunDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate(this.OnBeginTransmitRun);
            }
            if ((this.onEndTransmitRunDelegate == null)) {
                this.onEndTransmitRunDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate(this.OnEndTransmitRun);
            }
            if ((this.onTransmitRunCompletedDelegate == null)) {
                this.onTransmitRunCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTransmitRunCompleted);
            }
            base.InvokeAsync(this.onBeginTransmitRunDelegate, new object[] {
                        request}, this.onEndTransmitRunDelegate, this.onTransmitRunCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public Syrinex.Direct.CaptureServer.Contract.RegisterClientResponse RegisterClient(Syrinex.Direct.CaptureServer.Contract.RegisterClientRequest request) {
            return base.Channel.RegisterClient(request);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginRegisterClient(Syrinex.Direct.CaptureServer.Contract.RegisterClientRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRegisterClient(request, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Syrinex.Direct.CaptureServer.Contract.RegisterClientResponse EndRegisterClient(System.IAsyncResult result) {
            return base.Channel.EndRegisterClient(result);
        }
        
        private System.IAsyncResult OnBeginRegisterClient(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Syrinex.Direct.CaptureServer.Contract.RegisterClientRequest request = ((Syrinex.Direct.CaptureServer.Contract.RegisterClientRequest)(inValues[0]));
            return this.BeginRegisterClient(request, callback, asyncState);
        }
        
        private object[] OnEndRegisterClient(System.IAsyncResult result) {
            Syrinex.Direct.CaptureServer.Contract.RegisterClientResponse retVal = this.EndRegisterClient(result);
            return new object[] {
                    retVal};
        }
        
        private void OnRegisterClientCompleted(object state) {
            if ((this.RegisterClientCompleted != null)) {
                System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs)(state));
                this.RegisterClientCompleted(this, new RegisterClientCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void RegisterClientAsync(Syrinex.Direct.CaptureServer.Contract.RegisterClientRequest request) {
            this.RegisterClientAsync(request, null);
        }
        
        /// <remarks/>
        public void RegisterClientAsync(Syrinex.Direct.CaptureServer.Contract.RegisterClientRequest request, object userState) {
            if ((this.onBeginRegisterClientDelegate == null)) {
                this.onBeginRegisterClientDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate(this.OnBeginRegisterClient);
            }
            if ((this.onEndRegisterClientDelegate == null)) {
                this.onEndRegisterClientDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate(this.OnEndRegisterClient);
            }
            if ((this.onRegisterClientCompletedDelegate == null)) {
                this.onRegisterClientCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRegisterClientCompleted);
            }
            base.InvokeAsync(this.onBeginRegisterClientDelegate, new object[] {
                        request}, this.onEndRegisterClientDelegate, this.onRegisterClientCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public Syrinex.Direct.CaptureServer.Contract.GetBranchConfigurationResponse GetBranchConfiguration(Syrinex.Direct.CaptureServer.Contract.GetBranchConfigurationRequest request) {
            return base.Channel.GetBranchConfiguration(request);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetBranchConfiguration(Syrinex.Direct.CaptureServer.Contract.GetBranchConfigurationRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetBranchConfiguration(request, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Syrinex.Direct.CaptureServer.Contract.GetBranchConfigurationResponse EndGetBranchConfiguration(System.IAsyncResult result) {
            return base.Channel.EndGetBranchConfiguration(result);
        }
        
        private System.IAsyncResult OnBeginGetBranchConfiguration(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Syrinex.Direct.CaptureServer.Contract.GetBranchConfigurationRequest request = ((Syrinex.Direct.CaptureServer.Contract.GetBranchConfigurationRequest)(inValues[0]));
            return this.BeginGetBranchConfiguration(request, callback, asyncState);
        }
        
        private object[] OnEndGetBranchConfiguration(System.IAsyncResult result) {
            Syrinex.Direct.CaptureServer.Contract.GetBranchConfigurationResponse retVal = this.EndGetBranchConfiguration(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetBranchConfigurationCompleted(object state) {
            if ((this.GetBranchConfigurationCompleted != null)) {
                System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetBranchConfigurationCompleted(this, new GetBranchConfigurationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetBranchConfigurationAsync(Syrinex.Direct.CaptureServer.Contract.GetBranchConfigurationRequest request) {
            this.GetBranchConfigurationAsync(request, null);
        }
        
        /// <remarks/>
        public void GetBranchConfigurationAsync(Syrinex.Direct.CaptureServer.Contract.GetBranchConfigurationRequest request, object userState) {
            if ((this.onBeginGetBranchConfigurationDelegate == null)) {
                this.onBeginGetBranchConfigurationDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate(this.OnBeginGetBranchConfiguration);
            }
            if ((this.onEndGetBranchConfigurationDelegate == null)) {
                this.onEndGetBranchConfigurationDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate(this.OnEndGetBranchConfiguration);
            }
            if ((this.onGetBranchConfigurationCompletedDelegate == null)) {
                this.onGetBranchConfigurationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetBranchConfigurationCompleted);
            }
            base.InvokeAsync(this.onBeginGetBranchConfigurationDelegate, new object[] {
                        request}, this.onEndGetBranchConfigurationDelegate, this.onGetBranchConfigurationCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public Syrinex.Direct.CaptureServer.Contract.UpdateRequiredResponse UpdateRequired(Syrinex.Direct.CaptureServer.Contract.UpdateRequiredRequest request) {
            return base.Channel.UpdateRequired(request);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUpdateRequired(Syrinex.Direct.CaptureServer.Contract.UpdateRequiredRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdateRequired(request, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Syrinex.Direct.CaptureServer.Contract.UpdateRequiredResponse EndUpdateRequired(System.IAsyncResult result) {
            return base.Channel.EndUpdateRequired(result);
        }
        
        private System.IAsyncResult OnBeginUpdateRequired(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Syrinex.Direct.CaptureServer.Contract.UpdateRequiredRequest request = ((Syrinex.Direct.CaptureServer.Contract.UpdateRequiredRequest)(inValues[0]));
            return this.BeginUpdateRequired(request, callback, asyncState);
        }
        
        private object[] OnEndUpdateRequired(System.IAsyncResult result) {
            Syrinex.Direct.CaptureServer.Contract.UpdateRequiredResponse retVal = this.EndUpdateRequired(result);
            return new object[] {
                    retVal};
        }
        
        private void OnUpdateRequiredCompleted(object state) {
            if ((this.UpdateRequiredCompleted != null)) {
                System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs)(state));
                this.UpdateRequiredCompleted(this, new UpdateRequiredCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void UpdateRequiredAsync(Syrinex.Direct.CaptureServer.Contract.UpdateRequiredRequest request) {
            this.UpdateRequiredAsync(request, null);
        }
        
        /// <remarks/>
        public void UpdateRequiredAsync(Syrinex.Direct.CaptureServer.Contract.UpdateRequiredRequest request, object userState) {
            if ((this.onBeginUpdateRequiredDelegate == null)) {
                this.onBeginUpdateRequiredDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate(this.OnBeginUpdateRequired);
            }
            if ((this.onEndUpdateRequiredDelegate == null)) {
                this.onEndUpdateRequiredDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate(this.OnEndUpdateRequired);
            }
            if ((this.onUpdateRequiredCompletedDelegate == null)) {
                this.onUpdateRequiredCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateRequiredCompleted);
            }
            base.InvokeAsync(this.onBeginUpdateRequiredDelegate, new object[] {
                        request}, this.onEndUpdateRequiredDelegate, this.onUpdateRequiredCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public Syrinex.Direct.CaptureServer.Contract.SubmitEndOfDayResponse SubmitEndOfDay(Syrinex.Direct.CaptureServer.Contract.SubmitEndOfDayRequest request) {
            return base.Channel.SubmitEndOfDay(request);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSubmitEndOfDay(Syrinex.Direct.CaptureServer.Contract.SubmitEndOfDayRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSubmitEndOfDay(request, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Syrinex.Direct.CaptureServer.Contract.SubmitEndOfDayResponse EndSubmitEndOfDay(System.IAsyncResult result) {
            return base.Channel.EndSubmitEndOfDay(result);
        }
        
        private System.IAsyncResult OnBeginSubmitEndOfDay(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Syrinex.Direct.CaptureServer.Contract.SubmitEndOfDayRequest request = ((Syrinex.Direct.CaptureServer.Contract.SubmitEndOfDayRequest)(inValues[0]));
            return this.BeginSubmitEndOfDay(request, callback, asyncState);
        }
        
        private object[] OnEndSubmitEndOfDay(System.IAsyncResult result) {
            Syrinex.Direct.CaptureServer.Contract.SubmitEndOfDayResponse retVal = this.EndSubmitEndOfDay(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSubmitEndOfDayCompleted(object state) {
            if ((this.SubmitEndOfDayCompleted != null)) {
                System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs)(state));
                this.SubmitEndOfDayCompleted(this, new SubmitEndOfDayCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void SubmitEndOfDayAsync(Syrinex.Direct.CaptureServer.Contract.SubmitEndOfDayRequest request) {
            this.SubmitEndOfDayAsync(request, null);
        }
        
        /// <remarks/>
        public void SubmitEndOfDayAsync(Syrinex.Direct.CaptureServer.Contract.SubmitEndOfDayRequest request, object userState) {
            if ((this.onBeginSubmitEndOfDayDelegate == null)) {
                this.onBeginSubmitEndOfDayDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate(this.OnBeginSubmitEndOfDay);
            }
            if ((this.onEndSubmitEndOfDayDelegate == null)) {
                this.onEndSubmitEndOfDayDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate(this.OnEndSubmitEndOfDay);
            }
            if ((this.onSubmitEndOfDayCompletedDelegate == null)) {
                this.onSubmitEndOfDayCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSubmitEndOfDayCompleted);
            }
            base.InvokeAsync(this.onBeginSubmitEndOfDayDelegate, new object[] {
                        request}, this.onEndSubmitEndOfDayDelegate, this.onSubmitEndOfDayCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public Syrinex.Direct.CaptureServer.Contract.CheckEndOfDaySubmittedResponse CheckEndOfDaySubmitted(Syrinex.Direct.CaptureServer.Contract.CheckEndOfDaySubmittedRequest request) {
            return base.Channel.CheckEndOfDaySubmitted(request);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCheckEndOfDaySubmitted(Syrinex.Direct.CaptureServer.Contract.CheckEndOfDaySubmittedRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCheckEndOfDaySubmitted(request, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Syrinex.Direct.CaptureServer.Contract.CheckEndOfDaySubmittedResponse EndCheckEndOfDaySubmitted(System.IAsyncResult result) {
            return base.Channel.EndCheckEndOfDaySubmitted(result);
        }
        
        private System.IAsyncResult OnBeginCheckEndOfDaySubmitted(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Syrinex.Direct.CaptureServer.Contract.CheckEndOfDaySubmittedRequest request = ((Syrinex.Direct.CaptureServer.Contract.CheckEndOfDaySubmittedRequest)(inValues[0]));
            return this.BeginCheckEndOfDaySubmitted(request, callback, asyncState);
        }
        
        private object[] OnEndCheckEndOfDaySubmitted(System.IAsyncResult result) {
            Syrinex.Direct.CaptureServer.Contract.CheckEndOfDaySubmittedResponse retVal = this.EndCheckEndOfDaySubmitted(result);
            return new object[] {
                    retVal};
        }
        
        private void OnCheckEndOfDaySubmittedCompleted(object state) {
            if ((this.CheckEndOfDaySubmittedCompleted != null)) {
                System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs)(state));
                this.CheckEndOfDaySubmittedCompleted(this, new CheckEndOfDaySubmittedCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void CheckEndOfDaySubmittedAsync(Syrinex.Direct.CaptureServer.Contract.CheckEndOfDaySubmittedRequest request) {
            this.CheckEndOfDaySubmittedAsync(request, null);
        }
        
        /// <remarks/>
        public void CheckEndOfDaySubmittedAsync(Syrinex.Direct.CaptureServer.Contract.CheckEndOfDaySubmittedRequest request, object userState) {
            if ((this.onBeginCheckEndOfDaySubmittedDelegate == null)) {
                this.onBeginCheckEndOfDaySubmittedDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate(this.OnBeginCheckEndOfDaySubmitted);
            }
            if ((this.onEndCheckEndOfDaySubmittedDelegate == null)) {
                this.onEndCheckEndOfDaySubmittedDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate(this.OnEndCheckEndOfDaySubmitted);
            }
            if ((this.onCheckEndOfDaySubmittedCompletedDelegate == null)) {
                this.onCheckEndOfDaySubmittedCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCheckEndOfDaySubmittedCompleted);
            }
            base.InvokeAsync(this.onBeginCheckEndOfDaySubmittedDelegate, new object[] {
                        request}, this.onEndCheckEndOfDaySubmittedDelegate, this.onCheckEndOfDaySubmittedCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public Syrinex.Direct.CaptureServer.Contract.LockCaptureRunResponse LockCaptureRun(Syrinex.Direct.CaptureServer.Contract.LockCaptureRunRequest request) {
            return base.Channel.LockCaptureRun(request);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginLockCaptureRun(Syrinex.Direct.CaptureServer.Contract.LockCaptureRunRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginLockCaptureRun(request, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Syrinex.Direct.CaptureServer.Contract.LockCaptureRunResponse EndLockCaptureRun(System.IAsyncResult result) {
            return base.Channel.EndLockCaptureRun(result);
        }
        
        private System.IAsyncResult OnBeginLockCaptureRun(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Syrinex.Direct.CaptureServer.Contract.LockCaptureRunRequest request = ((Syrinex.Direct.CaptureServer.Contract.LockCaptureRunRequest)(inValues[0]));
            return this.BeginLockCaptureRun(request, callback, asyncState);
        }
        
        private object[] OnEndLockCaptureRun(System.IAsyncResult result) {
            Syrinex.Direct.CaptureServer.Contract.LockCaptureRunResponse retVal = this.EndLockCaptureRun(result);
            return new object[] {
                    retVal};
        }
        
        private void OnLockCaptureRunCompleted(object state) {
            if ((this.LockCaptureRunCompleted != null)) {
                System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs)(state));
                this.LockCaptureRunCompleted(this, new LockCaptureRunCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void LockCaptureRunAsync(Syrinex.Direct.CaptureServer.Contract.LockCaptureRunRequest request) {
            this.LockCaptureRunAsync(request, null);
        }
        
        /// <remarks/>
        public void LockCaptureRunAsync(Syrinex.Direct.CaptureServer.Contract.LockCaptureRunRequest request, object userState) {
            if ((this.onBeginLockCaptureRunDelegate == null)) {
                this.onBeginLockCaptureRunDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate(this.OnBeginLockCaptureRun);
            }
            if ((this.onEndLockCaptureRunDelegate == null)) {
                this.onEndLockCaptureRunDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate(this.OnEndLockCaptureRun);
            }
            if ((this.onLockCaptureRunCompletedDelegate == null)) {
                this.onLockCaptureRunCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnLockCaptureRunCompleted);
            }
            base.InvokeAsync(this.onBeginLockCaptureRunDelegate, new object[] {
                        request}, this.onEndLockCaptureRunDelegate, this.onLockCaptureRunCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public bool Ping() {
            return base.Channel.Ping();
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginPing(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginPing(callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndPing(System.IAsyncResult result) {
            return base.Channel.EndPing(result);
        }
        
        private System.IAsyncResult OnBeginPing(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginPing(callback, asyncState);
        }
        
        private object[] OnEndPing(System.IAsyncResult result) {
            bool retVal = this.EndPing(result);
            return new object[] {
                    retVal};
        }
        
        private void OnPingCompleted(object state) {
            if ((this.PingCompleted != null)) {
                System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs)(state));
                this.PingCompleted(this, new PingCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void PingAsync() {
            this.PingAsync(null);
        }
        
        /// <remarks/>
        public void PingAsync(object userState) {
            if ((this.onBeginPingDelegate == null)) {
                this.onBeginPingDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate(this.OnBeginPing);
            }
            if ((this.onEndPingDelegate == null)) {
                this.onEndPingDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate(this.OnEndPing);
            }
            if ((this.onPingCompletedDelegate == null)) {
                this.onPingCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnPingCompleted);
            }
            base.InvokeAsync(this.onBeginPingDelegate, null, this.onEndPingDelegate, this.onPingCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public Syrinex.Direct.CaptureServer.Contract.UpdateCaptureRunResponse UpdateCaptureRun(Syrinex.Direct.CaptureServer.Contract.UpdateCaptureRunRequest request) {
            return base.Channel.UpdateCaptureRun(request);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUpdateCaptureRun(Syrinex.Direct.CaptureServer.Contract.UpdateCaptureRunRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdateCaptureRun(request, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Syrinex.Direct.CaptureServer.Contract.UpdateCaptureRunResponse EndUpdateCaptureRun(System.IAsyncResult result) {
            return base.Channel.EndUpdateCaptureRun(result);
        }
        
        private System.IAsyncResult OnBeginUpdateCaptureRun(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Syrinex.Direct.CaptureServer.Contract.UpdateCaptureRunRequest request = ((Syrinex.Direct.CaptureServer.Contract.UpdateCaptureRunRequest)(inValues[0]));
            return this.BeginUpdateCaptureRun(request, callback, asyncState);
        }
        
        private object[] OnEndUpdateCaptureRun(System.IAsyncResult result) {
            Syrinex.Direct.CaptureServer.Contract.UpdateCaptureRunResponse retVal = this.EndUpdateCaptureRun(result);
            return new object[] {
                    retVal};
        }
        
        private void OnUpdateCaptureRunCompleted(object state) {
            if ((this.UpdateCaptureRunCompleted != null)) {
                System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs)(state));
                this.UpdateCaptureRunCompleted(this, new UpdateCaptureRunCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void UpdateCaptureRunAsync(Syrinex.Direct.CaptureServer.Contract.UpdateCaptureRunRequest request) {
            this.UpdateCaptureRunAsync(request, null);
        }
        
        /// <remarks/>
        public void UpdateCaptureRunAsync(Syrinex.Direct.CaptureServer.Contract.UpdateCaptureRunRequest request, object userState) {
            if ((this.onBeginUpdateCaptureRunDelegate == null)) {
                this.onBeginUpdateCaptureRunDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate(this.OnBeginUpdateCaptureRun);
            }
            if ((this.onEndUpdateCaptureRunDelegate == null)) {
                this.onEndUpdateCaptureRunDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate(this.OnEndUpdateCaptureRun);
            }
            if ((this.onUpdateCaptureRunCompletedDelegate == null)) {
                this.onUpdateCaptureRunCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateCaptureRunCompleted);
            }
            base.InvokeAsync(this.onBeginUpdateCaptureRunDelegate, new object[] {
                        request}, this.onEndUpdateCaptureRunDelegate, this.onUpdateCaptureRunCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public Syrinex.Direct.CaptureServer.Contract.SubmitMessageResponse SubmitMessage(Syrinex.Direct.CaptureServer.Contract.SubmitMessageRequest request) {
            return base.Channel.SubmitMessage(request);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSubmitMessage(Syrinex.Direct.CaptureServer.Contract.SubmitMessageRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSubmitMessage(request, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Syrinex.Direct.CaptureServer.Contract.SubmitMessageResponse EndSubmitMessage(System.IAsyncResult result) {
            return base.Channel.EndSubmitMessage(result);
        }
        
        private System.IAsyncResult OnBeginSubmitMessage(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Syrinex.Direct.CaptureServer.Contract.SubmitMessageRequest request = ((Syrinex.Direct.CaptureServer.Contract.SubmitMessageRequest)(inValues[0]));
            return this.BeginSubmitMessage(request, callback, asyncState);
        }
        
        private object[] OnEndSubmitMessage(System.IAsyncResult result) {
            Syrinex.Direct.CaptureServer.Contract.SubmitMessageResponse retVal = this.EndSubmitMessage(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSubmitMessageCompleted(object state) {
            if ((this.SubmitMessageCompleted != null)) {
                System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs)(state));
                this.SubmitMessageCompleted(this, new SubmitMessageCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void SubmitMessageAsync(Syrinex.Direct.CaptureServer.Contract.SubmitMessageRequest request) {
            this.SubmitMessageAsync(request, null);
        }
        
        /// <remarks/>
        public void SubmitMessageAsync(Syrinex.Direct.CaptureServer.Contract.SubmitMessageRequest request, object userState) {
            if ((this.onBeginSubmitMessageDelegate == null)) {
                this.onBeginSubmitMessageDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate(this.OnBeginSubmitMessage);
            }
            if ((this.onEndSubmitMessageDelegate == null)) {
                this.onEndSubmitMessageDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate(this.OnEndSubmitMessage);
            }
            if ((this.onSubmitMessageCompletedDelegate == null)) {
                this.onSubmitMessageCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSubmitMessageCompleted);
            }
            base.InvokeAsync(this.onBeginSubmitMessageDelegate, new object[] {
                        request}, this.onEndSubmitMessageDelegate, this.onSubmitMessageCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public Syrinex.Direct.CaptureServer.Contract.SubmitCaptureRunResponse SubmitCaptureRun(Syrinex.Direct.CaptureServer.Contract.SubmitCaptureRunRequest request) {
            return base.Channel.SubmitCaptureRun(request);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSubmitCaptureRun(Syrinex.Direct.CaptureServer.Contract.SubmitCaptureRunRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSubmitCaptureRun(request, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Syrinex.Direct.CaptureServer.Contract.SubmitCaptureRunResponse EndSubmitCaptureRun(System.IAsyncResult result) {
            return base.Channel.EndSubmitCaptureRun(result);
        }
        
        private System.IAsyncResult OnBeginSubmitCaptureRun(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Syrinex.Direct.CaptureServer.Contract.SubmitCaptureRunRequest request = ((Syrinex.Direct.CaptureServer.Contract.SubmitCaptureRunRequest)(inValues[0]));
            return this.BeginSubmitCaptureRun(request, callback, asyncState);
        }
        
        private object[] OnEndSubmitCaptureRun(System.IAsyncResult result) {
            Syrinex.Direct.CaptureServer.Contract.SubmitCaptureRunResponse retVal = this.EndSubmitCaptureRun(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSubmitCaptureRunCompleted(object state) {
            if ((this.SubmitCaptureRunCompleted != null)) {
                System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs)(state));
                this.SubmitCaptureRunCompleted(this, new SubmitCaptureRunCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void SubmitCaptureRunAsync(Syrinex.Direct.CaptureServer.Contract.SubmitCaptureRunRequest request) {
            this.SubmitCaptureRunAsync(request, null);
        }
        
        /// <remarks/>
        public void SubmitCaptureRunAsync(Syrinex.Direct.CaptureServer.Contract.SubmitCaptureRunRequest request, object userState) {
            if ((this.onBeginSubmitCaptureRunDelegate == null)) {
                this.onBeginSubmitCaptureRunDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate(this.OnBeginSubmitCaptureRun);
            }
            if ((this.onEndSubmitCaptureRunDelegate == null)) {
                this.onEndSubmitCaptureRunDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate(this.OnEndSubmitCaptureRun);
            }
            if ((this.onSubmitCaptureRunCompletedDelegate == null)) {
                this.onSubmitCaptureRunCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSubmitCaptureRunCompleted);
            }
            base.InvokeAsync(this.onBeginSubmitCaptureRunDelegate, new object[] {
                        request}, this.onEndSubmitCaptureRunDelegate, this.onSubmitCaptureRunCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public Syrinex.Direct.CaptureServer.Contract.UpdateItemCancelResponse UpdateItemCancel(Syrinex.Direct.CaptureServer.Contract.UpdateItemCancelRequest request) {
            return base.Channel.UpdateItemCancel(request);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUpdateItemCancel(Syrinex.Direct.CaptureServer.Contract.UpdateItemCancelRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdateItemCancel(request, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Syrinex.Direct.CaptureServer.Contract.UpdateItemCancelResponse EndUpdateItemCancel(System.IAsyncResult result) {
            return base.Channel.EndUpdateItemCancel(result);
        }
        
        private System.IAsyncResult OnBeginUpdateItemCancel(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Syrinex.Direct.CaptureServer.Contract.UpdateItemCancelRequest request = ((Syrinex.Direct.CaptureServer.Contract.UpdateItemCancelRequest)(inValues[0]));
            return this.BeginUpdateItemCancel(request, callback, asyncState);
        }
        
        private object[] OnEndUpdateItemCancel(System.IAsyncResult result) {
            Syrinex.Direct.CaptureServer.Contract.UpdateItemCancelResponse retVal = this.EndUpdateItemCancel(result);
            return new object[] {
                    retVal};
        }
        
        private void OnUpdateItemCancelCompleted(object state) {
            if ((this.UpdateItemCancelCompleted != null)) {
                System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs)(state));
                this.UpdateItemCancelCompleted(this, new UpdateItemCancelCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void UpdateItemCancelAsync(Syrinex.Direct.CaptureServer.Contract.UpdateItemCancelRequest request) {
            this.UpdateItemCancelAsync(request, null);
        }
        
        /// <remarks/>
        public void UpdateItemCancelAsync(Syrinex.Direct.CaptureServer.Contract.UpdateItemCancelRequest request, object userState) {
            if ((this.onBeginUpdateItemCancelDelegate == null)) {
                this.onBeginUpdateItemCancelDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate(this.OnBeginUpdateItemCancel);
            }
            if ((this.onEndUpdateItemCancelDelegate == null)) {
                this.onEndUpdateItemCancelDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate(this.OnEndUpdateItemCancel);
            }
            if ((this.onUpdateItemCancelCompletedDelegate == null)) {
                this.onUpdateItemCancelCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateItemCancelCompleted);
            }
            base.InvokeAsync(this.onBeginUpdateItemCancelDelegate, new object[] {
                        request}, this.onEndUpdateItemCancelDelegate, this.onUpdateItemCancelCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public Syrinex.Direct.CaptureServer.Contract.UpdateGroupCancelResponse UpdateGroupCancel(Syrinex.Direct.CaptureServer.Contract.UpdateGroupCancelRequest request) {
            return base.Channel.UpdateGroupCancel(request);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUpdateGroupCancel(Syrinex.Direct.CaptureServer.Contract.UpdateGroupCancelRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdateGroupCancel(request, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Syrinex.Direct.CaptureServer.Contract.UpdateGroupCancelResponse EndUpdateGroupCancel(System.IAsyncResult result) {
            return base.Channel.EndUpdateGroupCancel(result);
        }
        
        private System.IAsyncResult OnBeginUpdateGroupCancel(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Syrinex.Direct.CaptureServer.Contract.UpdateGroupCancelRequest request = ((Syrinex.Direct.CaptureServer.Contract.UpdateGroupCancelRequest)(inValues[0]));
            return this.BeginUpdateGroupCancel(request, callback, asyncState);
        }
        
        private object[] OnEndUpdateGroupCancel(System.IAsyncResult result) {
            Syrinex.Direct.CaptureServer.Contract.UpdateGroupCancelResponse retVal = this.EndUpdateGroupCancel(result);
            return new object[] {
                    retVal};
        }
        
        private void OnUpdateGroupCancelCompleted(object state) {
            if ((this.UpdateGroupCancelCompleted != null)) {
                System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs)(state));
                this.UpdateGroupCancelCompleted(this, new UpdateGroupCancelCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void UpdateGroupCancelAsync(Syrinex.Direct.CaptureServer.Contract.UpdateGroupCancelRequest request) {
            this.UpdateGroupCancelAsync(request, null);
        }
        
        /// <remarks/>
        public void UpdateGroupCancelAsync(Syrinex.Direct.CaptureServer.Contract.UpdateGroupCancelRequest request, object userState) {
            if ((this.onBeginUpdateGroupCancelDelegate == null)) {
                this.onBeginUpdateGroupCancelDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate(this.OnBeginUpdateGroupCancel);
            }
            if ((this.onEndUpdateGroupCancelDelegate == null)) {
                this.onEndUpdateGroupCancelDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate(this.OnEndUpdateGroupCancel);
            }
            if ((this.onUpdateGroupCancelCompletedDelegate == null)) {
                this.onUpdateGroupCancelCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateGroupCancelCompleted);
            }
            base.InvokeAsync(this.onBeginUpdateGroupCancelDelegate, new object[] {
                        request}, this.onEndUpdateGroupCancelDelegate, this.onUpdateGroupCancelCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public Syrinex.Direct.CaptureServer.Contract.UpdateRunCancelResponse UpdateRunCancel(Syrinex.Direct.CaptureServer.Contract.UpdateRunCancelRequest request) {
            return base.Channel.UpdateRunCancel(request);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUpdateRunCancel(Syrinex.Direct.CaptureServer.Contract.UpdateRunCancelRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdateRunCancel(request, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Syrinex.Direct.CaptureServer.Contract.UpdateRunCancelResponse EndUpdateRunCancel(System.IAsyncResult result) {
            return base.Channel.EndUpdateRunCancel(result);
        }
        
        private System.IAsyncResult OnBeginUpdateRunCancel(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Syrinex.Direct.CaptureServer.Contract.UpdateRunCancelRequest request = ((Syrinex.Direct.CaptureServer.Contract.UpdateRunCancelRequest)(inValues[0]));
            return this.BeginUpdateRunCancel(request, callback, asyncState);
        }
        
        private object[] OnEndUpdateRunCancel(System.IAsyncResult result) {
            Syrinex.Direct.CaptureServer.Contract.UpdateRunCancelResponse retVal = this.EndUpdateRunCancel(result);
            return new object[] {
                    retVal};
        }
        
        private void OnUpdateRunCancelCompleted(object state) {
            if ((this.UpdateRunCancelCompleted != null)) {
                System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs)(state));
                this.UpdateRunCancelCompleted(this, new UpdateRunCancelCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void UpdateRunCancelAsync(Syrinex.Direct.CaptureServer.Contract.UpdateRunCancelRequest request) {
            this.UpdateRunCancelAsync(request, null);
        }
        
        /// <remarks/>
        public void UpdateRunCancelAsync(Syrinex.Direct.CaptureServer.Contract.UpdateRunCancelRequest request, object userState) {
            if ((this.onBeginUpdateRunCancelDelegate == null)) {
                this.onBeginUpdateRunCancelDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate(this.OnBeginUpdateRunCancel);
            }
            if ((this.onEndUpdateRunCancelDelegate == null)) {
                this.onEndUpdateRunCancelDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate(this.OnEndUpdateRunCancel);
            }
            if ((this.onUpdateRunCancelCompletedDelegate == null)) {
                this.onUpdateRunCancelCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateRunCancelCompleted);
            }
            base.InvokeAsync(this.onBeginUpdateRunCancelDelegate, new object[] {
                        request}, this.onEndUpdateRunCancelDelegate, this.onUpdateRunCancelCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public Syrinex.Direct.CaptureServer.Contract.GetItemAnalysisResponse GetItemAnalysis(Syrinex.Direct.CaptureServer.Contract.GetItemAnalysisRequest request) {
            return base.Channel.GetItemAnalysis(request);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetItemAnalysis(Syrinex.Direct.CaptureServer.Contract.GetItemAnalysisRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetItemAnalysis(request, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Syrinex.Direct.CaptureServer.Contract.GetItemAnalysisResponse EndGetItemAnalysis(System.IAsyncResult result) {
            return base.Channel.EndGetItemAnalysis(result);
        }
        
        private System.IAsyncResult OnBeginGetItemAnalysis(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Syrinex.Direct.CaptureServer.Contract.GetItemAnalysisRequest request = ((Syrinex.Direct.CaptureServer.Contract.GetItemAnalysisRequest)(inValues[0]));
            return this.BeginGetItemAnalysis(request, callback, asyncState);
        }
        
        private object[] OnEndGetItemAnalysis(System.IAsyncResult result) {
            Syrinex.Direct.CaptureServer.Contract.GetItemAnalysisResponse retVal = this.EndGetItemAnalysis(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetItemAnalysisCompleted(object state) {
            if ((this.GetItemAnalysisCompleted != null)) {
                System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetItemAnalysisCompleted(this, new GetItemAnalysisCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetItemAnalysisAsync(Syrinex.Direct.CaptureServer.Contract.GetItemAnalysisRequest request) {
            this.GetItemAnalysisAsync(request, null);
        }
        
        /// <remarks/>
        public void GetItemAnalysisAsync(Syrinex.Direct.CaptureServer.Contract.GetItemAnalysisRequest request, object userState) {
            if ((this.onBeginGetItemAnalysisDelegate == null)) {
                this.onBeginGetItemAnalysisDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate(this.OnBeginGetItemAnalysis);
            }
            if ((this.onEndGetItemAnalysisDelegate == null)) {
                this.onEndGetItemAnalysisDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate(this.OnEndGetItemAnalysis);
            }
            if ((this.onGetItemAnalysisCompletedDelegate == null)) {
                this.onGetItemAnalysisCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetItemAnalysisCompleted);
            }
            base.InvokeAsync(this.onBeginGetItemAnalysisDelegate, new object[] {
                        request}, this.onEndGetItemAnalysisDelegate, this.onGetItemAnalysisCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public Syrinex.Direct.CaptureServer.Contract.RegisterRunResponse RegisterRun(Syrinex.Direct.CaptureServer.Contract.RegisterRunRequest request) {
            return base.Channel.RegisterRun(request);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginRegisterRun(Syrinex.Direct.CaptureServer.Contract.RegisterRunRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRegisterRun(request, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Syrinex.Direct.CaptureServer.Contract.RegisterRunResponse EndRegisterRun(System.IAsyncResult result) {
            return base.Channel.EndRegisterRun(result);
        }
        
        private System.IAsyncResult OnBeginRegisterRun(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Syrinex.Direct.CaptureServer.Contract.RegisterRunRequest request = ((Syrinex.Direct.CaptureServer.Contract.RegisterRunRequest)(inValues[0]));
            return this.BeginRegisterRun(request, callback, asyncState);
        }
        
        private object[] OnEndRegisterRun(System.IAsyncResult result) {
            Syrinex.Direct.CaptureServer.Contract.RegisterRunResponse retVal = this.EndRegisterRun(result);
            return new object[] {
                    retVal};
        }
        
        private void OnRegisterRunCompleted(object state) {
            if ((this.RegisterRunCompleted != null)) {
                System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs)(state));
                this.RegisterRunCompleted(this, new RegisterRunCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void RegisterRunAsync(Syrinex.Direct.CaptureServer.Contract.RegisterRunRequest request) {
            this.RegisterRunAsync(request, null);
        }
        
        /// <remarks/>
        public void RegisterRunAsync(Syrinex.Direct.CaptureServer.Contract.RegisterRunRequest request, object userState) {
            if ((this.onBeginRegisterRunDelegate == null)) {
                this.onBeginRegisterRunDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate(this.OnBeginRegisterRun);
            }
            if ((this.onEndRegisterRunDelegate == null)) {
                this.onEndRegisterRunDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate(this.OnEndRegisterRun);
            }
            if ((this.onRegisterRunCompletedDelegate == null)) {
                this.onRegisterRunCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRegisterRunCompleted);
            }
            base.InvokeAsync(this.onBeginRegisterRunDelegate, new object[] {
                        request}, this.onEndRegisterRunDelegate, this.onRegisterRunCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public Syrinex.Direct.CaptureServer.Contract.RegisterImagesResponse RegisterImages(Syrinex.Direct.CaptureServer.Contract.RegisterImagesRequest request) {
            return base.Channel.RegisterImages(request);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginRegisterImages(Syrinex.Direct.CaptureServer.Contract.RegisterImagesRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRegisterImages(request, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Syrinex.Direct.CaptureServer.Contract.RegisterImagesResponse EndRegisterImages(System.IAsyncResult result) {
            return base.Channel.EndRegisterImages(result);
        }
        
        private System.IAsyncResult OnBeginRegisterImages(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Syrinex.Direct.CaptureServer.Contract.RegisterImagesRequest request = ((Syrinex.Direct.CaptureServer.Contract.RegisterImagesRequest)(inValues[0]));
            return this.BeginRegisterImages(request, callback, asyncState);
        }
        
        private object[] OnEndRegisterImages(System.IAsyncResult result) {
            Syrinex.Direct.CaptureServer.Contract.RegisterImagesResponse retVal = this.EndRegisterImages(result);
            return new object[] {
                    retVal};
        }
        
        private void OnRegisterImagesCompleted(object state) {
            if ((this.RegisterImagesCompleted != null)) {
                System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs)(state));
                this.RegisterImagesCompleted(this, new RegisterImagesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void RegisterImagesAsync(Syrinex.Direct.CaptureServer.Contract.RegisterImagesRequest request) {
            this.RegisterImagesAsync(request, null);
        }
        
        /// <remarks/>
        public void RegisterImagesAsync(Syrinex.Direct.CaptureServer.Contract.RegisterImagesRequest request, object userState) {
            if ((this.onBeginRegisterImagesDelegate == null)) {
                this.onBeginRegisterImagesDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate(this.OnBeginRegisterImages);
            }
            if ((this.onEndRegisterImagesDelegate == null)) {
                this.onEndRegisterImagesDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate(this.OnEndRegisterImages);
            }
            if ((this.onRegisterImagesCompletedDelegate == null)) {
                this.onRegisterImagesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRegisterImagesCompleted);
            }
            base.InvokeAsync(this.onBeginRegisterImagesDelegate, new object[] {
                        request}, this.onEndRegisterImagesDelegate, this.onRegisterImagesCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public Syrinex.Direct.CaptureServer.Contract.GetCaptureRunXmlFromGuidResponse GetCaptureRunXmlFromGuid(Syrinex.Direct.CaptureServer.Contract.GetCaptureRunXmlFromGuidRequest request) {
            return base.Channel.GetCaptureRunXmlFromGuid(request);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetCaptureRunXmlFromGuid(Syrinex.Direct.CaptureServer.Contract.GetCaptureRunXmlFromGuidRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetCaptureRunXmlFromGuid(request, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Syrinex.Direct.CaptureServer.Contract.GetCaptureRunXmlFromGuidResponse EndGetCaptureRunXmlFromGuid(System.IAsyncResult result) {
            return base.Channel.EndGetCaptureRunXmlFromGuid(result);
        }
        
        private System.IAsyncResult OnBeginGetCaptureRunXmlFromGuid(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Syrinex.Direct.CaptureServer.Contract.GetCaptureRunXmlFromGuidRequest request = ((Syrinex.Direct.CaptureServer.Contract.GetCaptureRunXmlFromGuidRequest)(inValues[0]));
            return this.BeginGetCaptureRunXmlFromGuid(request, callback, asyncState);
        }
        
        private object[] OnEndGetCaptureRunXmlFromGuid(System.IAsyncResult result) {
            Syrinex.Direct.CaptureServer.Contract.GetCaptureRunXmlFromGuidResponse retVal = this.EndGetCaptureRunXmlFromGuid(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetCaptureRunXmlFromGuidCompleted(object state) {
            if ((this.GetCaptureRunXmlFromGuidCompleted != null)) {
                System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetCaptureRunXmlFromGuidCompleted(this, new GetCaptureRunXmlFromGuidCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetCaptureRunXmlFromGuidAsync(Syrinex.Direct.CaptureServer.Contract.GetCaptureRunXmlFromGuidRequest request) {
            this.GetCaptureRunXmlFromGuidAsync(request, null);
        }
        
        /// <remarks/>
        public void GetCaptureRunXmlFromGuidAsync(Syrinex.Direct.CaptureServer.Contract.GetCaptureRunXmlFromGuidRequest request, object userState) {
            if ((this.onBeginGetCaptureRunXmlFromGuidDelegate == null)) {
                this.onBeginGetCaptureRunXmlFromGuidDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate(this.OnBeginGetCaptureRunXmlFromGuid);
            }
            if ((this.onEndGetCaptureRunXmlFromGuidDelegate == null)) {
                this.onEndGetCaptureRunXmlFromGuidDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate(this.OnEndGetCaptureRunXmlFromGuid);
            }
            if ((this.onGetCaptureRunXmlFromGuidCompletedDelegate == null)) {
                this.onGetCaptureRunXmlFromGuidCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetCaptureRunXmlFromGuidCompleted);
            }
            base.InvokeAsync(this.onBeginGetCaptureRunXmlFromGuidDelegate, new object[] {
                        request}, this.onEndGetCaptureRunXmlFromGuidDelegate, this.onGetCaptureRunXmlFromGuidCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public Syrinex.Direct.CaptureServer.Contract.GetItemRunIdResponse GetItemRunId(Syrinex.Direct.CaptureServer.Contract.GetItemRunIdRequest request) {
            return base.Channel.GetItemRunId(request);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetItemRunId(Syrinex.Direct.CaptureServer.Contract.GetItemRunIdRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetItemRunId(request, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Syrinex.Direct.CaptureServer.Contract.GetItemRunIdResponse EndGetItemRunId(System.IAsyncResult result) {
            return base.Channel.EndGetItemRunId(result);
        }
        
        private System.IAsyncResult OnBeginGetItemRunId(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Syrinex.Direct.CaptureServer.Contract.GetItemRunIdRequest request = ((Syrinex.Direct.CaptureServer.Contract.GetItemRunIdRequest)(inValues[0]));
            return this.BeginGetItemRunId(request, callback, asyncState);
        }
        
        private object[] OnEndGetItemRunId(System.IAsyncResult result) {
            Syrinex.Direct.CaptureServer.Contract.GetItemRunIdResponse retVal = this.EndGetItemRunId(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetItemRunIdCompleted(object state) {
            if ((this.GetItemRunIdCompleted != null)) {
                System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetItemRunIdCompleted(this, new GetItemRunIdCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetItemRunIdAsync(Syrinex.Direct.CaptureServer.Contract.GetItemRunIdRequest request) {
            this.GetItemRunIdAsync(request, null);
        }
        
        /// <remarks/>
        public void GetItemRunIdAsync(Syrinex.Direct.CaptureServer.Contract.GetItemRunIdRequest request, object userState) {
            if ((this.onBeginGetItemRunIdDelegate == null)) {
                this.onBeginGetItemRunIdDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate(this.OnBeginGetItemRunId);
            }
            if ((this.onEndGetItemRunIdDelegate == null)) {
                this.onEndGetItemRunIdDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate(this.OnEndGetItemRunId);
            }
            if ((this.onGetItemRunIdCompletedDelegate == null)) {
                this.onGetItemRunIdCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetItemRunIdCompleted);
            }
            base.InvokeAsync(this.onBeginGetItemRunIdDelegate, new object[] {
                        request}, this.onEndGetItemRunIdDelegate, this.onGetItemRunIdCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public Syrinex.Direct.CaptureServer.Contract.GetGroupRunIdResponse GetGroupRunId(Syrinex.Direct.CaptureServer.Contract.GetGroupRunIdRequest request) {
            return base.Channel.GetGroupRunId(request);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetGroupRunId(Syrinex.Direct.CaptureServer.Contract.GetGroupRunIdRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetGroupRunId(request, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Syrinex.Direct.CaptureServer.Contract.GetGroupRunIdResponse EndGetGroupRunId(System.IAsyncResult result) {
            return base.Channel.EndGetGroupRunId(result);
        }
        
        private System.IAsyncResult OnBeginGetGroupRunId(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Syrinex.Direct.CaptureServer.Contract.GetGroupRunIdRequest request = ((Syrinex.Direct.CaptureServer.Contract.GetGroupRunIdRequest)(inValues[0]));
            return this.BeginGetGroupRunId(request, callback, asyncState);
        }
        
        private object[] OnEndGetGroupRunId(System.IAsyncResult result) {
            Syrinex.Direct.CaptureServer.Contract.GetGroupRunIdResponse retVal = this.EndGetGroupRunId(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetGroupRunIdCompleted(object state) {
            if ((this.GetGroupRunIdCompleted != null)) {
                System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetGroupRunIdCompleted(this, new GetGroupRunIdCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetGroupRunIdAsync(Syrinex.Direct.CaptureServer.Contract.GetGroupRunIdRequest request) {
            this.GetGroupRunIdAsync(request, null);
        }
        
        /// <remarks/>
        public void GetGroupRunIdAsync(Syrinex.Direct.CaptureServer.Contract.GetGroupRunIdRequest request, object userState) {
            if ((this.onBeginGetGroupRunIdDelegate == null)) {
                this.onBeginGetGroupRunIdDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate(this.OnBeginGetGroupRunId);
            }
            if ((this.onEndGetGroupRunIdDelegate == null)) {
                this.onEndGetGroupRunIdDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate(this.OnEndGetGroupRunId);
            }
            if ((this.onGetGroupRunIdCompletedDelegate == null)) {
                this.onGetGroupRunIdCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetGroupRunIdCompleted);
            }
            base.InvokeAsync(this.onBeginGetGroupRunIdDelegate, new object[] {
                        request}, this.onEndGetGroupRunIdDelegate, this.onGetGroupRunIdCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public Syrinex.Direct.CaptureServer.Contract.GetImageBytesResponse GetImageBytes(Syrinex.Direct.CaptureServer.Contract.GetImageBytesRequest request) {
            return base.Channel.GetImageBytes(request);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetImageBytes(Syrinex.Direct.CaptureServer.Contract.GetImageBytesRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetImageBytes(request, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Syrinex.Direct.CaptureServer.Contract.GetImageBytesResponse EndGetImageBytes(System.IAsyncResult result) {
            return base.Channel.EndGetImageBytes(result);
        }
        
        private System.IAsyncResult OnBeginGetImageBytes(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Syrinex.Direct.CaptureServer.Contract.GetImageBytesRequest request = ((Syrinex.Direct.CaptureServer.Contract.GetImageBytesRequest)(inValues[0]));
            return this.BeginGetImageBytes(request, callback, asyncState);
        }
        
        private object[] OnEndGetImageBytes(System.IAsyncResult result) {
            Syrinex.Direct.CaptureServer.Contract.GetImageBytesResponse retVal = this.EndGetImageBytes(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetImageBytesCompleted(object state) {
            if ((this.GetImageBytesCompleted != null)) {
                System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetImageBytesCompleted(this, new GetImageBytesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetImageBytesAsync(Syrinex.Direct.CaptureServer.Contract.GetImageBytesRequest request) {
            this.GetImageBytesAsync(request, null);
        }
        
        /// <remarks/>
        public void GetImageBytesAsync(Syrinex.Direct.CaptureServer.Contract.GetImageBytesRequest request, object userState) {
            if ((this.onBeginGetImageBytesDelegate == null)) {
                this.onBeginGetImageBytesDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate(this.OnBeginGetImageBytes);
            }
            if ((this.onEndGetImageBytesDelegate == null)) {
                this.onEndGetImageBytesDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate(this.OnEndGetImageBytes);
            }
            if ((this.onGetImageBytesCompletedDelegate == null)) {
                this.onGetImageBytesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetImageBytesCompleted);
            }
            base.InvokeAsync(this.onBeginGetImageBytesDelegate, new object[] {
                        request}, this.onEndGetImageBytesDelegate, this.onGetImageBytesCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public Syrinex.Direct.CaptureServer.Contract.GetAvailableRunIdsResponse GetAvailableRunIds(Syrinex.Direct.CaptureServer.Contract.GetAvailableRunIdsRequest request) {
            return base.Channel.GetAvailableRunIds(request);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetAvailableRunIds(Syrinex.Direct.CaptureServer.Contract.GetAvailableRunIdsRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetAvailableRunIds(request, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Syrinex.Direct.CaptureServer.Contract.GetAvailableRunIdsResponse EndGetAvailableRunIds(System.IAsyncResult result) {
            return base.Channel.EndGetAvailableRunIds(result);
        }
        
        private System.IAsyncResult OnBeginGetAvailableRunIds(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Syrinex.Direct.CaptureServer.Contract.GetAvailableRunIdsRequest request = ((Syrinex.Direct.CaptureServer.Contract.GetAvailableRunIdsRequest)(inValues[0]));
            return this.BeginGetAvailableRunIds(request, callback, asyncState);
        }
        
        private object[] OnEndGetAvailableRunIds(System.IAsyncResult result) {
            Syrinex.Direct.CaptureServer.Contract.GetAvailableRunIdsResponse retVal = this.EndGetAvailableRunIds(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetAvailableRunIdsCompleted(object state) {
            if ((this.GetAvailableRunIdsCompleted != null)) {
                System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetAvailableRunIdsCompleted(this, new GetAvailableRunIdsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetAvailableRunIdsAsync(Syrinex.Direct.CaptureServer.Contract.GetAvailableRunIdsRequest request) {
            this.GetAvailableRunIdsAsync(request, null);
        }
        
        /// <remarks/>
        public void GetAvailableRunIdsAsync(Syrinex.Direct.CaptureServer.Contract.GetAvailableRunIdsRequest request, object userState) {
            if ((this.onBeginGetAvailableRunIdsDelegate == null)) {
                this.onBeginGetAvailableRunIdsDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate(this.OnBeginGetAvailableRunIds);
            }
            if ((this.onEndGetAvailableRunIdsDelegate == null)) {
                this.onEndGetAvailableRunIdsDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate(this.OnEndGetAvailableRunIds);
            }
            if ((this.onGetAvailableRunIdsCompletedDelegate == null)) {
                this.onGetAvailableRunIdsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetAvailableRunIdsCompleted);
            }
            base.InvokeAsync(this.onBeginGetAvailableRunIdsDelegate, new object[] {
                        request}, this.onEndGetAvailableRunIdsDelegate, this.onGetAvailableRunIdsCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public Syrinex.Direct.CaptureServer.Contract.GetAvailableForCancelRunIdsResponse GetAvailableForCancelRunIds(Syrinex.Direct.CaptureServer.Contract.GetAvailableForCancelRunIdsRequest request) {
            return base.Channel.GetAvailableForCancelRunIds(request);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetAvailableForCancelRunIds(Syrinex.Direct.CaptureServer.Contract.GetAvailableForCancelRunIdsRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetAvailableForCancelRunIds(request, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Syrinex.Direct.CaptureServer.Contract.GetAvailableForCancelRunIdsResponse EndGetAvailableForCancelRunIds(System.IAsyncResult result) {
            return base.Channel.EndGetAvailableForCancelRunIds(result);
        }
        
        private System.IAsyncResult OnBeginGetAvailableForCancelRunIds(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Syrinex.Direct.CaptureServer.Contract.GetAvailableForCancelRunIdsRequest request = ((Syrinex.Direct.CaptureServer.Contract.GetAvailableForCancelRunIdsRequest)(inValues[0]));
            return this.BeginGetAvailableForCancelRunIds(request, callback, asyncState);
        }
        
        private object[] OnEndGetAvailableForCancelRunIds(System.IAsyncResult result) {
            Syrinex.Direct.CaptureServer.Contract.GetAvailableForCancelRunIdsResponse retVal = this.EndGetAvailableForCancelRunIds(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetAvailableForCancelRunIdsCompleted(object state) {
            if ((this.GetAvailableForCancelRunIdsCompleted != null)) {
                System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetAvailableForCancelRunIdsCompleted(this, new GetAvailableForCancelRunIdsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetAvailableForCancelRunIdsAsync(Syrinex.Direct.CaptureServer.Contract.GetAvailableForCancelRunIdsRequest request) {
            this.GetAvailableForCancelRunIdsAsync(request, null);
        }
        
        /// <remarks/>
        public void GetAvailableForCancelRunIdsAsync(Syrinex.Direct.CaptureServer.Contract.GetAvailableForCancelRunIdsRequest request, object userState) {
            if ((this.onBeginGetAvailableForCancelRunIdsDelegate == null)) {
                this.onBeginGetAvailableForCancelRunIdsDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate(this.OnBeginGetAvailableForCancelRunIds);
            }
            if ((this.onEndGetAvailableForCancelRunIdsDelegate == null)) {
                this.onEndGetAvailableForCancelRunIdsDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate(this.OnEndGetAvailableForCancelRunIds);
            }
            if ((this.onGetAvailableForCancelRunIdsCompletedDelegate == null)) {
                this.onGetAvailableForCancelRunIdsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetAvailableForCancelRunIdsCompleted);
            }
            base.InvokeAsync(this.onBeginGetAvailableForCancelRunIdsDelegate, new object[] {
                        request}, this.onEndGetAvailableForCancelRunIdsDelegate, this.onGetAvailableForCancelRunIdsCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public Syrinex.Direct.CaptureServer.Contract.GetTransmittableCaptureRunsResponse GetTransmittableCaptureRuns(Syrinex.Direct.CaptureServer.Contract.GetTransmittableCaptureRunsRequest request) {
            return base.Channel.GetTransmittableCaptureRuns(request);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetTransmittableCaptureRuns(Syrinex.Direct.CaptureServer.Contract.GetTransmittableCaptureRunsRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetTransmittableCaptureRuns(request, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Syrinex.Direct.CaptureServer.Contract.GetTransmittableCaptureRunsResponse EndGetTransmittableCaptureRuns(System.IAsyncResult result) {
            return base.Channel.EndGetTransmittableCaptureRuns(result);
        }
        
        private System.IAsyncResult OnBeginGetTransmittableCaptureRuns(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Syrinex.Direct.CaptureServer.Contract.GetTransmittableCaptureRunsRequest request = ((Syrinex.Direct.CaptureServer.Contract.GetTransmittableCaptureRunsRequest)(inValues[0]));
            return this.BeginGetTransmittableCaptureRuns(request, callback, asyncState);
        }
        
        private object[] OnEndGetTransmittableCaptureRuns(System.IAsyncResult result) {
            Syrinex.Direct.CaptureServer.Contract.GetTransmittableCaptureRunsResponse retVal = this.EndGetTransmittableCaptureRuns(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetTransmittableCaptureRunsCompleted(object state) {
            if ((this.GetTransmittableCaptureRunsCompleted != null)) {
                System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetTransmittableCaptureRunsCompleted(this, new GetTransmittableCaptureRunsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetTransmittableCaptureRunsAsync(Syrinex.Direct.CaptureServer.Contract.GetTransmittableCaptureRunsRequest request) {
            this.GetTransmittableCaptureRunsAsync(request, null);
        }
        
        /// <remarks/>
        public void GetTransmittableCaptureRunsAsync(Syrinex.Direct.CaptureServer.Contract.GetTransmittableCaptureRunsRequest request, object userState) {
            if ((this.onBeginGetTransmittableCaptureRunsDelegate == null)) {
                this.onBeginGetTransmittableCaptureRunsDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate(this.OnBeginGetTransmittableCaptureRuns);
            }
            if ((this.onEndGetTransmittableCaptureRunsDelegate == null)) {
                this.onEndGetTransmittableCaptureRunsDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate(this.OnEndGetTransmittableCaptureRuns);
            }
            if ((this.onGetTransmittableCaptureRunsCompletedDelegate == null)) {
                this.onGetTransmittableCaptureRunsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetTransmittableCaptureRunsCompleted);
            }
            base.InvokeAsync(this.onBeginGetTransmittableCaptureRunsDelegate, new object[] {
                        request}, this.onEndGetTransmittableCaptureRunsDelegate, this.onGetTransmittableCaptureRunsCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public Syrinex.Direct.CaptureServer.Contract.GetReviewableCaptureRunsResponse GetReviewableCaptureRuns(Syrinex.Direct.CaptureServer.Contract.GetReviewableCaptureRunsRequest request) {
            return base.Channel.GetReviewableCaptureRuns(request);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetReviewableCaptureRuns(Syrinex.Direct.CaptureServer.Contract.GetReviewableCaptureRunsRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetReviewableCaptureRuns(request, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Syrinex.Direct.CaptureServer.Contract.GetReviewableCaptureRunsResponse EndGetReviewableCaptureRuns(System.IAsyncResult result) {
            return base.Channel.EndGetReviewableCaptureRuns(result);
        }
        
        private System.IAsyncResult OnBeginGetReviewableCaptureRuns(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Syrinex.Direct.CaptureServer.Contract.GetReviewableCaptureRunsRequest request = ((Syrinex.Direct.CaptureServer.Contract.GetReviewableCaptureRunsRequest)(inValues[0]));
            return this.BeginGetReviewableCaptureRuns(request, callback, asyncState);
        }
        
        private object[] OnEndGetReviewableCaptureRuns(System.IAsyncResult result) {
            Syrinex.Direct.CaptureServer.Contract.GetReviewableCaptureRunsResponse retVal = this.EndGetReviewableCaptureRuns(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetReviewableCaptureRunsCompleted(object state) {
            if ((this.GetReviewableCaptureRunsCompleted != null)) {
                System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICaptureEngineService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetReviewableCaptureRunsCompleted(this, new GetReviewableCaptureRunsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetReviewableCaptureRunsAsync(Syrinex.Direct.CaptureServer.Contract.GetReviewableCaptureRunsRequest request) {
            this.GetReviewableCaptureRunsAsync(request, null);
        }
        
        /// <remarks/>
        public void GetReviewableCaptureRunsAsync(Syrinex.Direct.CaptureServer.Contract.GetReviewableCaptureRunsRequest request, object userState) {
            if ((this.onBeginGetReviewableCaptureRunsDelegate == null)) {
                this.onBeginGetReviewableCaptureRunsDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.BeginOperationDelegate(this.OnBeginGetReviewableCaptureRuns);
            }
            if ((this.onEndGetReviewableCaptureRunsDelegate == null)) {
                this.onEndGetReviewableCaptureRunsDelegate = new System.ServiceModel.ClientBase<ICaptureEngineService>.EndOperationDelegate(this.OnEndGetReviewableCaptureRuns);
            }
            if ((this.onGetReviewableCaptureRunsCompletedDelegate == null)) {
                this.onGetReviewableCaptureRunsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetReviewableCaptureRunsCompleted);
            }
            base.InvokeAsync(this.onBeginGetReviewableCaptureRunsDelegate, new object[] {
                        request}, this.onEndGetReviewableCaptureRunsDelegate, this.onGetReviewableCaptureRunsCompletedDelegate, userState);
        }
    }
}
