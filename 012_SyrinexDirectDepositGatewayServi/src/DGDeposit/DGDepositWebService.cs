namespace Syrinex.Direct.DepositGateway.Services.DGDeposit {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="DGDepositWebServiceSoap", Namespace="http://schemas.vendor.example/direct/depositgateway/depositservice")]
    public class DGDepositWebService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback GetVersionOperationCompleted;
        
        private System.Threading.SendOrPostCallback InternalWSDLGenerationHelperOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetFilteredMerchantsDepositsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetMerchantsDepositsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetMerchantDepositOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetMerchantDepositItemsOperationCompleted;
        
        private System.Threading.SendOrPostCallback TransmitDepositATMOperationCompleted;
        
        private System.Threading.SendOrPostCallback TransmitImagesATMOperationCompleted;
        
        private System.Threading.SendOrPostCallback AddUpdateATMDevicesOperationCompleted;
        
        private System.Threading.SendOrPostCallback LogAuditMessageOperationCompleted;
        
        private System.Threading.SendOrPostCallback TestImageATMOperationCompleted;
        
        private System.Threading.SendOrPostCallback RetrieveImageATMOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetDepositItemsBySequenceNumberOperationCompleted;
        
        private System.Threading.SendOrPostCallback TransmitDepositOperationCompleted;
        
        private System.Threading.SendOrPostCallback RetrieveDuplicateImageOperationCompleted;
        
        private System.Threading.SendOrPostCallback RetrieveUnsubmittedImageOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetDepositGroupByUserOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetDepositGroupOperationCompleted;
        
        private System.Threading.SendOrPostCallback RetrieveImageOperationCompleted;
        
        private System.Threading.SendOrPostCallback RetrieveImagesByItemIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback RetrieveImageByDepositGroupIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback TransmitImagesInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback TransmitImagesOperationCompleted;
        
        private System.Threading.SendOrPostCallback ReTransmitImagesOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetDepositDescriptionsByDateOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetMerchantDepositsForCustomExportReportOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetMerchantDepositItemsForCustomExportReportOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCurrentProcessingDateOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetBranchDepositItemByIdOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        /// <remarks/>
        public DGDepositWebService() {
			this.Url = Syrinex.Direct.DepositGateway.Services.Properties.Settings.Default.Syrinex_Direct_DepositGateway_Services_DGDeposit_DGDepositWebService;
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
        
        /// <remarks/>
        public event GetVersionCompletedEventHandler GetVersionCompleted;
        
        /// <remarks/>
        public event InternalWSDLGenerationHelperCompletedEventHandler InternalWSDLGenerationHelperCompleted;
        
        /// <remarks/>
        public event GetFilteredMerchantsDepositsCompletedEventHandler GetFilteredMerchantsDepositsCompleted;
        
        /// <remarks/>
        public event GetMerchantsDepositsCompletedEventHandler GetMerchantsDepositsCompleted;
        
        /// <remarks/>
        public event GetMerchantDepositCompletedEventHandler GetMerchantDepositCompleted;
        
        /// <remarks/>
        public event GetMerchantDepositItemsCompletedEventHandler GetMerchantDepositItemsCompleted;
        
        /// <remarks/>
        public event TransmitDepositATMCompletedEventHandler TransmitDepositATMCompleted;
        
        /// <remarks/>
        public event TransmitImagesATMCompletedEventHandler TransmitImagesATMCompleted;
        
        /// <remarks/>
        public event AddUpdateATMDevicesCompletedEventHandler AddUpdateATMDevicesCompleted;
        
        /// <remarks/>
        public event LogAuditMessageCompletedEventHandler LogAuditMessageCompleted;
        
        /// <remarks/>
        public event TestImageATMCompletedEventHandler TestImageATMCompleted;
        
        /// <remarks/>
        public event RetrieveImageATMCompletedEventHandler RetrieveImageATMCompleted;
        
        /// <remarks/>
        public event GetDepositItemsBySequenceNumberCompletedEventHandler GetDepositItemsBySequenceNumberCompleted;
        
        /// <remarks/>
        public event TransmitDepositCompletedEventHandler TransmitDepositCompleted;
        
        /// <remarks/>
        public event RetrieveDuplicateImageCompletedEventHandler RetrieveDuplicateImageCompleted;
        
        /// <remarks/>
        public event RetrieveUnsubmittedImageCompletedEventHandler RetrieveUnsubmittedImageCompleted;
        
        /// <remarks/>
        public event GetDepositGroupByUserCompletedEventHandler GetDepositGroupByUserCompleted;
        
        /// <remarks/>
        public event GetDepositGroupCompletedEventHandler GetDepositGroupCompleted;
        
        /// <remarks/>
        public event RetrieveImageCompletedEventHandler RetrieveImageCompleted;
        
        /// <remarks/>
        public event RetrieveImagesByItemIdCompletedEventHandler RetrieveImagesByItemIdCompleted;
        
        /// <remarks/>
        public event RetrieveImageByDepositGroupIdCompletedEventHandler RetrieveImageByDepositGroupIdCompleted;
        
        /// <remarks/>
        public event TransmitImagesInfoCompletedEventHandler TransmitImagesInfoCompleted;
        
        /// <remarks/>
        public event TransmitImagesCompletedEventHandler TransmitImagesCompleted;
        
        /// <remarks/>
        public event ReTransmitImagesCompletedEventHandler ReTransmitImagesCompleted;
        
        /// <remarks/>
        public event GetDepositDescriptionsByDateCompletedEventHandler GetDepositDescriptionsByDateCompleted;
        
        /// <remarks/>
        public event GetMerchantDepositsForCustomExportReportCompletedEventHandler GetMerchantDepositsForCustomExportReportCompleted;
        
        /// <remarks/>
        public event GetMerchantDepositItemsForCustomExportReportCompletedEventHandler GetMerchantDepositItemsForCustomExportReportCompleted;
        
        /// <remarks/>
        public event GetCurrentProcessingDateCompletedEventHandler GetCurrentProcessingDateCompleted;
        
        /// <remarks/>
        public event GetBranchDepositItemByIdCompletedEventHandler GetBranchDepositItemByIdCompleted;
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.vendor.example/direct/depositgateway/depositservice/GetVersion" +
            "", RequestNamespace="http://schemas.vendor.example/direct/depositgateway/depositservice", ResponseNamespace="http://schemas.vendor.example/direct/depositgateway/depositservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetVersion() {
            object[] results = this.Invoke("GetVersion", new object[0]);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetVersionAsync() {
            this.GetVersionAsync(null);
        }
        
        /// <remarks/>
        public void GetVersionAsync(object userState) {
            if ((this.GetVersionOperationCompleted == null)) {
                this.GetVersionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetVersionOperationCompleted);
            }
            this.InvokeAsync("GetVersion", new object[0], this.GetVersionOperationCompleted, userState);
        }
        
        private void OnGetVersionOperationCompleted(object arg) {
            if ((this.GetVersionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetVersionCompleted(this, new GetVersionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.vendor.example/direct/depositgateway/depositservice/InternalWSDLGe" +
            "nerationHelper", RequestNamespace="http://schemas.vendor.example/direct/depositgateway/depositservice", ResponseNamespace="http://schemas.vendor.example/direct/depositgateway/depositservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void InternalWSDLGenerationHelper(Syrinex.Direct.Utility.AnalysisResult a1, Syrinex.Direct.CaptureComponentBase a2, Syrinex.Direct.CaptureItemBase a3, Syrinex.Direct.Deposit a4, Syrinex.Direct.Utility.NameBase a5) {
            this.Invoke("InternalWSDLGenerationHelper", new object[] {
                        a1,
                        a2,
                        a3,
                        a4,
                        a5});
        }
        
        /// <remarks/>
        public void InternalWSDLGenerationHelperAsync(Syrinex.Direct.Utility.AnalysisResult a1, Syrinex.Direct.CaptureComponentBase a2, Syrinex.Direct.CaptureItemBase a3, Syrinex.Direct.Deposit a4, Syrinex.Direct.Utility.NameBase a5) {
            this.InternalWSDLGenerationHelperAsync(a1, a2, a3, a4, a5, null);
        }
        
        /// <remarks/>
        public void InternalWSDLGenerationHelperAsync(Syrinex.Direct.Utility.AnalysisResult a1, Syrinex.Direct.CaptureComponentBase a2, Syrinex.Direct.CaptureItemBase a3, Syrinex.Direct.Deposit a4, Syrinex.Direct.Utility.NameBase a5, object userState) {
            if ((this.InternalWSDLGenerationHelperOperationCompleted == null)) {
                this.InternalWSDLGenerationHelperOperationCompleted = new System.Threading.SendOrPostCallback(this.OnInternalWSDLGenerationHelperOperationCompleted);
            }
            this.InvokeAsync("InternalWSDLGenerationHelper", new object[] {
                        a1,
                        a2,
                        a3,
                        a4,
                        a5}, this.InternalWSDLGenerationHelperOperationCompleted, userState);
        }
        
        private void OnInternalWSDLGenerationHelperOperationCompleted(object arg) {
            if ((this.InternalWSDLGenerationHelperCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.InternalWSDLGenerationHelperCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.vendor.example/direct/depositgateway/depositservice/GetFilteredMer" +
            "chantsDeposits", RequestNamespace="http://schemas.vendor.example/direct/depositgateway/depositservice", ResponseNamespace="http://schemas.vendor.example/direct/depositgateway/depositservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("Deposit")]
        public Syrinex.Direct.Deposit[] GetFilteredMerchantsDeposits(string applicationName, string merchantName, string userName, int depositHistoryDayLimit, int pageIndex, int pageSize, out int totalRowCount) {
            object[] results = this.Invoke("GetFilteredMerchantsDeposits", new object[] {
                        applicationName,
                        merchantName,
                        userName,
                        depositHistoryDayLimit,
                        pageIndex,
                        pageSize});
            totalRowCount = ((int)(results[1]));
            return ((Syrinex.Direct.Deposit[])(results[0]));
        }
        
        /// <remarks/>
        public void GetFilteredMerchantsDepositsAsync(string applicationName, string merchantName, string userName, int depositHistoryDayLimit, int pageIndex, int pageSize) {
            this.GetFilteredMerchantsDepositsAsync(applicationName, merchantName, userName, depositHistoryDayLimit, pageIndex, pageSize, null);
        }
        
        /// <remarks/>
        public void GetFilteredMerchantsDepositsAsync(string applicationName, string merchantName, string userName, int depositHistoryDayLimit, int pageIndex, int pageSize, object userState) {
            if ((this.GetFilteredMerchantsDepositsOperationCompleted == null)) {
                this.GetFilteredMerchantsDepositsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetFilteredMerchantsDepositsOperationCompleted);
            }
            this.InvokeAsync("GetFilteredMerchantsDeposits", new object[] {
                        applicationName,
                        merchantName,
                        userName,
                        depositHistoryDayLimit,
                        pageIndex,
                        pageSize}, this.GetFilteredMerchantsDepositsOperationCompleted, userState);
        }
        
        private void OnGetFilteredMerchantsDepositsOperationCompleted(object arg) {
            if ((this.GetFilteredMerchantsDepositsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetFilteredMerchantsDepositsCompleted(this, new GetFilteredMerchantsDepositsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.vendor.example/direct/depositgateway/depositservice/GetMerchantsDep" +
            "osits", RequestNamespace="http://schemas.vendor.example/direct/depositgateway/depositservice", ResponseNamespace="http://schemas.vendor.example/direct/depositgateway/depositservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("Deposit")]
        public Syrinex.Direct.Deposit[] GetMerchantsDeposits(string applicationName, string merchantName) {
            object[] results = this.Invoke("GetMerchantsDeposits", new object[] {
                        applicationName,
                        merchantName});
            return ((Syrinex.Direct.Deposit[])(results[0]));
        }
        
        /// <remarks/>
        public void GetMerchantsDepositsAsync(string applicationName, string merchantName) {
            this.GetMerchantsDepositsAsync(applicationName, merchantName, null);
        }
        
        /// <remarks/>
        public void GetMerchantsDepositsAsync(string applicationName, string merchantName, object userState) {
            if ((this.GetMerchantsDepositsOperationCompleted == null)) {
                this.GetMerchantsDepositsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetMerchantsDepositsOperationCompleted);
            }
            this.InvokeAsync("GetMerchantsDeposits", new object[] {
                        applicationName,
                        merchantName}, this.GetMerchantsDepositsOperationCompleted, userState);
        }
        
        private void OnGetMerchantsDepositsOperationCompleted(object arg) {
            if ((this.GetMerchantsDepositsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetMerchantsDepositsCompleted(this, new GetMerchantsDepositsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.vendor.example/direct/depositgateway/depositservice/GetMerchantDep" +
            "osit", RequestNamespace="http://schemas.vendor.example/direct/depositgateway/depositservice", ResponseNamespace="http://schemas.vendor.example/direct/depositgateway/depositservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Syrinex.Direct.Deposit GetMerchantDeposit(string applicationName, string merchantName, System.Guid depositId) {
            object[] results = this.Invoke("GetMerchantDeposit", new object[] {
                        applicationName,
                        merchantName,
                        depositId});
            return ((Syrinex.Direct.Deposit)(results[0]));
        }
        
        /// <remarks/>
        public void GetMerchantDepositAsync(string applicationName, string merchantName, System.Guid depositId) {
            this.GetMerchantDepositAsync(applicationName, merchantName, depositId, null);
        }
        
        /// <remarks/>
        public void GetMerchantDepositAsync(string applicationName, string merchantName, System.Guid depositId, object userState) {
            if ((this.GetMerchantDepositOperationCompleted == null)) {
                this.GetMerchantDepositOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetMerchantDepositOperationCompleted);
            }
            this.InvokeAsync("GetMerchantDeposit", new object[] {
                        applicationName,
                        merchantName,
                        depositId}, this.GetMerchantDepositOperationCompleted, userState);
        }
        
        private void OnGetMerchantDepositOperationCompleted(object arg) {
            if ((this.GetMerchantDepositCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetMerchantDepositCompleted(this, new GetMerchantDepositCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.vendor.example/direct/depositgateway/depositservice/GetMerchantDep" +
            "ositItems", RequestNamespace="http://schemas.vendor.example/direct/depositgateway/depositservice", ResponseNamespace="http://schemas.vendor.example/direct/depositgateway/depositservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("PhysicalItem")]
        public Syrinex.Direct.PhysicalItem[] GetMerchantDepositItems(System.Guid depositId) {
            object[] results = this.Invoke("GetMerchantDepositItems", new object[] {
                        depositId});
            return ((Syrinex.Direct.PhysicalItem[])(results[0]));
        }
        
        /// <remarks/>
        public void GetMerchantDepositItemsAsync(System.Guid depositId) {
            this.GetMerchantDepositItemsAsync(depositId, null);
        }
        
        /// <remarks/>
        public void GetMerchantDepositItemsAsync(System.Guid depositId, object userState) {
            if ((this.GetMerchantDepositItemsOperationCompleted == null)) {
                this.GetMerchantDepositItemsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetMerchantDepositItemsOperationCompleted);
            }
            this.InvokeAsync("GetMerchantDepositItems", new object[] {
                        depositId}, this.GetMerchantDepositItemsOperationCompleted, userState);
        }
        
        private void OnGetMerchantDepositItemsOperationCompleted(object arg) {
            if ((this.GetMerchantDepositItemsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetMerchantDepositItemsCompleted(this, new GetMerchantDepositItemsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.vendor.example/direct/depositgateway/depositservice/TransmitDeposi" +
            "tATM", RequestNamespace="http://schemas.vendor.example/direct/depositgateway/depositservice", ResponseNamespace="http://schemas.vendor.example/direct/depositgateway/depositservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void TransmitDepositATM(System.Xml.XmlNode depositTransmission) {
            this.Invoke("TransmitDepositATM", new object[] {
                        depositTransmission});
        }
        
        /// <remarks/>
        public void TransmitDepositATMAsync(System.Xml.XmlNode depositTransmission) {
            this.TransmitDepositATMAsync(depositTransmission, null);
        }
        
        /// <remarks/>
        public void TransmitDepositATMAsync(System.Xml.XmlNode depositTransmission, object userState) {
            if ((this.TransmitDepositATMOperationCompleted == null)) {
                this.TransmitDepositATMOperationCompleted = new System.Threading.SendOrPostCallback(this.OnTransmitDepositATMOperationCompleted);
            }
            this.InvokeAsync("TransmitDepositATM", new object[] {
                        depositTransmission}, this.TransmitDepositATMOperationCompleted, userState);
        }
        
        private void OnTransmitDepositATMOperationCompleted(object arg) {
            if ((this.TransmitDepositATMCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.TransmitDepositATMCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.vendor.example/direct/depositgateway/depositservice/TransmitImages" +
            "ATM", RequestNamespace="http://schemas.vendor.example/direct/depositgateway/depositservice", ResponseNamespace="http://schemas.vendor.example/direct/depositgateway/depositservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void TransmitImagesATM(System.Guid depositGroupId, System.Guid depositId, [System.Xml.Serialization.XmlArrayItemAttribute("ImageWrapper")] Syrinex.Direct.DepositGateway.Common.ImageWrapper[] images, System.DateTime depositProcessingDate) {
            this.Invoke("TransmitImagesATM", new object[] {
                        depositGroupId,
                        depositId,
                        images,
                        depositProcessingDate});
        }
        
        /// <remarks/>
        public void TransmitImagesATMAsync(System.Guid depositGroupId, System.Guid depositId, Syrinex.Direct.DepositGateway.Common.ImageWrapper[] images, System.DateTime depositProcessingDate) {
            this.TransmitImagesATMAsync(depositGroupId, depositId, images, depositProcessingDate, null);
        }
        
        /// <remarks/>
        public void TransmitImagesATMAsync(System.Guid depositGroupId, System.Guid depositId, Syrinex.Direct.DepositGateway.Common.ImageWrapper[] images, System.DateTime depositProcessingDate, object userState) {
            if ((this.TransmitImagesATMOperationCompleted == null)) {
                this.TransmitImagesATMOperationCompleted = new System.Threading.SendOrPostCallback(this.OnTransmitImagesATMOperationCompleted);
            }
            this.InvokeAsync("TransmitImagesATM", new object[] {
                        depositGroupId,
                        depositId,
                        images,
                        depositProcessingDate}, this.TransmitImagesATMOperationCompleted, userState);
        }
        
        private void OnTransmitImagesATMOperationCompleted(object arg) {
            if ((this.TransmitImagesATMCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.TransmitImagesATMCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.vendor.example/direct/depositgateway/depositservice/AddUpdateATMDe" +
            "vices", RequestNamespace="http://schemas.vendor.example/direct/depositgateway/depositservice", ResponseNamespace="http://schemas.vendor.example/direct/depositgateway/depositservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Syrinex.Direct.DepositGateway.Configuration.ATMDevice AddUpdateATMDevices(string captureDeviceId, string[] tagValues, System.Guid atmProfileId) {
            object[] results = this.Invoke("AddUpdateATMDevices", new object[] {
                        captureDeviceId,
                        tagValues,
                        atmProfileId});
            return ((Syrinex.Direct.DepositGateway.Configuration.ATMDevice)(results[0]));
        }
        
        /// <remarks/>
        public void AddUpdateATMDevicesAsync(string captureDeviceId, string[] tagValues, System.Guid atmProfileId) {
            this.AddUpdateATMDevicesAsync(captureDeviceId, tagValues, atmProfileId, null);
        }
        
        /// <remarks/>
        public void AddUpdateATMDevicesAsync(string captureDeviceId, string[] tagValues, System.Guid atmProfileId, object userState) {
            if ((this.AddUpdateATMDevicesOperationCompleted == null)) {
                this.AddUpdateATMDevicesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAddUpdateATMDevicesOperationCompleted);
            }
            this.InvokeAsync("AddUpdateATMDevices", new object[] {
                        captureDeviceId,
                        tagValues,
                        atmProfileId}, this.AddUpdateATMDevicesOperationCompleted, userState);
        }
        
        private void OnAddUpdateATMDevicesOperationCompleted(object arg) {
            if ((this.AddUpdateATMDevicesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AddUpdateATMDevicesCompleted(this, new AddUpdateATMDevicesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.vendor.example/direct/depositgateway/depositservice/LogAuditMessag" +
            "e", RequestNamespace="http://schemas.vendor.example/direct/depositgateway/depositservice", ResponseNamespace="http://schemas.vendor.example/direct/depositgateway/depositservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void LogAuditMessage(System.Guid atmProfileId, System.Guid atmDeviceId, string description) {
            this.Invoke("LogAuditMessage", new object[] {
                        atmProfileId,
                        atmDeviceId,
                        description});
        }
        
        /// <remarks/>
        public void LogAuditMessageAsync(System.Guid atmProfileId, System.Guid atmDeviceId, string description) {
            this.LogAuditMessageAsync(atmProfileId, atmDeviceId, description, null);
        }
        
        /// <remarks/>
        public void LogAuditMessageAsync(System.Guid atmProfileId, System.Guid atmDeviceId, string description, object userState) {
            if ((this.LogAuditMessageOperationCompleted == null)) {
                this.LogAuditMessageOperationCompleted = new System.Threading.SendOrPostCallback(this.OnLogAuditMessageOperationCompleted);
            }
            this.InvokeAsync("LogAuditMessage", new object[] {
                        atmProfileId,
                        atmDeviceId,
                        description}, this.LogAuditMessageOperationCompleted, userState);
        }
        
        private void OnLogAuditMessageOperationCompleted(object arg) {
            if ((this.LogAuditMessageCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.LogAuditMessageCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.vendor.example/direct/depositgateway/depositservice/TestImageATM" +
            "", RequestNamespace="http://schemas.vendor.example/direct/depositgateway/depositservice", ResponseNamespace="http://schemas.vendor.example/direct/depositgateway/depositservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void TestImageATM() {
            this.Invoke("TestImageATM", new object[0]);
        }
        
        /// <remarks/>
        public void TestImageATMAsync() {
            this.TestImageATMAsync(null);
        }
        
        /// <remarks/>
        public void TestImageATMAsync(object userState) {
            if ((this.TestImageATMOperationCompleted == null)) {
                this.TestImageATMOperationCompleted = new System.Threading.SendOrPostCallback(this.OnTestImageATMOperationCompleted);
            }
            this.InvokeAsync("TestImageATM", new object[0], this.TestImageATMOperationCompleted, userState);
        }
        
        private void OnTestImageATMOperationCompleted(object arg) {
            if ((this.TestImageATMCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.TestImageATMCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.vendor.example/direct/depositgateway/depositservice/RetrieveImageA" +
            "TM", RequestNamespace="http://schemas.vendor.example/direct/depositgateway/depositservice", ResponseNamespace="http://schemas.vendor.example/direct/depositgateway/depositservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] RetrieveImageATM(System.Guid depositId, System.Guid itemGuid, Syrinex.Direct.ImageType type, System.Guid depositGroupId) {
            object[] results = this.Invoke("RetrieveImageATM", new object[] {
                        depositId,
                        itemGuid,
                        type,
                        depositGroupId});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        public void RetrieveImageATMAsync(System.Guid depositId, System.Guid itemGuid, Syrinex.Direct.ImageType type, System.Guid depositGroupId) {
            this.RetrieveImageATMAsync(depositId, itemGuid, type, depositGroupId, null);
        }
        
        /// <remarks/>
        public void RetrieveImageATMAsync(System.Guid depositId, System.Guid itemGuid, Syrinex.Direct.ImageType type, System.Guid depositGroupId, object userState) {
            if ((this.RetrieveImageATMOperationCompleted == null)) {
                this.RetrieveImageATMOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRetrieveImageATMOperationCompleted);
            }
            this.InvokeAsync("RetrieveImageATM", new object[] {
                        depositId,
                        itemGuid,
                        type,
                        depositGroupId}, this.RetrieveImageATMOperationCompleted, userState);
        }
        
        private void OnRetrieveImageATMOperationCompleted(object arg) {
            if ((this.RetrieveImageATMCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RetrieveImageATMCompleted(this, new RetrieveImageATMCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.vendor.example/direct/depositgateway/depositservice/GetDepositIte" +
            "msBySequenceNumber", RequestNamespace="http://schemas.vendor.example/direct/depositgateway/depositservice", ResponseNamespace="http://schemas.vendor.example/direct/depositgateway/depositservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("PhysicalItem")]
        public Syrinex.Direct.PhysicalItem[] GetDepositItemsBySequenceNumber(System.Guid institutionId, double captureSequenceNumber, string exportSeqenceNumber, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<System.DateTime> processingDate) {
            object[] results = this.Invoke("GetDepositItemsBySequenceNumber", new object[] {
                        institutionId,
                        captureSequenceNumber,
                        exportSeqenceNumber,
                        processingDate});
            return ((Syrinex.Direct.PhysicalItem[])(results[0]));
        }
        
        /// <remarks/>
        public void GetDepositItemsBySequenceNumberAsync(System.Guid institutionId, double captureSequenceNumber, string exportSeqenceNumber, System.Nullable<System.DateTime> processingDate) {
            this.GetDepositItemsBySequenceNumberAsync(institutionId, captureSequenceNumber, exportSeqenceNumber, processingDate, null);
        }
        
        /// <remarks/>
        public void GetDepositItemsBySequenceNumberAsync(System.Guid institutionId, double captureSequenceNumber, string exportSeqenceNumber, System.Nullable<System.DateTime> processingDate, object userState) {
            if ((this.GetDepositItemsBySequenceNumberOperationCompleted == null)) {
                this.GetDepositItemsBySequenceNumberOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetDepositItemsBySequenceNumberOperationCompleted);
            }
            this.InvokeAsync("GetDepositItemsBySequenceNumber", new object[] {
                        institutionId,
                        captureSequenceNumber,
                        exportSeqenceNumber,
                        processingDate}, this.GetDepositItemsBySequenceNumberOperationCompleted, userState);
        }
        
        private void OnGetDepositItemsBySequenceNumberOperationCompleted(object arg) {
            if ((this.GetDepositItemsBySequenceNumberCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetDepositItemsBySequenceNumberCompleted(this, new GetDepositItemsBySequenceNumberCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.vendor.example/direct/depositgateway/depositservice/TransmitDeposi" +
            "t", RequestNamespace="http://schemas.vendor.example/direct/depositgateway/depositservice", ResponseNamespace="http://schemas.vendor.example/direct/depositgateway/depositservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void TransmitDeposit(string username, System.Xml.XmlNode depositTransmission) {
            this.Invoke("TransmitDeposit", new object[] {
                        username,
                        depositTransmission});
        }
        
        /// <remarks/>
        public void TransmitDepositAsync(string username, System.Xml.XmlNode depositTransmission) {
            this.TransmitDepositAsync(username, depositTransmission, null);
        }
        
        /// <remarks/>
        public void TransmitDepositAsync(string username, System.Xml.XmlNode depositTransmission, object userState) {
            if ((this.TransmitDepositOperationCompleted == null)) {
                this.TransmitDepositOperationCompleted = new System.Threading.SendOrPostCallback(this.OnTransmitDepositOperationCompleted);
            }
            this.InvokeAsync("TransmitDeposit", new object[] {
                        username,
                        depositTransmission}, this.TransmitDepositOperationCompleted, userState);
        }
        
        private void OnTransmitDepositOperationCompleted(object arg) {
            if ((this.TransmitDepositCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.TransmitDepositCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.vendor.example/direct/depositgateway/depositservice/RetrieveDuplic" +
            "ateImage", RequestNamespace="http://schemas.vendor.example/direct/depositgateway/depositservice", ResponseNamespace="http://schemas.vendor.example/direct/depositgateway/depositservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] RetrieveDuplicateImage(System.Guid depositId, System.Guid itemId, Syrinex.Direct.ImageType type, string userName, System.DateTime depositProcessingDate) {
            object[] results = this.Invoke("RetrieveDuplicateImage", new object[] {
                        depositId,
                        itemId,
                        type,
                        userName,
                        depositProcessingDate});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        public void RetrieveDuplicateImageAsync(System.Guid depositId, System.Guid itemId, Syrinex.Direct.ImageType type, string userName, System.DateTime depositProcessingDate) {
            this.RetrieveDuplicateImageAsync(depositId, itemId, type, userName, depositProcessingDate, null);
        }
        
        /// <remarks/>
        public void RetrieveDuplicateImageAsync(System.Guid depositId, System.Guid itemId, Syrinex.Direct.ImageType type, string userName, System.DateTime depositProcessingDate, object userState) {
            if ((this.RetrieveDuplicateImageOperationCompleted == null)) {
                this.RetrieveDuplicateImageOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRetrieveDuplicateImageOperationCompleted);
            }
            this.InvokeAsync("RetrieveDuplicateImage", new object[] {
                        depositId,
                        itemId,
                        type,
                        userName,
                        depositProcessingDate}, this.RetrieveDuplicateImageOperationCompleted, userState);
        }
        
        private void OnRetrieveDuplicateImageOperationCompleted(object arg) {
            if ((this.RetrieveDuplicateImageCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RetrieveDuplicateImageCompleted(this, new RetrieveDuplicateImageCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.vendor.example/direct/depositgateway/depositservice/RetrieveUnsubm" +
            "ittedImage", RequestNamespace="http://schemas.vendor.example/direct/depositgateway/depositservice", ResponseNamespace="http://schemas.vendor.example/direct/depositgateway/depositservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] RetrieveUnsubmittedImage(System.Guid depositId, System.Guid itemGuid, Syrinex.Direct.ImageType type, string userName, System.DateTime depositProcessingDate) {
            object[] results = this.Invoke("RetrieveUnsubmittedImage", new object[] {
                        depositId,
                        itemGuid,
                        type,
                        userName,
                        depositProcessingDate});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        public void RetrieveUnsubmittedImageAsync(System.Guid depositId, System.Guid itemGuid, Syrinex.Direct.ImageType type, string userName, System.DateTime depositProcessingDate) {
            this.RetrieveUnsubmittedImageAsync(depositId, itemGuid, type, userName, depositProcessingDate, null);
        }
        
        /// <remarks/>
        public void RetrieveUnsubmittedImageAsync(System.Guid depositId, System.Guid itemGuid, Syrinex.Direct.ImageType type, string userName, System.DateTime depositProcessingDate, object userState) {
            if ((this.RetrieveUnsubmittedImageOperationCompleted == null)) {
                this.RetrieveUnsubmittedImageOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRetrieveUnsubmittedImageOperationCompleted);
            }
            this.InvokeAsync("RetrieveUnsubmittedImage", new object[] {
                        depositId,
                        itemGuid,
                        type,
                        userName,
                        depositProcessingDate}, this.RetrieveUnsubmittedImageOperationCompleted, userState);
        }
        
        private void OnRetrieveUnsubmittedImageOperationCompleted(object arg) {
            if ((this.RetrieveUnsubmittedImageCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RetrieveUnsubmittedImageCompleted(this, new RetrieveUnsubmittedImageCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.vendor.example/direct/depositgateway/depositservice/GetDepositGrou" +
            "pByUser", RequestNamespace="http://schemas.vendor.example/direct/depositgateway/depositservice", ResponseNamespace="http://schemas.vendor.example/direct/depositgateway/depositservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Syrinex.Direct.DepositGateway.Core.DepositGroup GetDepositGroupByUser(string userName) {
            object[] results = this.Invoke("GetDepositGroupByUser", new object[] {
                        userName});
            return ((Syrinex.Direct.DepositGateway.Core.DepositGroup)(results[0]));
        }
        
        /// <remarks/>
        public void GetDepositGroupByUserAsync(string userName) {
            this.GetDepositGroupByUserAsync(userName, null);
        }
        
        /// <remarks/>
        public void GetDepositGroupByUserAsync(string userName, object userState) {
            if ((this.GetDepositGroupByUserOperationCompleted == null)) {
                this.GetDepositGroupByUserOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetDepositGroupByUserOperationCompleted);
            }
            this.InvokeAsync("GetDepositGroupByUser", new object[] {
                        userName}, this.GetDepositGroupByUserOperationCompleted, userState);
        }
        
        private void OnGetDepositGroupByUserOperationCompleted(object arg) {
            if ((this.GetDepositGroupByUserCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetDepositGroupByUserCompleted(this, new GetDepositGroupByUserCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.vendor.example/direct/depositgateway/depositservice/GetDepositGrou" +
            "p", RequestNamespace="http://schemas.vendor.example/direct/depositgateway/depositservice", ResponseNamespace="http://schemas.vendor.example/direct/depositgateway/depositservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Syrinex.Direct.DepositGateway.Core.DepositGroup GetDepositGroup(System.Guid depositGroupId) {
            object[] results = this.Invoke("GetDepositGroup", new object[] {
                        depositGroupId});
            return ((Syrinex.Direct.DepositGateway.Core.DepositGroup)(results[0]));
        }
        
        /// <remarks/>
        public void GetDepositGroupAsync(System.Guid depositGroupId) {
            this.GetDepositGroupAsync(depositGroupId, null);
        }
        
        /// <remarks/>
        public void GetDepositGroupAsync(System.Guid depositGroupId, object userState) {
            if ((this.GetDepositGroupOperationCompleted == null)) {
                this.GetDepositGroupOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetDepositGroupOperationCompleted);
            }
            this.InvokeAsync("GetDepositGroup", new object[] {
                        depositGroupId}, this.GetDepositGroupOperationCompleted, userState);
        }
        
        private void OnGetDepositGroupOperationCompleted(object arg) {
            if ((this.GetDepositGroupCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetDepositGroupCompleted(this, new GetDepositGroupCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.vendor.example/direct/depositgateway/depositservice/RetrieveImage" +
            "", RequestNamespace="http://schemas.vendor.example/direct/depositgateway/depositservice", ResponseNamespace="http://schemas.vendor.example/direct/depositgateway/depositservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] RetrieveImage(System.Guid depositId, System.Guid itemGuid, Syrinex.Direct.ImageType type, string userName) {
            object[] results = this.Invoke("RetrieveImage", new object[] {
                        depositId,
                        itemGuid,
                        type,
                        userName});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        public void RetrieveImageAsync(System.Guid depositId, System.Guid itemGuid, Syrinex.Direct.ImageType type, string userName) {
            this.RetrieveImageAsync(depositId, itemGuid, type, userName, null);
        }
        
        /// <remarks/>
        public void RetrieveImageAsync(System.Guid depositId, System.Guid itemGuid, Syrinex.Direct.ImageType type, string userName, object userState) {
            if ((this.RetrieveImageOperationCompleted == null)) {
                this.RetrieveImageOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRetrieveImageOperationCompleted);
            }
            this.InvokeAsync("RetrieveImage", new object[] {
                        depositId,
                        itemGuid,
                        type,
                        userName}, this.RetrieveImageOperationCompleted, userState);
        }
        
        private void OnRetrieveImageOperationCompleted(object arg) {
            if ((this.RetrieveImageCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RetrieveImageCompleted(this, new RetrieveImageCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.vendor.example/direct/depositgateway/depositservice/RetrieveImages" +
            "ByItemId", RequestNamespace="http://schemas.vendor.example/direct/depositgateway/depositservice", ResponseNamespace="http://schemas.vendor.example/direct/depositgateway/depositservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("ImageWrapper")]
        public Syrinex.Direct.DepositGateway.Common.ImageWrapper[] RetrieveImagesByItemId(System.Guid itemGuid, string userName) {
            object[] results = this.Invoke("RetrieveImagesByItemId", new object[] {
                        itemGuid,
                        userName});
            return ((Syrinex.Direct.DepositGateway.Common.ImageWrapper[])(results[0]));
        }
        
        /// <remarks/>
        public void RetrieveImagesByItemIdAsync(System.Guid itemGuid, string userName) {
            this.RetrieveImagesByItemIdAsync(itemGuid, userName, null);
        }
        
        /// <remarks/>
        public void RetrieveImagesByItemIdAsync(System.Guid itemGuid, string userName, object userState) {
            if ((this.RetrieveImagesByItemIdOperationCompleted == null)) {
                this.RetrieveImagesByItemIdOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRetrieveImagesByItemIdOperationCompleted);
            }
            this.InvokeAsync("RetrieveImagesByItemId", new object[] {
                        itemGuid,
                        userName}, this.RetrieveImagesByItemIdOperationCompleted, userState);
        }
        
        private void OnRetrieveImagesByItemIdOperationCompleted(object arg) {
            if ((this.RetrieveImagesByItemIdCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RetrieveImagesByItemIdCompleted(this, new RetrieveImagesByItemIdCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.vendor.example/direct/depositgateway/depositservice/RetrieveImageB" +
            "yDepositGroupId", RequestNamespace="http://schemas.vendor.example/direct/depositgateway/depositservice", ResponseNamespace="http://schemas.vendor.example/direct/depositgateway/depositservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] RetrieveImageByDepositGroupId(System.Guid depositId, System.Guid itemGuid, Syrinex.Direct.ImageType type, System.Guid depositGroupId) {
            object[] results = this.Invoke("RetrieveImageByDepositGroupId", new object[] {
                        depositId,
                        itemGuid,
                        type,
                        depositGroupId});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        public void RetrieveImageByDepositGroupIdAsync(System.Guid depositId, System.Guid itemGuid, Syrinex.Direct.ImageType type, System.Guid depositGroupId) {
            this.RetrieveImageByDepositGroupIdAsync(depositId, itemGuid, type, depositGroupId, null);
        }
        
        /// <remarks/>
        public void RetrieveImageByDepositGroupIdAsync(System.Guid depositId, System.Guid itemGuid, Syrinex.Direct.ImageType type, System.Guid depositGroupId, object userState) {
            if ((this.RetrieveImageByDepositGroupIdOperationCompleted == null)) {
                this.RetrieveImageByDepositGroupIdOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRetrieveImageByDepositGroupIdOperationCompleted);
            }
            this.InvokeAsync("RetrieveImageByDepositGroupId", new object[] {
                        depositId,
                        itemGuid,
                        type,
                        depositGroupId}, this.RetrieveImageByDepositGroupIdOperationCompleted, userState);
        }
        
        private void OnRetrieveImageByDepositGroupIdOperationCompleted(object arg) {
            if ((this.RetrieveImageByDepositGroupIdCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RetrieveImageByDepositGroupIdCompleted(this, new RetrieveImageByDepositGroupIdCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.vendor.example/direct/depositgateway/depositservice/TransmitImages" +
            "Info", RequestNamespace="http://schemas.vendor.example/direct/depositgateway/depositservice", ResponseNamespace="http://schemas.vendor.example/direct/depositgateway/depositservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void TransmitImagesInfo(Syrinex.Direct.ImageTransmissionInfo info, [System.Xml.Serialization.XmlArrayItemAttribute("ImageWrapper")] Syrinex.Direct.DepositGateway.Common.ImageWrapper[] images) {
            this.Invoke("TransmitImagesInfo", new object[] {
                        info,
                        images});
        }
        
        /// <remarks/>
        public void TransmitImagesInfoAsync(Syrinex.Direct.ImageTransmissionInfo info, Syrinex.Direct.DepositGateway.Common.ImageWrapper[] images) {
            this.TransmitImagesInfoAsync(info, images, null);
        }
        
        /// <remarks/>
        public void TransmitImagesInfoAsync(Syrinex.Direct.ImageTransmissionInfo info, Syrinex.Direct.DepositGateway.Common.ImageWrapper[] images, object userState) {
            if ((this.TransmitImagesInfoOperationCompleted == null)) {
                this.TransmitImagesInfoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnTransmitImagesInfoOperationCompleted);
            }
            this.InvokeAsync("TransmitImagesInfo", new object[] {
                        info,
                        images}, this.TransmitImagesInfoOperationCompleted, userState);
        }
        
        private void OnTransmitImagesInfoOperationCompleted(object arg) {
            if ((this.TransmitImagesInfoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.TransmitImagesInfoCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.vendor.example/direct/depositgateway/depositservice/TransmitImage" +
            "s", RequestNamespace="http://schemas.vendor.example/direct/depositgateway/depositservice", ResponseNamespace="http://schemas.vendor.example/direct/depositgateway/depositservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void TransmitImages(string username, System.Guid depositId, [System.Xml.Serialization.XmlArrayItemAttribute("ImageWrapper")] Syrinex.Direct.DepositGateway.Common.ImageWrapper[] images, System.DateTime depositProcessingDate) {
            this.Invoke("TransmitImages", new object[] {
                        username,
                        depositId,
                        images,
                        depositProcessingDate});
        }
        
        /// <remarks/>
        public void TransmitImagesAsync(string username, System.Guid depositId, Syrinex.Direct.DepositGateway.Common.ImageWrapper[] images, System.DateTime depositProcessingDate) {
            this.TransmitImagesAsync(username, depositId, images, depositProcessingDate, null);
        }
        
        /// <remarks/>
        public void TransmitImagesAsync(string username, System.Guid depositId, Syrinex.Direct.DepositGateway.Common.ImageWrapper[] images, System.DateTime depositProcessingDate, object userState) {
            if ((this.TransmitImagesOperationCompleted == null)) {
                this.TransmitImagesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnTransmitImagesOperationCompleted);
            }
            this.InvokeAsync("TransmitImages", new object[] {
                        username,
                        depositId,
                        images,
                        depositProcessingDate}, this.TransmitImagesOperationCompleted, userState);
        }
        
        private void OnTransmitImagesOperationCompleted(object arg) {
            if ((this.TransmitImagesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.TransmitImagesCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.vendor.example/direct/depositgateway/depositservice/ReTransmitIma" +
            "ges", RequestNamespace="http://schemas.vendor.example/direct/depositgateway/depositservice", ResponseNamespace="http://schemas.vendor.example/direct/depositgateway/depositservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void ReTransmitImages([System.Xml.Serialization.XmlArrayItemAttribute("ImageWrapper")] Syrinex.Direct.DepositGateway.Common.ImageWrapper[] images, System.DateTime createdDate) {
            this.Invoke("ReTransmitImages", new object[] {
                        images,
                        createdDate});
        }
        
        /// <remarks/>
        public void ReTransmitImagesAsync(Syrinex.Direct.DepositGateway.Common.ImageWrapper[] images, System.DateTime createdDate) {
            this.ReTransmitImagesAsync(images, createdDate, null);
        }
        
        /// <remarks/>
        public void ReTransmitImagesAsync(Syrinex.Direct.DepositGateway.Common.ImageWrapper[] images, System.DateTime createdDate, object userState) {
            if ((this.ReTransmitImagesOperationCompleted == null)) {
                this.ReTransmitImagesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnReTransmitImagesOperationCompleted);
            }
            this.InvokeAsync("ReTransmitImages", new object[] {
                        images,
                        createdDate}, this.ReTransmitImagesOperationCompleted, userState);
        }
        
        private void OnReTransmitImagesOperationCompleted(object arg) {
            if ((this.ReTransmitImagesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ReTransmitImagesCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.vendor.example/direct/depositgateway/depositservice/GetDepositDescr" +
            "iptionsByDate", RequestNamespace="http://schemas.vendor.example/direct/depositgateway/depositservice", ResponseNamespace="http://schemas.vendor.example/direct/depositgateway/depositservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("DepositDescription")]
        public Syrinex.Direct.Utility.DepositDescription[] GetDepositDescriptionsByDate(string applicationName, string sourceName, System.DateTime searchDate, string userName) {
            object[] results = this.Invoke("GetDepositDescriptionsByDate", new object[] {
                        applicationName,
                        sourceName,
                        searchDate,
                        userName});
            return ((Syrinex.Direct.Utility.DepositDescription[])(results[0]));
        }
        
        /// <remarks/>
        public void GetDepositDescriptionsByDateAsync(string applicationName, string sourceName, System.DateTime searchDate, string userName) {
            this.GetDepositDescriptionsByDateAsync(applicationName, sourceName, searchDate, userName, null);
        }
        
        /// <remarks/>
        public void GetDepositDescriptionsByDateAsync(string applicationName, string sourceName, System.DateTime searchDate, string userName, object userState) {
            if ((this.GetDepositDescriptionsByDateOperationCompleted == null)) {
                this.GetDepositDescriptionsByDateOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetDepositDescriptionsByDateOperationCompleted);
            }
            this.InvokeAsync("GetDepositDescriptionsByDate", new object[] {
                        applicationName,
                        sourceName,
                        searchDate,
                        userName}, this.GetDepositDescriptionsByDateOperationCompleted, userState);
        }
        
        private void OnGetDepositDescriptionsByDateOperationCompleted(object arg) {
            if ((this.GetDepositDescriptionsByDateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetDepositDescriptionsByDateCompleted(this, new GetDepositDescriptionsByDateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.vendor.example/direct/depositgateway/depositservice/GetMerchantDep" +
            "ositsForCustomExportReport", RequestNamespace="http://schemas.vendor.example/direct/depositgateway/depositservice", ResponseNamespace="http://schemas.vendor.example/direct/depositgateway/depositservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("Deposit")]
        public Syrinex.Direct.Deposit[] GetMerchantDepositsForCustomExportReport(string merchantName, System.DateTime startDate, System.DateTime endDate, string userName, string location, string accountId) {
            object[] results = this.Invoke("GetMerchantDepositsForCustomExportReport", new object[] {
                        merchantName,
                        startDate,
                        endDate,
                        userName,
                        location,
                        accountId});
            return ((Syrinex.Direct.Deposit[])(results[0]));
        }
        
        /// <remarks/>
        public void GetMerchantDepositsForCustomExportReportAsync(string merchantName, System.DateTime startDate, System.DateTime endDate, string userName, string location, string accountId) {
            this.GetMerchantDepositsForCustomExportReportAsync(merchantName, startDate, endDate, userName, location, accountId, null);
        }
        
        /// <remarks/>
        public void GetMerchantDepositsForCustomExportReportAsync(string merchantName, System.DateTime startDate, System.DateTime endDate, string userName, string location, string accountId, object userState) {
            if ((this.GetMerchantDepositsForCustomExportReportOperationCompleted == null)) {
                this.GetMerchantDepositsForCustomExportReportOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetMerchantDepositsForCustomExportReportOperationCompleted);
            }
            this.InvokeAsync("GetMerchantDepositsForCustomExportReport", new object[] {
                        merchantName,
                        startDate,
                        endDate,
                        userName,
                        location,
                        accountId}, this.GetMerchantDepositsForCustomExportReportOperationCompleted, userState);
        }
        
        private void OnGetMerchantDepositsForCustomExportReportOperationCompleted(object arg) {
            if ((this.GetMerchantDepositsForCustomExportReportCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetMerchantDepositsForCustomExportReportCompleted(this, new GetMerchantDepositsForCustomExportReportCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.vendor.example/direct/depositgateway/depositservice/GetMerchantDep" +
            "ositItemsForCustomExportReport", RequestNamespace="http://schemas.vendor.example/direct/depositgateway/depositservice", ResponseNamespace="http://schemas.vendor.example/direct/depositgateway/depositservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("PhysicalItem")]
        public Syrinex.Direct.PhysicalItem[] GetMerchantDepositItemsForCustomExportReport(string merchantName, System.DateTime startDate, System.DateTime endDate, string userName, string location, string accountId) {
            object[] results = this.Invoke("GetMerchantDepositItemsForCustomExportReport", new object[] {
                        merchantName,
                        startDate,
                        endDate,
                        userName,
                        location,
                        accountId});
            return ((Syrinex.Direct.PhysicalItem[])(results[0]));
        }
        
        /// <remarks/>
        public void GetMerchantDepositItemsForCustomExportReportAsync(string merchantName, System.DateTime startDate, System.DateTime endDate, string userName, string location, string accountId) {
            this.GetMerchantDepositItemsForCustomExportReportAsync(merchantName, startDate, endDate, userName, location, accountId, null);
        }
        
        /// <remarks/>
        public void GetMerchantDepositItemsForCustomExportReportAsync(string merchantName, System.DateTime startDate, System.DateTime endDate, string userName, string location, string accountId, object userState) {
            if ((this.GetMerchantDepositItemsForCustomExportReportOperationCompleted == null)) {
                this.GetMerchantDepositItemsForCustomExportReportOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetMerchantDepositItemsForCustomExportReportOperationCompleted);
            }
            this.InvokeAsync("GetMerchantDepositItemsForCustomExportReport", new object[] {
                        merchantName,
                        startDate,
                        endDate,
                        userName,
                        location,
                        accountId}, this.GetMerchantDepositItemsForCustomExportReportOperationCompleted, userState);
        }
        
        private void OnGetMerchantDepositItemsForCustomExportReportOperationCompleted(object arg) {
            if ((this.GetMerchantDepositItemsForCustomExportReportCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetMerchantDepositItemsForCustomExportReportCompleted(this, new GetMerchantDepositItemsForCustomExportReportCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.vendor.example/direct/depositgateway/depositservice/GetCurrentProce" +
            "ssingDate", RequestNamespace="http://schemas.vendor.example/direct/depositgateway/depositservice", ResponseNamespace="http://schemas.vendor.example/direct/depositgateway/depositservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.DateTime GetCurrentProcessingDate() {
            object[] results = this.Invoke("GetCurrentProcessingDate", new object[0]);
            return ((System.DateTime)(results[0]));
        }
        
        /// <remarks/>
        public void GetCurrentProcessingDateAsync() {
            this.GetCurrentProcessingDateAsync(null);
        }
        
        /// <remarks/>
        public void GetCurrentProcessingDateAsync(object userState) {
            if ((this.GetCurrentProcessingDateOperationCompleted == null)) {
                this.GetCurrentProcessingDateOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetCurrentProcessingDateOperationCompleted);
            }
            this.InvokeAsync("GetCurrentProcessingDate", new object[0], this.GetCurrentProcessingDateOperationCompleted, userState);
        }
        
        private void OnGetCurrentProcessingDateOperationCompleted(object arg) {
            if ((this.GetCurrentProcessingDateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetCurrentProcessingDateCompleted(this, new GetCurrentProcessingDateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.vendor.example/direct/depositgateway/depositservice/GetBranchDeposi" +
            "tItemById", RequestNamespace="http://schemas.vendor.example/direct/depositgateway/depositservice", ResponseNamespace="http://schemas.vendor.example/direct/depositgateway/depositservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Syrinex.Direct.Utility.ItemContainer GetBranchDepositItemById(System.Guid itemId) {
            object[] results = this.Invoke("GetBranchDepositItemById", new object[] {
                        itemId});
            return ((Syrinex.Direct.Utility.ItemContainer)(results[0]));
        }
        
        /// <remarks/>
        public void GetBranchDepositItemByIdAsync(System.Guid itemId) {
            this.GetBranchDepositItemByIdAsync(itemId, null);
        }
        
        /// <remarks/>
        public void GetBranchDepositItemByIdAsync(System.Guid itemId, object userState) {
            if ((this.GetBranchDepositItemByIdOperationCompleted == null)) {
                this.GetBranchDepositItemByIdOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetBranchDepositItemByIdOperationCompleted);
            }
            this.InvokeAsync("GetBranchDepositItemById", new object[] {
                        itemId}, this.GetBranchDepositItemByIdOperationCompleted, userState);
        }
        
        private void OnGetBranchDepositItemByIdOperationCompleted(object arg) {
            if ((this.GetBranchDepositItemByIdCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetBranchDepositItemByIdCompleted(this, new GetBranchDepositItemByIdCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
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

#pragma warning restore 1591
