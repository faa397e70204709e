namespace Syrinex.Direct.Branch.CaptureEngineSoap {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="CaptureEngineSoap", Namespace="http://schemas.example/direct/captureengine/05/2012")]
    public class CaptureEngine : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback RegisterClientOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetBranchConfigurationOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateRequiredOperationCompleted;
        
        private System.Threading.SendOrPostCallback SubmitEndOfDayOperationCompleted;
        
        private System.Threading.SendOrPostCallback CheckEndOfDaySubmittedOperationCompleted;
        
        private System.Threading.SendOrPostCallback LockCaptureRunOperationCompleted;
        
        private System.Threading.SendOrPostCallback PingOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateCaptureRunOperationCompleted;
        
        private System.Threading.SendOrPostCallback SubmitMessageOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetTicketOperationCompleted;
        
        private System.Threading.SendOrPostCallback CloseTransmissionOperationCompleted;
        
        private System.Threading.SendOrPostCallback TransmitItemsOperationCompleted;
        
        private System.Threading.SendOrPostCallback TransmitRunOperationCompleted;
        
        private System.Threading.SendOrPostCallback SubmitCaptureRunOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateItemCancelOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateGroupCancelOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateRunCancelOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetItemAnalysisOperationCompleted;
        
        private System.Threading.SendOrPostCallback RegisterRunOperationCompleted;
        
        private System.Threading.SendOrPostCallback RegisterImagesOperationCompleted;
        
        private System.Threading.SendOrPostCallback RegisterImagesAndAnalyzeOperationCompleted;
        
        private System.Threading.SendOrPostCallback PerformRiskReviewOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCaptureRunXmlFromGuidOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetItemRunIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetGroupRunIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetImageBytesOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAvailableRunIdsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAvailableForCancelRunIdsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetTransmittableCaptureRunsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetReviewableCaptureRunsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetReviewableCaptureRunsInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetConfigurationZipOperationCompleted;
        
        private System.Threading.SendOrPostCallback ValidateCredentialsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetEmailOperationCompleted;
        
        private System.Threading.SendOrPostCallback AddEmailNotificationForResetAndChangePwordOperationCompleted;
        
        private System.Threading.SendOrPostCallback HasDefaultBranchOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetBranchForUserOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetUserInstitutionOperationCompleted;
        
        private System.Threading.SendOrPostCallback ChangeUserPasswordOperationCompleted;
        
        private System.Threading.SendOrPostCallback ClearOperationCompleted;
        
        private System.Threading.SendOrPostCallback ExecuteReportOperationCompleted;
        
        private System.Threading.SendOrPostCallback ExecuteSubReportOperationCompleted;
        
        private System.Threading.SendOrPostCallback MarkRunsForUploadOperationCompleted;
        
        private System.Threading.SendOrPostCallback IsUpdateAvailableOperationCompleted;
        
        private System.Threading.SendOrPostCallback IsVersionCompatibleOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetMessagesCountOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetMessagesOperationCompleted;
        
        private System.Threading.SendOrPostCallback ExtractRunOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAnalysisOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetGatewayItemOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateUserOperationCompleted;
        
        private System.Threading.SendOrPostCallback ChangeUserPasswordEnhancedOperationCompleted;
        
        private System.Threading.SendOrPostCallback StartCarProcessOperationCompleted;
        
        private System.Threading.SendOrPostCallback GeneratePasswordOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        public CaptureEngine() {
            this.Url = global::Syrinex.Direct.Branch.Properties.Settings.Default.Syrinex_Direct_Branch_CaptureEngineSoap_CaptureEngine;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public new string Url {
            get {
                return base.Url;
            }
            set {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public event RegisterClientCompletedEventHandler RegisterClientCompleted;
        
        public event GetBranchConfigurationCompletedEventHandler GetBranchConfigurationCompleted;
        
        public event UpdateRequiredCompletedEventHandler UpdateRequiredCompleted;
        
        public event SubmitEndOfDayCompletedEventHandler SubmitEndOfDayCompleted;
        
        public event CheckEndOfDaySubmittedCompletedEventHandler CheckEndOfDaySubmittedCompleted;
        
        public event LockCaptureRunCompletedEventHandler LockCaptureRunCompleted;
        
        public event PingCompletedEventHandler PingCompleted;
        
        public event UpdateCaptureRunCompletedEventHandler UpdateCaptureRunCompleted;
        
        public event SubmitMessageCompletedEventHandler SubmitMessageCompleted;
        
        public event GetTicketCompletedEventHandler GetTicketCompleted;
        
        public event CloseTransmissionCompletedEventHandler CloseTransmissionCompleted;
        
        public event TransmitItemsCompletedEventHandler TransmitItemsCompleted;
        
        public event TransmitRunCompletedEventHandler TransmitRunCompleted;
        
        public event SubmitCaptureRunCompletedEventHandler SubmitCaptureRunCompleted;
        
        public event UpdateItemCancelCompletedEventHandler UpdateItemCancelCompleted;
        
        public event UpdateGroupCancelCompletedEventHandler UpdateGroupCancelCompleted;
        
        public event UpdateRunCancelCompletedEventHandler UpdateRunCancelCompleted;
        
        public event GetItemAnalysisCompletedEventHandler GetItemAnalysisCompleted;
        
        public event RegisterRunCompletedEventHandler RegisterRunCompleted;
        
        public event RegisterImagesCompletedEventHandler RegisterImagesCompleted;
        
        public event RegisterImagesAndAnalyzeCompletedEventHandler RegisterImagesAndAnalyzeCompleted;
        
        public event PerformRiskReviewCompletedEventHandler PerformRiskReviewCompleted;
        
        public event GetCaptureRunXmlFromGuidCompletedEventHandler GetCaptureRunXmlFromGuidCompleted;
        
        public event GetItemRunIdCompletedEventHandler GetItemRunIdCompleted;
        
        public event GetGroupRunIdCompletedEventHandler GetGroupRunIdCompleted;
        
        public event GetImageBytesCompletedEventHandler GetImageBytesCompleted;
        
        public event GetAvailableRunIdsCompletedEventHandler GetAvailableRunIdsCompleted;
        
        public event GetAvailableForCancelRunIdsCompletedEventHandler GetAvailableForCancelRunIdsCompleted;
        
        public event GetTransmittableCaptureRunsCompletedEventHandler GetTransmittableCaptureRunsCompleted;
        
        public event GetReviewableCaptureRunsCompletedEventHandler GetReviewableCaptureRunsCompleted;
        
        public event GetReviewableCaptureRunsInfoCompletedEventHandler GetReviewableCaptureRunsInfoCompleted;
        
        public event GetConfigurationZipCompletedEventHandler GetConfigurationZipCompleted;
        
        public event ValidateCredentialsCompletedEventHandler ValidateCredentialsCompleted;
        
        public event GetEmailCompletedEventHandler GetEmailCompleted;
        
        public event AddEmailNotificationForResetAndChangePwordCompletedEventHandler AddEmailNotificationForResetAndChangePwordCompleted;
        
        public event HasDefaultBranchCompletedEventHandler HasDefaultBranchCompleted;
        
        public event SetBranchForUserCompletedEventHandler SetBranchForUserCompleted;
        
        public event GetUserInstitutionCompletedEventHandler GetUserInstitutionCompleted;
        
        public event ChangeUserPasswordCompletedEventHandler ChangeUserPasswordCompleted;
        
        public event ClearCompletedEventHandler ClearCompleted;
        
        public event ExecuteReportCompletedEventHandler ExecuteReportCompleted;
        
        public event ExecuteSubReportCompletedEventHandler ExecuteSubReportCompleted;
        
        public event MarkRunsForUploadCompletedEventHandler MarkRunsForUploadCompleted;
        
        public event IsUpdateAvailableCompletedEventHandler IsUpdateAvailableCompleted;
        
        public event IsVersionCompatibleCompletedEventHandler IsVersionCompatibleCompleted;
        
        public event GetMessagesCountCompletedEventHandler GetMessagesCountCompleted;
        
        public event GetMessagesCompletedEventHandler GetMessagesCompleted;
        
        public event ExtractRunCompletedEventHandler ExtractRunCompleted;
        
        public event GetAnalysisCompletedEventHandler GetAnalysisCompleted;
        
        public event GetGatewayItemCompletedEventHandler GetGatewayItemCompleted;
        
        public event StartCarProcessCompletedEventHandler StartCarProcessCompleted;
        
        public event CreateUserCompletedEventHandler CreateUserCompleted;
        
        public event GeneratePasswordCompletedEventHandler GeneratePasswordCompleted;
        
        public event ChangeUserPasswordEnhancedCompletedEventHandler ChangeUserPasswordEnhancedCompleted;
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.example/direct/captureengine/05/2012/RegisterClient", RequestNamespace="http://schemas.example/direct/captureengine/05/2012", ResponseNamespace="http://schemas.example/direct/captureengine/05/2012", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Syrinex.Direct.CaptureServer.Contract.RegisterClientResponse RegisterClient(Syrinex.Direct.CaptureServer.Contract.RegisterClientRequest request) {
            object[] results = this.Invoke("RegisterClient", new object[] {
                        request});
            return ((Syrinex.Direct.CaptureServer.Contract.RegisterClientResponse)(results[0]));
        }
        
        public void RegisterClientAsync(Syrinex.Direct.CaptureServer.Contract.RegisterClientRequest request) {
            this.RegisterClientAsync(request, null);
        }
        
        public void RegisterClientAsync(Syrinex.Direct.CaptureServer.Contract.RegisterClientRequest request, object userState) {
            if ((this.RegisterClientOperationCompleted == null)) {
                this.RegisterClientOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRegisterClientOperationCompleted);
            }
            this.InvokeAsync("RegisterClient", new object[] {
                        request}, this.RegisterClientOperationCompleted, userState);
        }
        
        private void OnRegisterClientOperationCompleted(object arg) {
            if ((this.RegisterClientCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RegisterClientCompleted(this, new RegisterClientCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.example/direct/captureengine/05/2012/GetBranchConfiguration", RequestNamespace="http://schemas.example/direct/captureengine/05/2012", ResponseNamespace="http://schemas.example/direct/captureengine/05/2012", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Syrinex.Direct.CaptureServer.Contract.GetBranchConfigurationResponse GetBranchConfiguration(Syrinex.Direct.CaptureServer.Contract.GetBranchConfigurationRequest request) {
            object[] results = this.Invoke("GetBranchConfiguration", new object[] {
                        request});
            return ((Syrinex.Direct.CaptureServer.Contract.GetBranchConfigurationResponse)(results[0]));
        }
        
        public void GetBranchConfigurationAsync(Syrinex.Direct.CaptureServer.Contract.GetBranchConfigurationRequest request) {
            this.GetBranchConfigurationAsync(request, null);
        }
        
        public void GetBranchConfigurationAsync(Syrinex.Direct.CaptureServer.Contract.GetBranchConfigurationRequest request, object userState) {
            if ((this.GetBranchConfigurationOperationCompleted == null)) {
                this.GetBranchConfigurationOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetBranchConfigurationOperationCompleted);
            }
            this.InvokeAsync("GetBranchConfiguration", new object[] {
                        request}, this.GetBranchConfigurationOperationCompleted, userState);
        }
        
        private void OnGetBranchConfigurationOperationCompleted(object arg) {
            if ((this.GetBranchConfigurationCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetBranchConfigurationCompleted(this, new GetBranchConfigurationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.example/direct/captureengine/05/2012/UpdateRequired", RequestNamespace="http://schemas.example/direct/captureengine/05/2012", ResponseNamespace="http://schemas.example/direct/captureengine/05/2012", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Syrinex.Direct.CaptureServer.Contract.UpdateRequiredResponse UpdateRequired(Syrinex.Direct.CaptureServer.Contract.UpdateRequiredRequest request) {
            object[] results = this.Invoke("UpdateRequired", new object[] {
                        request});
            return ((Syrinex.Direct.CaptureServer.Contract.UpdateRequiredResponse)(results[0]));
        }
        
        public void UpdateRequiredAsync(Syrinex.Direct.CaptureServer.Contract.UpdateRequiredRequest request) {
            this.UpdateRequiredAsync(request, null);
        }
        
        public void UpdateRequiredAsync(Syrinex.Direct.CaptureServer.Contract.UpdateRequiredRequest request, object userState) {
            if ((this.UpdateRequiredOperationCompleted == null)) {
                this.UpdateRequiredOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateRequiredOperationCompleted);
            }
            this.InvokeAsync("UpdateRequired", new object[] {
                        request}, this.UpdateRequiredOperationCompleted, userState);
        }
        
        private void OnUpdateRequiredOperationCompleted(object arg) {
            if ((this.UpdateRequiredCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateRequiredCompleted(this, new UpdateRequiredCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.example/direct/captureengine/05/2012/SubmitEndOfDay", RequestNamespace="http://schemas.example/direct/captureengine/05/2012", ResponseNamespace="http://schemas.example/direct/captureengine/05/2012", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Syrinex.Direct.CaptureServer.Contract.SubmitEndOfDayResponse SubmitEndOfDay(Syrinex.Direct.CaptureServer.Contract.SubmitEndOfDayRequest request) {
            object[] results = this.Invoke("SubmitEndOfDay", new object[] {
                        request});
            return ((Syrinex.Direct.CaptureServer.Contract.SubmitEndOfDayResponse)(results[0]));
        }
        
        public void SubmitEndOfDayAsync(Syrinex.Direct.CaptureServer.Contract.SubmitEndOfDayRequest request) {
            this.SubmitEndOfDayAsync(request, null);
        }
        
        public void SubmitEndOfDayAsync(Syrinex.Direct.CaptureServer.Contract.SubmitEndOfDayRequest request, object userState) {
            if ((this.SubmitEndOfDayOperationCompleted == null)) {
                this.SubmitEndOfDayOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSubmitEndOfDayOperationCompleted);
            }
            this.InvokeAsync("SubmitEndOfDay", new object[] {
                        request}, this.SubmitEndOfDayOperationCompleted, userState);
        }
        
        private void OnSubmitEndOfDayOperationCompleted(object arg) {
            if ((this.SubmitEndOfDayCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SubmitEndOfDayCompleted(this, new SubmitEndOfDayCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.example/direct/captureengine/05/2012/CheckEndOfDaySubmitted", RequestNamespace="http://schemas.example/direct/captureengine/05/2012", ResponseNamespace="http://schemas.example/direct/captureengine/05/2012", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Syrinex.Direct.CaptureServer.Contract.CheckEndOfDaySubmittedResponse CheckEndOfDaySubmitted(Syrinex.Direct.CaptureServer.Contract.CheckEndOfDaySubmittedRequest request) {
            object[] results = this.Invoke("CheckEndOfDaySubmitted", new object[] {
                        request});
            return ((Syrinex.Direct.CaptureServer.Contract.CheckEndOfDaySubmittedResponse)(results[0]));
        }
        
        public void CheckEndOfDaySubmittedAsync(Syrinex.Direct.CaptureServer.Contract.CheckEndOfDaySubmittedRequest request) {
            this.CheckEndOfDaySubmittedAsync(request, null);
        }
        
        public void CheckEndOfDaySubmittedAsync(Syrinex.Direct.CaptureServer.Contract.CheckEndOfDaySubmittedRequest request, object userState) {
            if ((this.CheckEndOfDaySubmittedOperationCompleted == null)) {
                this.CheckEndOfDaySubmittedOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCheckEndOfDaySubmittedOperationCompleted);
            }
            this.InvokeAsync("CheckEndOfDaySubmitted", new object[] {
                        request}, this.CheckEndOfDaySubmittedOperationCompleted, userState);
        }
        
        private void OnCheckEndOfDaySubmittedOperationCompleted(object arg) {
            if ((this.CheckEndOfDaySubmittedCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CheckEndOfDaySubmittedCompleted(this, new CheckEndOfDaySubmittedCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.example/direct/captureengine/05/2012/LockCaptureRun", RequestNamespace="http://schemas.example/direct/captureengine/05/2012", ResponseNamespace="http://schemas.example/direct/captureengine/05/2012", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Syrinex.Direct.CaptureServer.Contract.LockCaptureRunResponse LockCaptureRun(Syrinex.Direct.CaptureServer.Contract.LockCaptureRunRequest request) {
            object[] results = this.Invoke("LockCaptureRun", new object[] {
                        request});
            return ((Syrinex.Direct.CaptureServer.Contract.LockCaptureRunResponse)(results[0]));
        }
        
        public void LockCaptureRunAsync(Syrinex.Direct.CaptureServer.Contract.LockCaptureRunRequest request) {
            this.LockCaptureRunAsync(request, null);
        }
        
        public void LockCaptureRunAsync(Syrinex.Direct.CaptureServer.Contract.LockCaptureRunRequest request, object userState) {
            if ((this.LockCaptureRunOperationCompleted == null)) {
                this.LockCaptureRunOperationCompleted = new System.Threading.SendOrPostCallback(this.OnLockCaptureRunOperationCompleted);
            }
            this.InvokeAsync("LockCaptureRun", new object[] {
                        request}, this.LockCaptureRunOperationCompleted, userState);
        }
        
        private void OnLockCaptureRunOperationCompleted(object arg) {
            if ((this.LockCaptureRunCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.LockCaptureRunCompleted(this, new LockCaptureRunCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.example/direct/captureengine/05/2012/Ping", RequestNamespace="http://schemas.example/direct/captureengine/05/2012", ResponseNamespace="http://schemas.example/direct/captureengine/05/2012", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool Ping() {
            object[] results = this.Invoke("Ping", new object[0]);
            return ((bool)(results[0]));
        }
        
        public void PingAsync() {
            this.PingAsync(null);
        }
        
        public void PingAsync(object userState) {
            if ((this.PingOperationCompleted == null)) {
                this.PingOperationCompleted = new System.Threading.SendOrPostCallback(this.OnPingOperationCompleted);
            }
            this.InvokeAsync("Ping", new object[0], this.PingOperationCompleted, userState);
        }
        
        private void OnPingOperationCompleted(object arg) {
            if ((this.PingCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.PingCompleted(this, new PingCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.example/direct/captureengine/05/2012/UpdateCaptureRun", RequestNamespace="http://schemas.example/direct/captureengine/05/2012", ResponseNamespace="http://schemas.example/direct/captureengine/05/2012", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Syrinex.Direct.CaptureServer.Contract.UpdateCaptureRunResponse UpdateCaptureRun(Syrinex.Direct.CaptureServer.Contract.UpdateCaptureRunRequest request) {
            object[] results = this.Invoke("UpdateCaptureRun", new object[] {
                        request});
            return ((Syrinex.Direct.CaptureServer.Contract.UpdateCaptureRunResponse)(results[0]));
        }
        
        public void UpdateCaptureRunAsync(Syrinex.Direct.CaptureServer.Contract.UpdateCaptureRunRequest request) {
            this.UpdateCaptureRunAsync(request, null);
        }
        
        public void UpdateCaptureRunAsync(Syrinex.Direct.CaptureServer.Contract.UpdateCaptureRunRequest request, object userState) {
            if ((this.UpdateCaptureRunOperationCompleted == null)) {
                this.UpdateCaptureRunOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateCaptureRunOperationCompleted);
            }
            this.InvokeAsync("UpdateCaptureRun", new object[] {
                        request}, this.UpdateCaptureRunOperationCompleted, userState);
        }
        
        private void OnUpdateCaptureRunOperationCompleted(object arg) {
            if ((this.UpdateCaptureRunCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateCaptureRunCompleted(this, new UpdateCaptureRunCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.example/direct/captureengine/05/2012/SubmitMessage", RequestNamespace="http://schemas.example/direct/captureengine/05/2012", ResponseNamespace="http://schemas.example/direct/captureengine/05/2012", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Syrinex.Direct.CaptureServer.Contract.SubmitMessageResponse SubmitMessage(Syrinex.Direct.CaptureServer.Contract.SubmitMessageRequest request) {
            object[] results = this.Invoke("SubmitMessage", new object[] {
                        request});
            return ((Syrinex.Direct.CaptureServer.Contract.SubmitMessageResponse)(results[0]));
        }
        
        public void SubmitMessageAsync(Syrinex.Direct.CaptureServer.Contract.SubmitMessageRequest request) {
            this.SubmitMessageAsync(request, null);
        }
        
        public void SubmitMessageAsync(Syrinex.Direct.CaptureServer.Contract.SubmitMessageRequest request, object userState) {
            if ((this.SubmitMessageOperationCompleted == null)) {
                this.SubmitMessageOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSubmitMessageOperationCompleted);
            }
            this.InvokeAsync("SubmitMessage", new object[] {
                        request}, this.SubmitMessageOperationCompleted, userState);
        }
        
        private void OnSubmitMessageOperationCompleted(object arg) {
            if ((this.SubmitMessageCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SubmitMessageCompleted(this, new SubmitMessageCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.example/direct/captureengine/05/2012/GetTicket", RequestNamespace="http://schemas.example/direct/captureengine/05/2012", ResponseNamespace="http://schemas.example/direct/captureengine/05/2012", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Syrinex.Direct.CaptureServer.Contract.GetTicketResponse GetTicket(Syrinex.Direct.CaptureServer.Contract.GetTicketRequest request) {
            object[] results = this.Invoke("GetTicket", new object[] {
                        request});
            return ((Syrinex.Direct.CaptureServer.Contract.GetTicketResponse)(results[0]));
        }
        
        public void GetTicketAsync(Syrinex.Direct.CaptureServer.Contract.GetTicketRequest request) {
            this.GetTicketAsync(request, null);
        }
        
        public void GetTicketAsync(Syrinex.Direct.CaptureServer.Contract.GetTicketRequest request, object userState) {
            if ((this.GetTicketOperationCompleted == null)) {
                this.GetTicketOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetTicketOperationCompleted);
            }
            this.InvokeAsync("GetTicket", new object[] {
                        request}, this.GetTicketOperationCompleted, userState);
        }
        
        private void OnGetTicketOperationCompleted(object arg) {
            if ((this.GetTicketCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetTicketCompleted(this, new GetTicketCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.example/direct/captureengine/05/2012/CloseTransmission", RequestNamespace="http://schemas.example/direct/captureengine/05/2012", ResponseNamespace="http://schemas.example/direct/captureengine/05/2012", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Syrinex.Direct.CaptureServer.Contract.CloseTransmissionResponse CloseTransmission(Syrinex.Direct.CaptureServer.Contract.CloseTransmissionRequest request) {
            object[] results = this.Invoke("CloseTransmission", new object[] {
                        request});
            return ((Syrinex.Direct.CaptureServer.Contract.CloseTransmissionResponse)(results[0]));
        }
        
        public void CloseTransmissionAsync(Syrinex.Direct.CaptureServer.Contract.CloseTransmissionRequest request) {
            this.CloseTransmissionAsync(request, null);
        }
        
        public void CloseTransmissionAsync(Syrinex.Direct.CaptureServer.Contract.CloseTransmissionRequest request, object userState) {
            if ((this.CloseTransmissionOperationCompleted == null)) {
                this.CloseTransmissionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCloseTransmissionOperationCompleted);
            }
            this.InvokeAsync("CloseTransmission", new object[] {
                        request}, this.CloseTransmissionOperationCompleted, userState);
        }
        
        private void OnCloseTransmissionOperationCompleted(object arg) {
            if ((this.CloseTransmissionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CloseTransmissionCompleted(this, new CloseTransmissionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.example/direct/captureengine/05/2012/TransmitItems", RequestNamespace="http://schemas.example/direct/captureengine/05/2012", ResponseNamespace="http://schemas.example/direct/captureengine/05/2012", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Syrinex.Direct.CaptureServer.Contract.TransmitItemResponse TransmitItems(Syrinex.Direct.CaptureServer.Contract.TransmitItemRequest request) {
            object[] results = this.Invoke("TransmitItems", new object[] {
                        request});
            return ((Syrinex.Direct.CaptureServer.Contract.TransmitItemResponse)(results[0]));
        }
        
        public void TransmitItemsAsync(Syrinex.Direct.CaptureServer.Contract.TransmitItemRequest request) {
            this.TransmitItemsAsync(request, null);
        }
        
        public void TransmitItemsAsync(Syrinex.Direct.CaptureServer.Contract.TransmitItemRequest request, object userState) {
            if ((this.TransmitItemsOperationCompleted == null)) {
                this.TransmitItemsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnTransmitItemsOperationCompleted);
            }
            this.InvokeAsync("TransmitItems", new object[] {
                        request}, this.TransmitItemsOperationCompleted, userState);
        }
        
        private void OnTransmitItemsOperationCompleted(object arg) {
            if ((this.TransmitItemsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.TransmitItemsCompleted(this, new TransmitItemsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.example/direct/captureengine/05/2012/TransmitRun", RequestNamespace="http://schemas.example/direct/captureengine/05/2012", ResponseNamespace="http://schemas.example/direct/captureengine/05/2012", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Syrinex.Direct.CaptureServer.Contract.TransmitRunResponse TransmitRun(Syrinex.Direct.CaptureServer.Contract.TransmitRunRequest request) {
            object[] results = this.Invoke("TransmitRun", new object[] {
                        request});
            return ((Syrinex.Direct.CaptureServer.Contract.TransmitRunResponse)(results[0]));
        }
        
        public void TransmitRunAsync(Syrinex.Direct.CaptureServer.Contract.TransmitRunRequest request) {
            this.TransmitRunAsync(request, null);
        }
        
        public void TransmitRunAsync(Syrinex.Direct.CaptureServer.Contract.TransmitRunRequest request, object userState) {
            if ((this.TransmitRunOperationCompleted == null)) {
                this.TransmitRunOperationCompleted = new System.Threading.SendOrPostCallback(this.OnTransmitRunOperationCompleted);
            }
            this.InvokeAsync("TransmitRun", new object[] {
                        request}, this.TransmitRunOperationCompleted, userState);
        }
        
        private void OnTransmitRunOperationCompleted(object arg) {
            if ((this.TransmitRunCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.TransmitRunCompleted(this, new TransmitRunCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.example/direct/captureengine/05/2012/SubmitCaptureRun", RequestNamespace="http://schemas.example/direct/captureengine/05/2012", ResponseNamespace="http://schemas.example/direct/captureengine/05/2012", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Syrinex.Direct.CaptureServer.Contract.SubmitCaptureRunResponse SubmitCaptureRun(Syrinex.Direct.CaptureServer.Contract.SubmitCaptureRunRequest request) {
            object[] results = this.Invoke("SubmitCaptureRun", new object[] {
                        request});
            return ((Syrinex.Direct.CaptureServer.Contract.SubmitCaptureRunResponse)(results[0]));
        }
        
        public void SubmitCaptureRunAsync(Syrinex.Direct.CaptureServer.Contract.SubmitCaptureRunRequest request) {
            this.SubmitCaptureRunAsync(request, null);
        }
        
        public void SubmitCaptureRunAsync(Syrinex.Direct.CaptureServer.Contract.SubmitCaptureRunRequest request, object userState) {
            if ((this.SubmitCaptureRunOperationCompleted == null)) {
                this.SubmitCaptureRunOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSubmitCaptureRunOperationCompleted);
            }
            this.InvokeAsync("SubmitCaptureRun", new object[] {
                        request}, this.SubmitCaptureRunOperationCompleted, userState);
        }
        
        private void OnSubmitCaptureRunOperationCompleted(object arg) {
            if ((this.SubmitCaptureRunCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SubmitCaptureRunCompleted(this, new SubmitCaptureRunCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.example/direct/captureengine/05/2012/UpdateItemCancel", RequestNamespace="http://schemas.example/direct/captureengine/05/2012", ResponseNamespace="http://schemas.example/direct/captureengine/05/2012", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Syrinex.Direct.CaptureServer.Contract.UpdateItemCancelResponse UpdateItemCancel(Syrinex.Direct.CaptureServer.Contract.UpdateItemCancelRequest request) {
            object[] results = this.Invoke("UpdateItemCancel", new object[] {
                        request});
            return ((Syrinex.Direct.CaptureServer.Contract.UpdateItemCancelResponse)(results[0]));
        }
        
        public void UpdateItemCancelAsync(Syrinex.Direct.CaptureServer.Contract.UpdateItemCancelRequest request) {
            this.UpdateItemCancelAsync(request, null);
        }
        
        public void UpdateItemCancelAsync(Syrinex.Direct.CaptureServer.Contract.UpdateItemCancelRequest request, object userState) {
            if ((this.UpdateItemCancelOperationCompleted == null)) {
                this.UpdateItemCancelOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateItemCancelOperationCompleted);
            }
            this.InvokeAsync("UpdateItemCancel", new object[] {
                        request}, this.UpdateItemCancelOperationCompleted, userState);
        }
        
        private void OnUpdateItemCancelOperationCompleted(object arg) {
            if ((this.UpdateItemCancelCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateItemCancelCompleted(this, new UpdateItemCancelCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.example/direct/captureengine/05/2012/UpdateGroupCancel", RequestNamespace="http://schemas.example/direct/captureengine/05/2012", ResponseNamespace="http://schemas.example/direct/captureengine/05/2012", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Syrinex.Direct.CaptureServer.Contract.UpdateGroupCancelResponse UpdateGroupCancel(Syrinex.Direct.CaptureServer.Contract.UpdateGroupCancelRequest request) {
            object[] results = this.Invoke("UpdateGroupCancel", new object[] {
                        request});
            return ((Syrinex.Direct.CaptureServer.Contract.UpdateGroupCancelResponse)(results[0]));
        }
        
        public void UpdateGroupCancelAsync(Syrinex.Direct.CaptureServer.Contract.UpdateGroupCancelRequest request) {
            this.UpdateGroupCancelAsync(request, null);
        }
        
        public void UpdateGroupCancelAsync(Syrinex.Direct.CaptureServer.Contract.UpdateGroupCancelRequest request, object userState) {
            if ((this.UpdateGroupCancelOperationCompleted == null)) {
                this.UpdateGroupCancelOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateGroupCancelOperationCompleted);
            }
            this.InvokeAsync("UpdateGroupCancel", new object[] {
                        request}, this.UpdateGroupCancelOperationCompleted, userState);
        }
        
        private void OnUpdateGroupCancelOperationCompleted(object arg) {
            if ((this.UpdateGroupCancelCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateGroupCancelCompleted(this, new UpdateGroupCancelCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.example/direct/captureengine/05/2012/UpdateRunCancel", RequestNamespace="http://schemas.example/direct/captureengine/05/2012", ResponseNamespace="http://schemas.example/direct/captureengine/05/2012", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Syrinex.Direct.CaptureServer.Contract.UpdateRunCancelResponse UpdateRunCancel(Syrinex.Direct.CaptureServer.Contract.UpdateRunCancelRequest request) {
            object[] results = this.Invoke("UpdateRunCancel", new object[] {
                        request});
            return ((Syrinex.Direct.CaptureServer.Contract.UpdateRunCancelResponse)(results[0]));
        }
        
        public void UpdateRunCancelAsync(Syrinex.Direct.CaptureServer.Contract.UpdateRunCancelRequest request) {
            this.UpdateRunCancelAsync(request, null);
        }
        
        public void UpdateRunCancelAsync(Syrinex.Direct.CaptureServer.Contract.UpdateRunCancelRequest request, object userState) {
            if ((this.UpdateRunCancelOperationCompleted == null)) {
                this.UpdateRunCancelOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateRunCancelOperationCompleted);
            }
            this.InvokeAsync("UpdateRunCancel", new object[] {
                        request}, this.UpdateRunCancelOperationCompleted, userState);
        }
        
        private void OnUpdateRunCancelOperationCompleted(object arg) {
            if ((this.UpdateRunCancelCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateRunCancelCompleted(this, new UpdateRunCancelCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.example/direct/captureengine/05/2012/GetItemAnalysis", RequestNamespace="http://schemas.example/direct/captureengine/05/2012", ResponseNamespace="http://schemas.example/direct/captureengine/05/2012", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Syrinex.Direct.CaptureServer.Contract.GetItemAnalysisResponse GetItemAnalysis(Syrinex.Direct.CaptureServer.Contract.GetItemAnalysisRequest request) {
            object[] results = this.Invoke("GetItemAnalysis", new object[] {
                        request});
            return ((Syrinex.Direct.CaptureServer.Contract.GetItemAnalysisResponse)(results[0]));
        }
        
        public void GetItemAnalysisAsync(Syrinex.Direct.CaptureServer.Contract.GetItemAnalysisRequest request) {
            this.GetItemAnalysisAsync(request, null);
        }
        
        public void GetItemAnalysisAsync(Syrinex.Direct.CaptureServer.Contract.GetItemAnalysisRequest request, object userState) {
            if ((this.GetItemAnalysisOperationCompleted == null)) {
                this.GetItemAnalysisOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetItemAnalysisOperationCompleted);
            }
            this.InvokeAsync("GetItemAnalysis", new object[] {
                        request}, this.GetItemAnalysisOperationCompleted, userState);
        }
        
        private void OnGetItemAnalysisOperationCompleted(object arg) {
            if ((this.GetItemAnalysisCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetItemAnalysisCompleted(this, new GetItemAnalysisCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.example/direct/captureengine/05/2012/RegisterRun", RequestNamespace="http://schemas.example/direct/captureengine/05/2012", ResponseNamespace="http://schemas.example/direct/captureengine/05/2012", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Syrinex.Direct.CaptureServer.Contract.RegisterRunResponse RegisterRun(Syrinex.Direct.CaptureServer.Contract.RegisterRunRequest request) {
            object[] results = this.Invoke("RegisterRun", new object[] {
                        request});
            return ((Syrinex.Direct.CaptureServer.Contract.RegisterRunResponse)(results[0]));
        }
        
        public void RegisterRunAsync(Syrinex.Direct.CaptureServer.Contract.RegisterRunRequest request) {
            this.RegisterRunAsync(request, null);
        }
        
        public void RegisterRunAsync(Syrinex.Direct.CaptureServer.Contract.RegisterRunRequest request, object userState) {
            if ((this.RegisterRunOperationCompleted == null)) {
                this.RegisterRunOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRegisterRunOperationCompleted);
            }
            this.InvokeAsync("RegisterRun", new object[] {
                        request}, this.RegisterRunOperationCompleted, userState);
        }
        
        private void OnRegisterRunOperationCompleted(object arg) {
            if ((this.RegisterRunCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RegisterRunCompleted(this, new RegisterRunCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.example/direct/captureengine/05/2012/RegisterImages", RequestNamespace="http://schemas.example/direct/captureengine/05/2012", ResponseNamespace="http://schemas.example/direct/captureengine/05/2012", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Syrinex.Direct.CaptureServer.Contract.RegisterImagesResponse RegisterImages(Syrinex.Direct.CaptureServer.Contract.RegisterImagesRequest request) {
            object[] results = this.Invoke("RegisterImages", new object[] {
                        request});
            return ((Syrinex.Direct.CaptureServer.Contract.RegisterImagesResponse)(results[0]));
        }
        
        public void RegisterImagesAsync(Syrinex.Direct.CaptureServer.Contract.RegisterImagesRequest request) {
            this.RegisterImagesAsync(request, null);
        }
        
        public void RegisterImagesAsync(Syrinex.Direct.CaptureServer.Contract.RegisterImagesRequest request, object userState) {
            if ((this.RegisterImagesOperationCompleted == null)) {
                this.RegisterImagesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRegisterImagesOperationCompleted);
            }
            this.InvokeAsync("RegisterImages", new object[] {
                        request}, this.RegisterImagesOperationCompleted, userState);
        }
        
        private void OnRegisterImagesOperationCompleted(object arg) {
            if ((this.RegisterImagesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RegisterImagesCompleted(this, new RegisterImagesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.example/direct/captureengine/05/2012/RegisterImagesAndAnalyze", RequestNamespace="http://schemas.example/direct/captureengine/05/2012", ResponseNamespace="http://schemas.example/direct/captureengine/05/2012", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Syrinex.Direct.CaptureServer.Contract.RegisterImagesAndAnalyzeResponse RegisterImagesAndAnalyze(Syrinex.Direct.CaptureServer.Contract.RegisterImagesAndAnalyzeRequest request) {
            object[] results = this.Invoke("RegisterImagesAndAnalyze", new object[] {
                        request});
            return ((Syrinex.Direct.CaptureServer.Contract.RegisterImagesAndAnalyzeResponse)(results[0]));
        }
        
        public void RegisterImagesAndAnalyzeAsync(Syrinex.Direct.CaptureServer.Contract.RegisterImagesAndAnalyzeRequest request) {
            this.RegisterImagesAndAnalyzeAsync(request, null);
        }
        
        public void RegisterImagesAndAnalyzeAsync(Syrinex.Direct.CaptureServer.Contract.RegisterImagesAndAnalyzeRequest request, object userState) {
            if ((this.RegisterImagesAndAnalyzeOperationCompleted == null)) {
                this.RegisterImagesAndAnalyzeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRegisterImagesAndAnalyzeOperationCompleted);
            }
            this.InvokeAsync("RegisterImagesAndAnalyze", new object[] {
                        request}, this.RegisterImagesAndAnalyzeOperationCompleted, userState);
        }
        
        private void OnRegisterImagesAndAnalyzeOperationCompleted(object arg) {
            if ((this.RegisterImagesAndAnalyzeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RegisterImagesAndAnalyzeCompleted(this, new RegisterImagesAndAnalyzeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.example/direct/captureengine/05/2012/PerformRiskReview", RequestNamespace="http://schemas.example/direct/captureengine/05/2012", ResponseNamespace="http://schemas.example/direct/captureengine/05/2012", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Syrinex.Direct.CaptureServer.Contract.PerformRiskReviewResponse PerformRiskReview(Syrinex.Direct.CaptureServer.Contract.PerformRiskReviewRequest request) {
            object[] results = this.Invoke("PerformRiskReview", new object[] {
                        request});
            return ((Syrinex.Direct.CaptureServer.Contract.PerformRiskReviewResponse)(results[0]));
        }
        
        public void PerformRiskReviewAsync(Syrinex.Direct.CaptureServer.Contract.PerformRiskReviewRequest request) {
            this.PerformRiskReviewAsync(request, null);
        }
        
        public void PerformRiskReviewAsync(Syrinex.Direct.CaptureServer.Contract.PerformRiskReviewRequest request, object userState) {
            if ((this.PerformRiskReviewOperationCompleted == null)) {
                this.PerformRiskReviewOperationCompleted = new System.Threading.SendOrPostCallback(this.OnPerformRiskReviewOperationCompleted);
            }
            this.InvokeAsync("PerformRiskReview", new object[] {
                        request}, this.PerformRiskReviewOperationCompleted, userState);
        }
        
        private void OnPerformRiskReviewOperationCompleted(object arg) {
            if ((this.PerformRiskReviewCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.PerformRiskReviewCompleted(this, new PerformRiskReviewCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.example/direct/captureengine/05/2012/GetCaptureRunXmlFromGuid", RequestNamespace="http://schemas.example/direct/captureengine/05/2012", ResponseNamespace="http://schemas.example/direct/captureengine/05/2012", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Syrinex.Direct.CaptureServer.Contract.GetCaptureRunXmlFromGuidResponse GetCaptureRunXmlFromGuid(Syrinex.Direct.CaptureServer.Contract.GetCaptureRunXmlFromGuidRequest request) {
            object[] results = this.Invoke("GetCaptureRunXmlFromGuid", new object[] {
                        request});
            return ((Syrinex.Direct.CaptureServer.Contract.GetCaptureRunXmlFromGuidResponse)(results[0]));
        }
        
        public void GetCaptureRunXmlFromGuidAsync(Syrinex.Direct.CaptureServer.Contract.GetCaptureRunXmlFromGuidRequest request) {
            this.GetCaptureRunXmlFromGuidAsync(request, null);
        }
        
        public void GetCaptureRunXmlFromGuidAsync(Syrinex.Direct.CaptureServer.Contract.GetCaptureRunXmlFromGuidRequest request, object userState) {
            if ((this.GetCaptureRunXmlFromGuidOperationCompleted == null)) {
                this.GetCaptureRunXmlFromGuidOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetCaptureRunXmlFromGuidOperationCompleted);
            }
            this.InvokeAsync("GetCaptureRunXmlFromGuid", new object[] {
                        request}, this.GetCaptureRunXmlFromGuidOperationCompleted, userState);
        }
        
        private void OnGetCaptureRunXmlFromGuidOperationCompleted(object arg) {
            if ((this.GetCaptureRunXmlFromGuidCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetCaptureRunXmlFromGuidCompleted(this, new GetCaptureRunXmlFromGuidCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.example/direct/captureengine/05/2012/GetItemRunId", RequestNamespace="http://schemas.example/direct/captureengine/05/2012", ResponseNamespace="http://schemas.example/direct/captureengine/05/2012", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Syrinex.Direct.CaptureServer.Contract.GetItemRunIdResponse GetItemRunId(Syrinex.Direct.CaptureServer.Contract.GetItemRunIdRequest request) {
            object[] results = this.Invoke("GetItemRunId", new object[] {
                        request});
            return ((Syrinex.Direct.CaptureServer.Contract.GetItemRunIdResponse)(results[0]));
        }
        
        public void GetItemRunIdAsync(Syrinex.Direct.CaptureServer.Contract.GetItemRunIdRequest request) {
            this.GetItemRunIdAsync(request, null);
        }
        
        public void GetItemRunIdAsync(Syrinex.Direct.CaptureServer.Contract.GetItemRunIdRequest request, object userState) {
            if ((this.GetItemRunIdOperationCompleted == null)) {
                this.GetItemRunIdOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetItemRunIdOperationCompleted);
            }
            this.InvokeAsync("GetItemRunId", new object[] {
                        request}, this.GetItemRunIdOperationCompleted, userState);
        }
        
        private void OnGetItemRunIdOperationCompleted(object arg) {
            if ((this.GetItemRunIdCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetItemRunIdCompleted(this, new GetItemRunIdCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.example/direct/captureengine/05/2012/GetGroupRunId", RequestNamespace="http://schemas.example/direct/captureengine/05/2012", ResponseNamespace="http://schemas.example/direct/captureengine/05/2012", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Syrinex.Direct.CaptureServer.Contract.GetGroupRunIdResponse GetGroupRunId(Syrinex.Direct.CaptureServer.Contract.GetGroupRunIdRequest request) {
            object[] results = this.Invoke("GetGroupRunId", new object[] {
                        request});
            return ((Syrinex.Direct.CaptureServer.Contract.GetGroupRunIdResponse)(results[0]));
        }
        
        public void GetGroupRunIdAsync(Syrinex.Direct.CaptureServer.Contract.GetGroupRunIdRequest request) {
            this.GetGroupRunIdAsync(request, null);
        }
        
        public void GetGroupRunIdAsync(Syrinex.Direct.CaptureServer.Contract.GetGroupRunIdRequest request, object userState) {
            if ((this.GetGroupRunIdOperationCompleted == null)) {
                this.GetGroupRunIdOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetGroupRunIdOperationCompleted);
            }
            this.InvokeAsync("GetGroupRunId", new object[] {
                        request}, this.GetGroupRunIdOperationCompleted, userState);
        }
        
        private void OnGetGroupRunIdOperationCompleted(object arg) {
            if ((this.GetGroupRunIdCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetGroupRunIdCompleted(this, new GetGroupRunIdCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.example/direct/captureengine/05/2012/GetImageBytes", RequestNamespace="http://schemas.example/direct/captureengine/05/2012", ResponseNamespace="http://schemas.example/direct/captureengine/05/2012", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Syrinex.Direct.CaptureServer.Contract.GetImageBytesResponse GetImageBytes(Syrinex.Direct.CaptureServer.Contract.GetImageBytesRequest request) {
            object[] results = this.Invoke("GetImageBytes", new object[] {
                        request});
            return ((Syrinex.Direct.CaptureServer.Contract.GetImageBytesResponse)(results[0]));
        }
        
        public void GetImageBytesAsync(Syrinex.Direct.CaptureServer.Contract.GetImageBytesRequest request) {
            this.GetImageBytesAsync(request, null);
        }
        
        public void GetImageBytesAsync(Syrinex.Direct.CaptureServer.Contract.GetImageBytesRequest request, object userState) {
            if ((this.GetImageBytesOperationCompleted == null)) {
                this.GetImageBytesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetImageBytesOperationCompleted);
            }
            this.InvokeAsync("GetImageBytes", new object[] {
                        request}, this.GetImageBytesOperationCompleted, userState);
        }
        
        private void OnGetImageBytesOperationCompleted(object arg) {
            if ((this.GetImageBytesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetImageBytesCompleted(this, new GetImageBytesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.example/direct/captureengine/05/2012/GetAvailableRunIds", RequestNamespace="http://schemas.example/direct/captureengine/05/2012", ResponseNamespace="http://schemas.example/direct/captureengine/05/2012", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Syrinex.Direct.CaptureServer.Contract.GetAvailableRunIdsResponse GetAvailableRunIds(Syrinex.Direct.CaptureServer.Contract.GetAvailableRunIdsRequest request) {
            object[] results = this.Invoke("GetAvailableRunIds", new object[] {
                        request});
            return ((Syrinex.Direct.CaptureServer.Contract.GetAvailableRunIdsResponse)(results[0]));
        }
        
        public void GetAvailableRunIdsAsync(Syrinex.Direct.CaptureServer.Contract.GetAvailableRunIdsRequest request) {
            this.GetAvailableRunIdsAsync(request, null);
        }
        
        public void GetAvailableRunIdsAsync(Syrinex.Direct.CaptureServer.Contract.GetAvailableRunIdsRequest request, object userState) {
            if ((this.GetAvailableRunIdsOperationCompleted == null)) {
                this.GetAvailableRunIdsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetAvailableRunIdsOperationCompleted);
            }
            this.InvokeAsync("GetAvailableRunIds", new object[] {
                        request}, this.GetAvailableRunIdsOperationCompleted, userState);
        }
        
        private void OnGetAvailableRunIdsOperationCompleted(object arg) {
            if ((this.GetAvailableRunIdsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetAvailableRunIdsCompleted(this, new GetAvailableRunIdsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.example/direct/captureengine/05/2012/GetAvailableForCancelRunIds", RequestNamespace="http://schemas.example/direct/captureengine/05/2012", ResponseNamespace="http://schemas.example/direct/captureengine/05/2012", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Syrinex.Direct.CaptureServer.Contract.GetAvailableForCancelRunIdsResponse GetAvailableForCancelRunIds(Syrinex.Direct.CaptureServer.Contract.GetAvailableForCancelRunIdsRequest request) {
            object[] results = this.Invoke("GetAvailableForCancelRunIds", new object[] {
                        request});
            return ((Syrinex.Direct.CaptureServer.Contract.GetAvailableForCancelRunIdsResponse)(results[0]));
        }
        
        public void GetAvailableForCancelRunIdsAsync(Syrinex.Direct.CaptureServer.Contract.GetAvailableForCancelRunIdsRequest request) {
            this.GetAvailableForCancelRunIdsAsync(request, null);
        }
        
        public void GetAvailableForCancelRunIdsAsync(Syrinex.Direct.CaptureServer.Contract.GetAvailableForCancelRunIdsRequest request, object userState) {
            if ((this.GetAvailableForCancelRunIdsOperationCompleted == null)) {
                this.GetAvailableForCancelRunIdsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetAvailableForCancelRunIdsOperationCompleted);
            }
            this.InvokeAsync("GetAvailableForCancelRunIds", new object[] {
                        request}, this.GetAvailableForCancelRunIdsOperationCompleted, userState);
        }
        
        private void OnGetAvailableForCancelRunIdsOperationCompleted(object arg) {
            if ((this.GetAvailableForCancelRunIdsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetAvailableForCancelRunIdsCompleted(this, new GetAvailableForCancelRunIdsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.example/direct/captureengine/05/2012/GetTransmittableCaptureRuns", RequestNamespace="http://schemas.example/direct/captureengine/05/2012", ResponseNamespace="http://schemas.example/direct/captureengine/05/2012", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Syrinex.Direct.CaptureServer.Contract.GetTransmittableCaptureRunsResponse GetTransmittableCaptureRuns(Syrinex.Direct.CaptureServer.Contract.GetTransmittableCaptureRunsRequest request) {
            object[] results = this.Invoke("GetTransmittableCaptureRuns", new object[] {
                        request});
            return ((Syrinex.Direct.CaptureServer.Contract.GetTransmittableCaptureRunsResponse)(results[0]));
        }
        
        public void GetTransmittableCaptureRunsAsync(Syrinex.Direct.CaptureServer.Contract.GetTransmittableCaptureRunsRequest request) {
            this.GetTransmittableCaptureRunsAsync(request, null);
        }
        
        public void GetTransmittableCaptureRunsAsync(Syrinex.Direct.CaptureServer.Contract.GetTransmittableCaptureRunsRequest request, object userState) {
            if ((this.GetTransmittableCaptureRunsOperationCompleted == null)) {
                this.GetTransmittableCaptureRunsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetTransmittableCaptureRunsOperationCompleted);
            }
            this.InvokeAsync("GetTransmittableCaptureRuns", new object[] {
                        request}, this.GetTransmittableCaptureRunsOperationCompleted, userState);
        }
        
        private void OnGetTransmittableCaptureRunsOperationCompleted(object arg) {
            if ((this.GetTransmittableCaptureRunsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetTransmittableCaptureRunsCompleted(this, new GetTransmittableCaptureRunsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.example/direct/captureengine/05/2012/GetReviewableCaptureRuns", RequestNamespace="http://schemas.example/direct/captureengine/05/2012", ResponseNamespace="http://schemas.example/direct/captureengine/05/2012", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Syrinex.Direct.CaptureServer.Contract.GetReviewableCaptureRunsResponse GetReviewableCaptureRuns(Syrinex.Direct.CaptureServer.Contract.GetReviewableCaptureRunsRequest request) {
            object[] results = this.Invoke("GetReviewableCaptureRuns", new object[] {
                        request});
            return ((Syrinex.Direct.CaptureServer.Contract.GetReviewableCaptureRunsResponse)(results[0]));
        }
        
        public void GetReviewableCaptureRunsAsync(Syrinex.Direct.CaptureServer.Contract.GetReviewableCaptureRunsRequest request) {
            this.GetReviewableCaptureRunsAsync(request, null);
        }
        
        public void GetReviewableCaptureRunsAsync(Syrinex.Direct.CaptureServer.Contract.GetReviewableCaptureRunsRequest request, object userState) {
            if ((this.GetReviewableCaptureRunsOperationCompleted == null)) {
                this.GetReviewableCaptureRunsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetReviewableCaptureRunsOperationCompleted);
            }
            this.InvokeAsync("GetReviewableCaptureRuns", new object[] {
                        request}, this.GetReviewableCaptureRunsOperationCompleted, userState);
        }
        
        private void OnGetReviewableCaptureRunsOperationCompleted(object arg) {
            if ((this.GetReviewableCaptureRunsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetReviewableCaptureRunsCompleted(this, new GetReviewableCaptureRunsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.example/direct/captureengine/05/2012/GetReviewableCaptureRunsInfo", RequestNamespace="http://schemas.example/direct/captureengine/05/2012", ResponseNamespace="http://schemas.example/direct/captureengine/05/2012", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Syrinex.Direct.CaptureServer.Contract.GetReviewableCaptureRunsInfoResponse GetReviewableCaptureRunsInfo(Syrinex.Direct.CaptureServer.Contract.GetReviewableCaptureRunsInfoRequest request) {
            object[] results = this.Invoke("GetReviewableCaptureRunsInfo", new object[] {
                        request});
            return ((Syrinex.Direct.CaptureServer.Contract.GetReviewableCaptureRunsInfoResponse)(results[0]));
        }
        
        public void GetReviewableCaptureRunsInfoAsync(Syrinex.Direct.CaptureServer.Contract.GetReviewableCaptureRunsInfoRequest request) {
            this.GetReviewableCaptureRunsInfoAsync(request, null);
        }
        
        public void GetReviewableCaptureRunsInfoAsync(Syrinex.Direct.CaptureServer.Contract.GetReviewableCaptureRunsInfoRequest request, object userState) {
            if ((this.GetReviewableCaptureRunsInfoOperationCompleted == null)) {
                this.GetReviewableCaptureRunsInfoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetReviewableCaptureRunsInfoOperationCompleted);
            }
            this.InvokeAsync("GetReviewableCaptureRunsInfo", new object[] {
                        request}, this.GetReviewableCaptureRunsInfoOperationCompleted, userState);
        }
        
        private void OnGetReviewableCaptureRunsInfoOperationCompleted(object arg) {
            if ((this.GetReviewableCaptureRunsInfoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetReviewableCaptureRunsInfoCompleted(this, new GetReviewableCaptureRunsInfoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.example/direct/captureengine/05/2012/GetConfigurationZip", RequestNamespace="http://schemas.example/direct/captureengine/05/2012", ResponseNamespace="http://schemas.example/direct/captureengine/05/2012", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Syrinex.Direct.CaptureServer.Contract.GetConfigurationZipResponse GetConfigurationZip(Syrinex.Direct.CaptureServer.Contract.GetConfigurationZipRequest request) {
            object[] results = this.Invoke("GetConfigurationZip", new object[] {
                        request});
            return ((Syrinex.Direct.CaptureServer.Contract.GetConfigurationZipResponse)(results[0]));
        }
        
        public void GetConfigurationZipAsync(Syrinex.Direct.CaptureServer.Contract.GetConfigurationZipRequest request) {
            this.GetConfigurationZipAsync(request, null);
        }
        
        public void GetConfigurationZipAsync(Syrinex.Direct.CaptureServer.Contract.GetConfigurationZipRequest request, object userState) {
            if ((this.GetConfigurationZipOperationCompleted == null)) {
                this.GetConfigurationZipOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetConfigurationZipOperationCompleted);
            }
            this.InvokeAsync("GetConfigurationZip", new object[] {
                        request}, this.GetConfigurationZipOperationCompleted, userState);
        }
        
        private void OnGetConfigurationZipOperationCompleted(object arg) {
            if ((this.GetConfigurationZipCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetConfigurationZipCompleted(this, new GetConfigurationZipCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.example/direct/captureengine/05/2012/ValidateCredentials", RequestNamespace="http://schemas.example/direct/captureengine/05/2012", ResponseNamespace="http://schemas.example/direct/captureengine/05/2012", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Syrinex.Direct.CaptureServer.Contract.ValidateCredentialsResponse ValidateCredentials(Syrinex.Direct.CaptureServer.Contract.ValidateCredentialsRequest request) {
            object[] results = this.Invoke("ValidateCredentials", new object[] {
                        request});
            return ((Syrinex.Direct.CaptureServer.Contract.ValidateCredentialsResponse)(results[0]));
        }
        
        public void ValidateCredentialsAsync(Syrinex.Direct.CaptureServer.Contract.ValidateCredentialsRequest request) {
            this.ValidateCredentialsAsync(request, null);
        }
        
        public void ValidateCredentialsAsync(Syrinex.Direct.CaptureServer.Contract.ValidateCredentialsRequest request, object userState) {
            if ((this.ValidateCredentialsOperationCompleted == null)) {
                this.ValidateCredentialsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnValidateCredentialsOperationCompleted);
            }
            this.InvokeAsync("ValidateCredentials", new object[] {
                        request}, this.ValidateCredentialsOperationCompleted, userState);
        }
        
        private void OnValidateCredentialsOperationCompleted(object arg) {
            if ((this.ValidateCredentialsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ValidateCredentialsCompleted(this, new ValidateCredentialsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.example/direct/captureengine/05/2012/GetEmail", RequestNamespace="http://schemas.example/direct/captureengine/05/2012", ResponseNamespace="http://schemas.example/direct/captureengine/05/2012", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Syrinex.Direct.CaptureServer.Contract.GetEmailResponse GetEmail(Syrinex.Direct.CaptureServer.Contract.GetEmailRequest request) {
            object[] results = this.Invoke("GetEmail", new object[] {
                        request});
            return ((Syrinex.Direct.CaptureServer.Contract.GetEmailResponse)(results[0]));
        }
        
        public void GetEmailAsync(Syrinex.Direct.CaptureServer.Contract.GetEmailRequest request) {
            this.GetEmailAsync(request, null);
        }
        
        public void GetEmailAsync(Syrinex.Direct.CaptureServer.Contract.GetEmailRequest request, object userState) {
            if ((this.GetEmailOperationCompleted == null)) {
                this.GetEmailOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetEmailOperationCompleted);
            }
            this.InvokeAsync("GetEmail", new object[] {
                        request}, this.GetEmailOperationCompleted, userState);
        }
        
        private void OnGetEmailOperationCompleted(object arg) {
            if ((this.GetEmailCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetEmailCompleted(this, new GetEmailCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.example/direct/captureengine/05/2012/AddEmailNotificationForResetAndChangePword", RequestNamespace="http://schemas.example/direct/captureengine/05/2012", ResponseNamespace="http://schemas.example/direct/captureengine/05/2012", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Syrinex.Direct.CaptureServer.Contract.AddEmailNotificationForResetAndChangePwordResponse AddEmailNotificationForResetAndChangePword(Syrinex.Direct.CaptureServer.Contract.AddEmailNotificationForResetAndChangePwordRequest request) {
            object[] results = this.Invoke("AddEmailNotificationForResetAndChangePword", new object[] {
                        request});
            return ((Syrinex.Direct.CaptureServer.Contract.AddEmailNotificationForResetAndChangePwordResponse)(results[0]));
        }
        
        public void AddEmailNotificationForResetAndChangePwordAsync(Syrinex.Direct.CaptureServer.Contract.AddEmailNotificationForResetAndChangePwordRequest request) {
            this.AddEmailNotificationForResetAndChangePwordAsync(request, null);
        }
        
        public void AddEmailNotificationForResetAndChangePwordAsync(Syrinex.Direct.CaptureServer.Contract.AddEmailNotificationForResetAndChangePwordRequest request, object userState) {
            if ((this.AddEmailNotificationForResetAndChangePwordOperationCompleted == null)) {
                this.AddEmailNotificationForResetAndChangePwordOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAddEmailNotificationForResetAndChangePwordOperationCompleted);
            }
            this.InvokeAsync("AddEmailNotificationForResetAndChangePword", new object[] {
                        request}, this.AddEmailNotificationForResetAndChangePwordOperationCompleted, userState);
        }
        
        private void OnAddEmailNotificationForResetAndChangePwordOperationCompleted(object arg) {
            if ((this.AddEmailNotificationForResetAndChangePwordCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AddEmailNotificationForResetAndChangePwordCompleted(this, new AddEmailNotificationForResetAndChangePwordCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.example/direct/captureengine/05/2012/HasDefaultBranch", RequestNamespace="http://schemas.example/direct/captureengine/05/2012", ResponseNamespace="http://schemas.example/direct/captureengine/05/2012", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Syrinex.Direct.CaptureServer.Contract.HasDefaultBranchResponse HasDefaultBranch(Syrinex.Direct.CaptureServer.Contract.HasDefaultBranchRequest request) {
            object[] results = this.Invoke("HasDefaultBranch", new object[] {
                        request});
            return ((Syrinex.Direct.CaptureServer.Contract.HasDefaultBranchResponse)(results[0]));
        }
        
        public void HasDefaultBranchAsync(Syrinex.Direct.CaptureServer.Contract.HasDefaultBranchRequest request) {
            this.HasDefaultBranchAsync(request, null);
        }
        
        public void HasDefaultBranchAsync(Syrinex.Direct.CaptureServer.Contract.HasDefaultBranchRequest request, object userState) {
            if ((this.HasDefaultBranchOperationCompleted == null)) {
                this.HasDefaultBranchOperationCompleted = new System.Threading.SendOrPostCallback(this.OnHasDefaultBranchOperationCompleted);
            }
            this.InvokeAsync("HasDefaultBranch", new object[] {
                        request}, this.HasDefaultBranchOperationCompleted, userState);
        }
        
        private void OnHasDefaultBranchOperationCompleted(object arg) {
            if ((this.HasDefaultBranchCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.HasDefaultBranchCompleted(this, new HasDefaultBranchCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.example/direct/captureengine/05/2012/SetBranchForUser", RequestNamespace="http://schemas.example/direct/captureengine/05/2012", ResponseNamespace="http://schemas.example/direct/captureengine/05/2012", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Syrinex.Direct.CaptureServer.Contract.SetBranchForUserResponse SetBranchForUser(Syrinex.Direct.CaptureServer.Contract.SetBranchForUserRequest request) {
            object[] results = this.Invoke("SetBranchForUser", new object[] {
                        request});
            return ((Syrinex.Direct.CaptureServer.Contract.SetBranchForUserResponse)(results[0]));
        }
        
        public void SetBranchForUserAsync(Syrinex.Direct.CaptureServer.Contract.SetBranchForUserRequest request) {
            this.SetBranchForUserAsync(request, null);
        }
        
        public void SetBranchForUserAsync(Syrinex.Direct.CaptureServer.Contract.SetBranchForUserRequest request, object userState) {
            if ((this.SetBranchForUserOperationCompleted == null)) {
                this.SetBranchForUserOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSetBranchForUserOperationCompleted);
            }
            this.InvokeAsync("SetBranchForUser", new object[] {
                        request}, this.SetBranchForUserOperationCompleted, userState);
        }
        
        private void OnSetBranchForUserOperationCompleted(object arg) {
            if ((this.SetBranchForUserCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SetBranchForUserCompleted(this, new SetBranchForUserCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.example/direct/captureengine/05/2012/GetUserInstitution", RequestNamespace="http://schemas.example/direct/captureengine/05/2012", ResponseNamespace="http://schemas.example/direct/captureengine/05/2012", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Syrinex.Direct.CaptureServer.Contract.GetUserInstitutionResponse GetUserInstitution(Syrinex.Direct.CaptureServer.Contract.GetUserInstitutionRequest request) {
            object[] results = this.Invoke("GetUserInstitution", new object[] {
                        request});
            return ((Syrinex.Direct.CaptureServer.Contract.GetUserInstitutionResponse)(results[0]));
        }
        
        public void GetUserInstitutionAsync(Syrinex.Direct.CaptureServer.Contract.GetUserInstitutionRequest request) {
            this.GetUserInstitutionAsync(request, null);
        }
        
        public void GetUserInstitutionAsync(Syrinex.Direct.CaptureServer.Contract.GetUserInstitutionRequest request, object userState) {
            if ((this.GetUserInstitutionOperationCompleted == null)) {
                this.GetUserInstitutionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetUserInstitutionOperationCompleted);
            }
            this.InvokeAsync("GetUserInstitution", new object[] {
                        request}, this.GetUserInstitutionOperationCompleted, userState);
        }
        
        private void OnGetUserInstitutionOperationCompleted(object arg) {
            if ((this.GetUserInstitutionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetUserInstitutionCompleted(this, new GetUserInstitutionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.example/direct/captureengine/05/2012/ChangeUserPassword", RequestNamespace="http://schemas.example/direct/captureengine/05/2012", ResponseNamespace="http://schemas.example/direct/captureengine/05/2012", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Syrinex.Direct.CaptureServer.Contract.ChangeUserPasswordResponse ChangeUserPassword(Syrinex.Direct.CaptureServer.Contract.ChangeUserPasswordRequest request) {
            object[] results = this.Invoke("ChangeUserPassword", new object[] {
                        request});
            return ((Syrinex.Direct.CaptureServer.Contract.ChangeUserPasswordResponse)(results[0]));
        }
        
        public void ChangeUserPasswordAsync(Syrinex.Direct.CaptureServer.Contract.ChangeUserPasswordRequest request) {
            this.ChangeUserPasswordAsync(request, null);
        }
        
        public void ChangeUserPasswordAsync(Syrinex.Direct.CaptureServer.Contract.ChangeUserPasswordRequest request, object userState) {
            if ((this.ChangeUserPasswordOperationCompleted == null)) {
                this.ChangeUserPasswordOperationCompleted = new System.Threading.SendOrPostCallback(this.OnChangeUserPasswordOperationCompleted);
            }
            this.InvokeAsync("ChangeUserPassword", new object[] {
                        request}, this.ChangeUserPasswordOperationCompleted, userState);
        }
        
        private void OnChangeUserPasswordOperationCompleted(object arg) {
            if ((this.ChangeUserPasswordCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ChangeUserPasswordCompleted(this, new ChangeUserPasswordCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.example/direct/captureengine/05/2012/Clear", RequestNamespace="http://schemas.example/direct/captureengine/05/2012", ResponseNamespace="http://schemas.example/direct/captureengine/05/2012", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void Clear() {
            this.Invoke("Clear", new object[0]);
        }
        
        public void ClearAsync() {
            this.ClearAsync(null);
        }
        
        public void ClearAsync(object userState) {
            if ((this.ClearOperationCompleted == null)) {
                this.ClearOperationCompleted = new System.Threading.SendOrPostCallback(this.OnClearOperationCompleted);
            }
            this.InvokeAsync("Clear", new object[0], this.ClearOperationCompleted, userState);
        }
        
        private void OnClearOperationCompleted(object arg) {
            if ((this.ClearCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ClearCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.example/direct/captureengine/05/2012/ExecuteReport", RequestNamespace="http://schemas.example/direct/captureengine/05/2012", ResponseNamespace="http://schemas.example/direct/captureengine/05/2012", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Syrinex.Direct.CaptureServer.Contract.ExecuteReportResponse ExecuteReport(Syrinex.Direct.CaptureServer.Contract.ExecuteReportRequest request) {
            object[] results = this.Invoke("ExecuteReport", new object[] {
                        request});
            return ((Syrinex.Direct.CaptureServer.Contract.ExecuteReportResponse)(results[0]));
        }
        
        public void ExecuteReportAsync(Syrinex.Direct.CaptureServer.Contract.ExecuteReportRequest request) {
            this.ExecuteReportAsync(request, null);
        }
        
        public void ExecuteReportAsync(Syrinex.Direct.CaptureServer.Contract.ExecuteReportRequest request, object userState) {
            if ((this.ExecuteReportOperationCompleted == null)) {
                this.ExecuteReportOperationCompleted = new System.Threading.SendOrPostCallback(this.OnExecuteReportOperationCompleted);
            }
            this.InvokeAsync("ExecuteReport", new object[] {
                        request}, this.ExecuteReportOperationCompleted, userState);
        }
        
        private void OnExecuteReportOperationCompleted(object arg) {
            if ((this.ExecuteReportCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ExecuteReportCompleted(this, new ExecuteReportCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.example/direct/captureengine/05/2012/ExecuteSubReport", RequestNamespace="http://schemas.example/direct/captureengine/05/2012", ResponseNamespace="http://schemas.example/direct/captureengine/05/2012", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Syrinex.Direct.CaptureServer.Contract.ExecuteSubReportResponse ExecuteSubReport(Syrinex.Direct.CaptureServer.Contract.ExecuteSubReportRequest request) {
            object[] results = this.Invoke("ExecuteSubReport", new object[] {
                        request});
            return ((Syrinex.Direct.CaptureServer.Contract.ExecuteSubReportResponse)(results[0]));
        }
        
        public void ExecuteSubReportAsync(Syrinex.Direct.CaptureServer.Contract.ExecuteSubReportRequest request) {
            this.ExecuteSubReportAsync(request, null);
        }
        
        public void ExecuteSubReportAsync(Syrinex.Direct.CaptureServer.Contract.ExecuteSubReportRequest request, object userState) {
            if ((this.ExecuteSubReportOperationCompleted == null)) {
                this.ExecuteSubReportOperationCompleted = new System.Threading.SendOrPostCallback(this.OnExecuteSubReportOperationCompleted);
            }
            this.InvokeAsync("ExecuteSubReport", new object[] {
                        request}, this.ExecuteSubReportOperationCompleted, userState);
        }
        
        private void OnExecuteSubReportOperationCompleted(object arg) {
            if ((this.ExecuteSubReportCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ExecuteSubReportCompleted(this, new ExecuteSubReportCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.example/direct/captureengine/05/2012/MarkRunsForUpload", RequestNamespace="http://schemas.example/direct/captureengine/05/2012", ResponseNamespace="http://schemas.example/direct/captureengine/05/2012", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Syrinex.Direct.CaptureServer.Contract.MarkRunsForUploadResponse MarkRunsForUpload(Syrinex.Direct.CaptureServer.Contract.MarkRunsForUploadRequest request) {
            object[] results = this.Invoke("MarkRunsForUpload", new object[] {
                        request});
            return ((Syrinex.Direct.CaptureServer.Contract.MarkRunsForUploadResponse)(results[0]));
        }
        
        public void MarkRunsForUploadAsync(Syrinex.Direct.CaptureServer.Contract.MarkRunsForUploadRequest request) {
            this.MarkRunsForUploadAsync(request, null);
        }
        
        public void MarkRunsForUploadAsync(Syrinex.Direct.CaptureServer.Contract.MarkRunsForUploadRequest request, object userState) {
            if ((this.MarkRunsForUploadOperationCompleted == null)) {
                this.MarkRunsForUploadOperationCompleted = new System.Threading.SendOrPostCallback(this.OnMarkRunsForUploadOperationCompleted);
            }
            this.InvokeAsync("MarkRunsForUpload", new object[] {
                        request}, this.MarkRunsForUploadOperationCompleted, userState);
        }
        
        private void OnMarkRunsForUploadOperationCompleted(object arg) {
            if ((this.MarkRunsForUploadCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.MarkRunsForUploadCompleted(this, new MarkRunsForUploadCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.example/direct/captureengine/05/2012/IsUpdateAvailable", RequestNamespace="http://schemas.example/direct/captureengine/05/2012", ResponseNamespace="http://schemas.example/direct/captureengine/05/2012", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Syrinex.Direct.CaptureServer.Contract.IsUpdateAvailableResponse IsUpdateAvailable(Syrinex.Direct.CaptureServer.Contract.IsUpdateAvailableRequest request) {
            object[] results = this.Invoke("IsUpdateAvailable", new object[] {
                        request});
            return ((Syrinex.Direct.CaptureServer.Contract.IsUpdateAvailableResponse)(results[0]));
        }
        
        public void IsUpdateAvailableAsync(Syrinex.Direct.CaptureServer.Contract.IsUpdateAvailableRequest request) {
            this.IsUpdateAvailableAsync(request, null);
        }
        
        public void IsUpdateAvailableAsync(Syrinex.Direct.CaptureServer.Contract.IsUpdateAvailableRequest request, object userState) {
            if ((this.IsUpdateAvailableOperationCompleted == null)) {
                this.IsUpdateAvailableOperationCompleted = new System.Threading.SendOrPostCallback(this.OnIsUpdateAvailableOperationCompleted);
            }
            this.InvokeAsync("IsUpdateAvailable", new object[] {
                        request}, this.IsUpdateAvailableOperationCompleted, userState);
        }
        
        private void OnIsUpdateAvailableOperationCompleted(object arg) {
            if ((this.IsUpdateAvailableCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.IsUpdateAvailableCompleted(this, new IsUpdateAvailableCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.example/direct/captureengine/05/2012/IsVersionCompatible", RequestNamespace="http://schemas.example/direct/captureengine/05/2012", ResponseNamespace="http://schemas.example/direct/captureengine/05/2012", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Syrinex.Direct.CaptureServer.Contract.IsVersionCompatibleResponse IsVersionCompatible(Syrinex.Direct.CaptureServer.Contract.IsVersionCompatibleRequest request) {
            object[] results = this.Invoke("IsVersionCompatible", new object[] {
                        request});
            return ((Syrinex.Direct.CaptureServer.Contract.IsVersionCompatibleResponse)(results[0]));
        }
        
        public void IsVersionCompatibleAsync(Syrinex.Direct.CaptureServer.Contract.IsVersionCompatibleRequest request) {
            this.IsVersionCompatibleAsync(request, null);
        }
        
        public void IsVersionCompatibleAsync(Syrinex.Direct.CaptureServer.Contract.IsVersionCompatibleRequest request, object userState) {
            if ((this.IsVersionCompatibleOperationCompleted == null)) {
                this.IsVersionCompatibleOperationCompleted = new System.Threading.SendOrPostCallback(this.OnIsVersionCompatibleOperationCompleted);
            }
            this.InvokeAsync("IsVersionCompatible", new object[] {
                        request}, this.IsVersionCompatibleOperationCompleted, userState);
        }
        
        private void OnIsVersionCompatibleOperationCompleted(object arg) {
            if ((this.IsVersionCompatibleCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.IsVersionCompatibleCompleted(this, new IsVersionCompatibleCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.example/direct/captureengine/05/2012/GetMessagesCount", RequestNamespace="http://schemas.example/direct/captureengine/05/2012", ResponseNamespace="http://schemas.example/direct/captureengine/05/2012", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Syrinex.Direct.CaptureServer.Contract.GetMessagesCountResponse GetMessagesCount(Syrinex.Direct.CaptureServer.Contract.GetMessagesCountRequest request) {
            object[] results = this.Invoke("GetMessagesCount", new object[] {
                        request});
            return ((Syrinex.Direct.CaptureServer.Contract.GetMessagesCountResponse)(results[0]));
        }
        
        public void GetMessagesCountAsync(Syrinex.Direct.CaptureServer.Contract.GetMessagesCountRequest request) {
            this.GetMessagesCountAsync(request, null);
        }
        
        public void GetMessagesCountAsync(Syrinex.Direct.CaptureServer.Contract.GetMessagesCountRequest request, object userState) {
            if ((this.GetMessagesCountOperationCompleted == null)) {
                this.GetMessagesCountOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetMessagesCountOperationCompleted);
            }
            this.InvokeAsync("GetMessagesCount", new object[] {
                        request}, this.GetMessagesCountOperationCompleted, userState);
        }
        
        private void OnGetMessagesCountOperationCompleted(object arg) {
            if ((this.GetMessagesCountCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetMessagesCountCompleted(this, new GetMessagesCountCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.example/direct/captureengine/05/2012/GetMessages", RequestNamespace="http://schemas.example/direct/captureengine/05/2012", ResponseNamespace="http://schemas.example/direct/captureengine/05/2012", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Syrinex.Direct.CaptureServer.Contract.GetMessagesResponse GetMessages(Syrinex.Direct.CaptureServer.Contract.GetMessagesRequest request) {
            object[] results = this.Invoke("GetMessages", new object[] {
                        request});
            return ((Syrinex.Direct.CaptureServer.Contract.GetMessagesResponse)(results[0]));
        }
        
        public void GetMessagesAsync(Syrinex.Direct.CaptureServer.Contract.GetMessagesRequest request) {
            this.GetMessagesAsync(request, null);
        }
        
        public void GetMessagesAsync(Syrinex.Direct.CaptureServer.Contract.GetMessagesRequest request, object userState) {
            if ((this.GetMessagesOperationCompleted == null)) {
                this.GetMessagesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetMessagesOperationCompleted);
            }
            this.InvokeAsync("GetMessages", new object[] {
                        request}, this.GetMessagesOperationCompleted, userState);
        }
        
        private void OnGetMessagesOperationCompleted(object arg) {
            if ((this.GetMessagesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetMessagesCompleted(this, new GetMessagesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.example/direct/captureengine/05/2012/ExtractRun", RequestNamespace="http://schemas.example/direct/captureengine/05/2012", ResponseNamespace="http://schemas.example/direct/captureengine/05/2012", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Syrinex.Direct.CaptureServer.Contract.ExtractRunResponse ExtractRun(Syrinex.Direct.CaptureServer.Contract.ExtractRunRequest request) {
            object[] results = this.Invoke("ExtractRun", new object[] {
                        request});
            return ((Syrinex.Direct.CaptureServer.Contract.ExtractRunResponse)(results[0]));
        }
        
        public void ExtractRunAsync(Syrinex.Direct.CaptureServer.Contract.ExtractRunRequest request) {
            this.ExtractRunAsync(request, null);
        }
        
        public void ExtractRunAsync(Syrinex.Direct.CaptureServer.Contract.ExtractRunRequest request, object userState) {
            if ((this.ExtractRunOperationCompleted == null)) {
                this.ExtractRunOperationCompleted = new System.Threading.SendOrPostCallback(this.OnExtractRunOperationCompleted);
            }
            this.InvokeAsync("ExtractRun", new object[] {
                        request}, this.ExtractRunOperationCompleted, userState);
        }
        
        private void OnExtractRunOperationCompleted(object arg) {
            if ((this.ExtractRunCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ExtractRunCompleted(this, new ExtractRunCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.example/direct/captureengine/05/2012/GetAnalysis", RequestNamespace="http://schemas.example/direct/captureengine/05/2012", ResponseNamespace="http://schemas.example/direct/captureengine/05/2012", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Syrinex.Direct.CaptureServer.Contract.GetAnalysisResponse GetAnalysis(Syrinex.Direct.CaptureServer.Contract.GetAnalysisRequest request) {
            object[] results = this.Invoke("GetAnalysis", new object[] {
                        request});
            return ((Syrinex.Direct.CaptureServer.Contract.GetAnalysisResponse)(results[0]));
        }
        
        public void GetAnalysisAsync(Syrinex.Direct.CaptureServer.Contract.GetAnalysisRequest request) {
            this.GetAnalysisAsync(request, null);
        }
        
        public void GetAnalysisAsync(Syrinex.Direct.CaptureServer.Contract.GetAnalysisRequest request, object userState) {
            if ((this.GetAnalysisOperationCompleted == null)) {
                this.GetAnalysisOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetAnalysisOperationCompleted);
            }
            this.InvokeAsync("GetAnalysis", new object[] {
                        request}, this.GetAnalysisOperationCompleted, userState);
        }
        
        private void OnGetAnalysisOperationCompleted(object arg) {
            if ((this.GetAnalysisCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetAnalysisCompleted(this, new GetAnalysisCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.example/direct/captureengine/05/2012/GetGatewayItem", RequestNamespace="http://schemas.example/direct/captureengine/05/2012", ResponseNamespace="http://schemas.example/direct/captureengine/05/2012", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Syrinex.Direct.CaptureServer.Contract.GetGatewayItemResponse GetGatewayItem(Syrinex.Direct.CaptureServer.Contract.GetGatewayItemRequest request) {
            object[] results = this.Invoke("GetGatewayItem", new object[] {
                        request});
            return ((Syrinex.Direct.CaptureServer.Contract.GetGatewayItemResponse)(results[0]));
        }
        
        public void GetGatewayItemAsync(Syrinex.Direct.CaptureServer.Contract.GetGatewayItemRequest request) {
            this.GetGatewayItemAsync(request, null);
        }
        
        public void GetGatewayItemAsync(Syrinex.Direct.CaptureServer.Contract.GetGatewayItemRequest request, object userState) {
            if ((this.GetGatewayItemOperationCompleted == null)) {
                this.GetGatewayItemOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetGatewayItemOperationCompleted);
            }
            this.InvokeAsync("GetGatewayItem", new object[] {
                        request}, this.GetGatewayItemOperationCompleted, userState);
        }
        
        private void OnGetGatewayItemOperationCompleted(object arg) {
            if ((this.GetGatewayItemCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetGatewayItemCompleted(this, new GetGatewayItemCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.example/direct/captureengine/05/2012/StartCarProcess", RequestNamespace="http://schemas.example/direct/captureengine/05/2012", ResponseNamespace="http://schemas.example/direct/captureengine/05/2012", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void StartCarProcess() {
            this.Invoke("StartCarProcess", new object[0]);
        }
        
        public void StartCarProcessAsync() {
            this.StartCarProcessAsync(null);
        }
        
        public void StartCarProcessAsync(object userState) {
            if ((this.StartCarProcessOperationCompleted == null)) {
                this.StartCarProcessOperationCompleted = new System.Threading.SendOrPostCallback(this.OnStartCarProcessOperationCompleted);
            }
            this.InvokeAsync("StartCarProcess", new object[0], this.StartCarProcessOperationCompleted, userState);
        }
        
        private void OnStartCarProcessOperationCompleted(object arg) {
            if ((this.StartCarProcessCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.StartCarProcessCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.example/direct/captureengine/05/2012/CreateUser", RequestNamespace="http://schemas.example/direct/captureengine/05/2012", ResponseNamespace="http://schemas.example/direct/captureengine/05/2012", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Syrinex.Direct.CaptureServer.Contract.CreateUserResponse CreateUser(Syrinex.Direct.CaptureServer.Contract.CreateUserRequest request) {
            object[] results = this.Invoke("CreateUser", new object[] {
                        request});
            return ((Syrinex.Direct.CaptureServer.Contract.CreateUserResponse)(results[0]));
        }
        
        public void CreateUserAsync(Syrinex.Direct.CaptureServer.Contract.CreateUserRequest request) {
            this.CreateUserAsync(request, null);
        }
        
        public void CreateUserAsync(Syrinex.Direct.CaptureServer.Contract.CreateUserRequest request, object userState) {
            if ((this.CreateUserOperationCompleted == null)) {
                this.CreateUserOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCreateUserOperationCompleted);
            }
            this.InvokeAsync("CreateUser", new object[] {
                        request}, this.CreateUserOperationCompleted, userState);
        }
        
        private void OnCreateUserOperationCompleted(object arg) {
            if ((this.CreateUserCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CreateUserCompleted(this, new CreateUserCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.example/direct/captureengine/05/2012/GeneratePassword", RequestNamespace="http://schemas.example/direct/captureengine/05/2012", ResponseNamespace="http://schemas.example/direct/captureengine/05/2012", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Syrinex.Direct.CaptureServer.Contract.GeneratePasswordResponse GeneratePassword(Syrinex.Direct.CaptureServer.Contract.GeneratePasswordRequest request) {
            object[] results = this.Invoke("GeneratePassword", new object[] {
                        request});
            return ((Syrinex.Direct.CaptureServer.Contract.GeneratePasswordResponse)(results[0]));
        }
        
        public void GeneratePasswordAsync(Syrinex.Direct.CaptureServer.Contract.GeneratePasswordRequest request) {
            this.GeneratePasswordAsync(request, null);
        }
        
        public void GeneratePasswordAsync(Syrinex.Direct.CaptureServer.Contract.GeneratePasswordRequest request, object userState) {
            if ((this.GeneratePasswordOperationCompleted == null)) {
                this.GeneratePasswordOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGeneratePasswordOperationCompleted);
            }
            this.InvokeAsync("GeneratePassword", new object[] {
                        request}, this.GeneratePasswordOperationCompleted, userState);
        }
        
        private void OnGeneratePasswordOperationCompleted(object arg) {
            if ((this.GeneratePasswordCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GeneratePasswordCompleted(this, new GeneratePasswordCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.example/direct/captureengine/05/2012/ChangeUserPasswordEnhanced", RequestNamespace="http://schemas.example/direct/captureengine/05/2012", ResponseNamespace="http://schemas.example/direct/captureengine/05/2012", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Syrinex.Direct.CaptureServer.Contract.ChangeUserPasswordEnhancedResponse ChangeUserPasswordEnhanced(Syrinex.Direct.CaptureServer.Contract.ChangeUserPasswordEnhancedRequest request) {
            object[] results = this.Invoke("ChangeUserPasswordEnhanced", new object[] {
                        request});
            return ((Syrinex.Direct.CaptureServer.Contract.ChangeUserPasswordEnhancedResponse)(results[0]));
        }
        
        public void ChangeUserPasswordEnhancedAsync(Syrinex.Direct.CaptureServer.Contract.ChangeUserPasswordEnhancedRequest request) {
            this.ChangeUserPasswordEnhancedAsync(request, null);
        }
        
        public void ChangeUserPasswordEnhancedAsync(Syrinex.Direct.CaptureServer.Contract.ChangeUserPasswordEnhancedRequest request, object userState) {
            if ((this.ChangeUserPasswordEnhancedOperationCompleted == null)) {
                this.ChangeUserPasswordEnhancedOperationCompleted = new System.Threading.SendOrPostCallback(this.OnChangeUserPasswordEnhancedOperationCompleted);
            }
            this.InvokeAsync("ChangeUserPasswordEnhanced", new object[] {
                        request}, this.ChangeUserPasswordEnhancedOperationCompleted, userState);
        }
        
        private void OnChangeUserPasswordEnhancedOperationCompleted(object arg) {
            if ((this.ChangeUserPasswordEnhancedCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ChangeUserPasswordEnhancedCompleted(this, new ChangeUserPasswordEnhancedCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
        
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
}
