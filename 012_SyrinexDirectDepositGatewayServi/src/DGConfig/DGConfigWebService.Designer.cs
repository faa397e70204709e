namespace Syrinex.Direct.DepositGateway.Services.DGConfig {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.ComponentModel;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="DGConfigWebServiceSoap", Namespace="http://schemas.vendor.example/direct/depositgateway/configwebservice")]
    public partial class DGConfigWebService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback GetVersionOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetClientLocationOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetClientScannerOperationCompleted;
        
        private System.Threading.SendOrPostCallback RegisterBranchClientOperationCompleted;
        
        private System.Threading.SendOrPostCallback RegisterMerchantClientOperationCompleted;
        
        private System.Threading.SendOrPostCallback RegisterMerchantUserDeviceOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetDisplayConfigurationOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetDeviceConfigurationOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetScannerByNameOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetInstitutionOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetBranchClientSequencePrefixOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetMerchantClientSequencePrefixOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetMerchantByNameOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetMerchantDepositHistoryDayLimitOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetMerchantAccountsByUserNameOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateMerchantUserAccountsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetBranchByNameOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetBranchGroupOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetBranchGroupsByInstitutionOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCountriesDataOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetBranchesByBranchGroupOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetMerchantLocationsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetMerchantGroupOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetIqaConfigurationOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetInstitutionByNameOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetDepositFieldsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetDepositItemFieldsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetMerchantConfigurationOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetWorkTypeListByDepositGroupOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetWorkTypeListByBranchNameOperationCompleted;
        
        private System.Threading.SendOrPostCallback AddAchOptOutAccountOperationCompleted;
        
        private System.Threading.SendOrPostCallback RemoveAchOptOutAccountOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAchOptOutAccountsOperationCompleted;
        
        private System.Threading.SendOrPostCallback SearchAchOptOutAccountsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetDuplicateOptOutAccountsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetClientBranchConfigurationOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetApiBranchConfigurationOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetBranchProfileFileBytesOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetBranchProfileByNameOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetBranchProfileOperationCompleted;
        
        private System.Threading.SendOrPostCallback IsClientBranchConfigurationUpToDateOperationCompleted;
        
        private System.Threading.SendOrPostCallback IsApiBranchConfigurationUpToDateOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetMerchantAccountsByMerchantOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAllATMProfilesOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetATMProfileOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetATMDeviceOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAllRolesByInstitutionOperationCompleted;
        
        private System.Threading.SendOrPostCallback AddRolesToInstitutionOperationCompleted;
        
        private System.Threading.SendOrPostCallback RemoveRolesFromInstitutionOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetApprovalProfileByIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetMerchantUserDeviceByClientIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback AddEmailNotificationForResetAndChangePwordForMFAOperationCompleted;
        
        private System.Threading.SendOrPostCallback AddEmailNotificationForResetAndChangePwordOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        /// <remarks/>
        public DGConfigWebService() {
            this.Url = global::Syrinex.Direct.DepositGateway.Services.Properties.Settings.Default.Syrinex_Direct_DepositGateway_Services_DGConfig_DGConfigWebService;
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
        public event GetClientLocationCompletedEventHandler GetClientLocationCompleted;
        
        /// <remarks/>
        public event GetClientScannerCompletedEventHandler GetClientScannerCompleted;
        
        /// <remarks/>
        public event RegisterBranchClientCompletedEventHandler RegisterBranchClientCompleted;
        
        /// <remarks/>
        public event RegisterMerchantClientCompletedEventHandler RegisterMerchantClientCompleted;
        
        /// <remarks/>
        public event RegisterMerchantUserDeviceCompletedEventHandler RegisterMerchantUserDeviceCompleted;
        
        /// <remarks/>
        public event GetDisplayConfigurationCompletedEventHandler GetDisplayConfigurationCompleted;
        
        /// <remarks/>
        public event GetDeviceConfigurationCompletedEventHandler GetDeviceConfigurationCompleted;
        
        /// <remarks/>
        public event GetScannerByNameCompletedEventHandler GetScannerByNameCompleted;
        
        /// <remarks/>
        public event GetInstitutionCompletedEventHandler GetInstitutionCompleted;
        
        /// <remarks/>
        public event GetBranchClientSequencePrefixCompletedEventHandler GetBranchClientSequencePrefixCompleted;
        
        /// <remarks/>
        public event GetMerchantClientSequencePrefixCompletedEventHandler GetMerchantClientSequencePrefixCompleted;
        
        /// <remarks/>
        public event GetMerchantByNameCompletedEventHandler GetMerchantByNameCompleted;
        
        /// <remarks/>
        public event GetMerchantDepositHistoryDayLimitCompletedEventHandler GetMerchantDepositHistoryDayLimitCompleted;
        
        /// <remarks/>
        public event GetMerchantAccountsByUserNameCompletedEventHandler GetMerchantAccountsByUserNameCompleted;
        
        /// <remarks/>
        public event UpdateMerchantUserAccountsCompletedEventHandler UpdateMerchantUserAccountsCompleted;
        
        /// <remarks/>
        public event GetBranchByNameCompletedEventHandler GetBranchByNameCompleted;
        
        /// <remarks/>
        public event GetCountriesDataCompletedEventHandler GetCountriesDataCompleted;
        
        /// <remarks/>
        public event GetBranchGroupCompletedEventHandler GetBranchGroupCompleted;
        
        /// <remarks/>
        public event GetBranchGroupsByInstitutionCompletedEventHandler GetBranchGroupsByInstitutionCompleted;
        
        /// <remarks/>
        public event GetBranchesByBranchGroupCompletedEventHandler GetBranchesByBranchGroupCompleted;
        
        /// <remarks/>
        public event GetMerchantLocationsCompletedEventHandler GetMerchantLocationsCompleted;
        
        /// <remarks/>
        public event GetMerchantGroupCompletedEventHandler GetMerchantGroupCompleted;
        
        /// <remarks/>
        public event GetIqaConfigurationCompletedEventHandler GetIqaConfigurationCompleted;
        
        /// <remarks/>
        public event GetInstitutionByNameCompletedEventHandler GetInstitutionByNameCompleted;
        
        /// <remarks/>
        public event GetDepositFieldsCompletedEventHandler GetDepositFieldsCompleted;
        
        /// <remarks/>
        public event GetDepositItemFieldsCompletedEventHandler GetDepositItemFieldsCompleted;
        
        /// <remarks/>
        public event GetMerchantConfigurationCompletedEventHandler GetMerchantConfigurationCompleted;
        
        /// <remarks/>
        public event GetWorkTypeListByDepositGroupCompletedEventHandler GetWorkTypeListByDepositGroupCompleted;
        
        /// <remarks/>
        public event GetWorkTypeListByBranchNameCompletedEventHandler GetWorkTypeListByBranchNameCompleted;
        
        /// <remarks/>
        public event AddAchOptOutAccountCompletedEventHandler AddAchOptOutAccountCompleted;
        
        /// <remarks/>
        public event RemoveAchOptOutAccountCompletedEventHandler RemoveAchOptOutAccountCompleted;
        
        /// <remarks/>
        public event GetAchOptOutAccountsCompletedEventHandler GetAchOptOutAccountsCompleted;
        
        /// <remarks/>
        public event SearchAchOptOutAccountsCompletedEventHandler SearchAchOptOutAccountsCompleted;
        
        /// <remarks/>
        public event GetDuplicateOptOutAccountsCompletedEventHandler GetDuplicateOptOutAccountsCompleted;
        
        /// <remarks/>
        public event GetClientBranchConfigurationCompletedEventHandler GetClientBranchConfigurationCompleted;
        
        /// <remarks/>
        public event GetApiBranchConfigurationCompletedEventHandler GetApiBranchConfigurationCompleted;
        
        /// <remarks/>
        public event GetBranchProfileFileBytesCompletedEventHandler GetBranchProfileFileBytesCompleted;
        
        /// <remarks/>
        public event GetBranchProfileByNameCompletedEventHandler GetBranchProfileByNameCompleted;
        
        /// <remarks/>
        public event GetBranchProfileCompletedEventHandler GetBranchProfileCompleted;
        
        /// <remarks/>
        public event IsClientBranchConfigurationUpToDateCompletedEventHandler IsClientBranchConfigurationUpToDateCompleted;
        
        /// <remarks/>
        public event IsApiBranchConfigurationUpToDateCompletedEventHandler IsApiBranchConfigurationUpToDateCompleted;
        
        /// <remarks/>
        public event GetMerchantAccountsByMerchantCompletedEventHandler GetMerchantAccountsByMerchantCompleted;
        
        /// <remarks/>
        public event GetAllATMProfilesCompletedEventHandler GetAllATMProfilesCompleted;
        
        /// <remarks/>
        public event GetATMProfileCompletedEventHandler GetATMProfileCompleted;
        
        /// <remarks/>
        public event GetATMDeviceCompletedEventHandler GetATMDeviceCompleted;
        
        /// <remarks/>
        public event GetAllRolesByInstitutionCompletedEventHandler GetAllRolesByInstitutionCompleted;
        
        /// <remarks/>
        public event AddRolesToInstitutionCompletedEventHandler AddRolesToInstitutionCompleted;
        
        /// <remarks/>
        public event RemoveRolesFromInstitutionCompletedEventHandler RemoveRolesFromInstitutionCompleted;
        
        /// <remarks/>
        public event GetApprovalProfileByIdCompletedEventHandler GetApprovalProfileByIdCompleted;
        
        /// <remarks/>
        public event GetMerchantUserDeviceByClientIdCompletedEventHandler GetMerchantUserDeviceByClientIdCompleted;
        
        /// <remarks/>
        public event AddEmailNotificationForResetAndChangePwordForMFACompletedEventHandler AddEmailNotificationForResetAndChangePwordForMFACompleted;
        
        /// <remarks/>
        public event AddEmailNotificationForResetAndChangePwordCompletedEventHandler AddEmailNotificationForResetAndChangePwordCompleted;
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.vendor.example/direct/depositgateway/configwebservice/GetVersion", RequestNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", ResponseNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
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
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.vendor.example/direct/depositgateway/configwebservice/GetClientLocation", RequestNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", ResponseNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Syrinex.Direct.DepositGateway.Configuration.MerchantLocation GetClientLocation(System.Guid clientId) {
            object[] results = this.Invoke("GetClientLocation", new object[] {
                        clientId});
            return ((Syrinex.Direct.DepositGateway.Configuration.MerchantLocation)(results[0]));
        }
        
        /// <remarks/>
        public void GetClientLocationAsync(System.Guid clientId) {
            this.GetClientLocationAsync(clientId, null);
        }
        
        /// <remarks/>
        public void GetClientLocationAsync(System.Guid clientId, object userState) {
            if ((this.GetClientLocationOperationCompleted == null)) {
                this.GetClientLocationOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetClientLocationOperationCompleted);
            }
            this.InvokeAsync("GetClientLocation", new object[] {
                        clientId}, this.GetClientLocationOperationCompleted, userState);
        }
        
        private void OnGetClientLocationOperationCompleted(object arg) {
            if ((this.GetClientLocationCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetClientLocationCompleted(this, new GetClientLocationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.vendor.example/direct/depositgateway/configwebservice/GetClientScanner", RequestNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", ResponseNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Syrinex.Direct.DepositGateway.Configuration.Scanner GetClientScanner(System.Guid clientId) {
            object[] results = this.Invoke("GetClientScanner", new object[] {
                        clientId});
            return ((Syrinex.Direct.DepositGateway.Configuration.Scanner)(results[0]));
        }
        
        /// <remarks/>
        public void GetClientScannerAsync(System.Guid clientId) {
            this.GetClientScannerAsync(clientId, null);
        }
        
        /// <remarks/>
        public void GetClientScannerAsync(System.Guid clientId, object userState) {
            if ((this.GetClientScannerOperationCompleted == null)) {
                this.GetClientScannerOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetClientScannerOperationCompleted);
            }
            this.InvokeAsync("GetClientScanner", new object[] {
                        clientId}, this.GetClientScannerOperationCompleted, userState);
        }
        
        private void OnGetClientScannerOperationCompleted(object arg) {
            if ((this.GetClientScannerCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetClientScannerCompleted(this, new GetClientScannerCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.vendor.example/direct/depositgateway/configwebservice/RegisterBranchClient", RequestNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", ResponseNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int RegisterBranchClient(System.Guid clientId, string name, System.Guid branchId, System.Guid scannerId) {
            object[] results = this.Invoke("RegisterBranchClient", new object[] {
                        clientId,
                        name,
                        branchId,
                        scannerId});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void RegisterBranchClientAsync(System.Guid clientId, string name, System.Guid branchId, System.Guid scannerId) {
            this.RegisterBranchClientAsync(clientId, name, branchId, scannerId, null);
        }
        
        /// <remarks/>
        public void RegisterBranchClientAsync(System.Guid clientId, string name, System.Guid branchId, System.Guid scannerId, object userState) {
            if ((this.RegisterBranchClientOperationCompleted == null)) {
                this.RegisterBranchClientOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRegisterBranchClientOperationCompleted);
            }
            this.InvokeAsync("RegisterBranchClient", new object[] {
                        clientId,
                        name,
                        branchId,
                        scannerId}, this.RegisterBranchClientOperationCompleted, userState);
        }
        
        private void OnRegisterBranchClientOperationCompleted(object arg) {
            if ((this.RegisterBranchClientCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RegisterBranchClientCompleted(this, new RegisterBranchClientCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.vendor.example/direct/depositgateway/configwebservice/RegisterMerchantClient", RequestNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", ResponseNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int RegisterMerchantClient(System.Guid clientId, string name, System.Guid locationId, System.Guid scannerId) {
            object[] results = this.Invoke("RegisterMerchantClient", new object[] {
                        clientId,
                        name,
                        locationId,
                        scannerId});
            return ((int)(results[0]));
        }

        /// <remarks/>
        public void RegisterMerchantClientAsync(System.Guid clientId, string name, System.Guid locationId, System.Guid scannerId) {
            this.RegisterMerchantClientAsync(clientId, name, locationId, scannerId, null);
        }
        
        /// <remarks/>
        public void RegisterMerchantClientAsync(System.Guid clientId, string name, System.Guid locationId, System.Guid scannerId, object userState) {
            if ((this.RegisterMerchantClientOperationCompleted == null)) {
                this.RegisterMerchantClientOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRegisterMerchantClientOperationCompleted);
            }
            this.InvokeAsync("RegisterMerchantClient", new object[] {
                        clientId,
                        name,
                        locationId,
                        scannerId}, this.RegisterMerchantClientOperationCompleted, userState);
        }
        
        private void OnRegisterMerchantClientOperationCompleted(object arg) {
            if ((this.RegisterMerchantClientCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RegisterMerchantClientCompleted(this, new RegisterMerchantClientCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.vendor.example/direct/depositgateway/configwebservice/RegisterMerchantUserDevice", RequestNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", ResponseNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int RegisterMerchantUserDevice(System.Guid clientId, System.Guid locationId, System.Guid scannerId, string scannerHost) {
            object[] results = this.Invoke("RegisterMerchantUserDevice", new object[] {
                        clientId,
                        locationId,
                        scannerId,
                        scannerHost});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void RegisterMerchantUserDeviceAsync(System.Guid clientId, System.Guid locationId, System.Guid scannerId, string scannerHost) {
            this.RegisterMerchantUserDeviceAsync(clientId, locationId, scannerId, scannerHost, null);
        }
        
        /// <remarks/>
        public void RegisterMerchantUserDeviceAsync(System.Guid clientId, System.Guid locationId, System.Guid scannerId, string scannerHost, object userState) {
            if ((this.RegisterMerchantUserDeviceOperationCompleted == null)) {
                this.RegisterMerchantUserDeviceOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRegisterMerchantUserDeviceOperationCompleted);
            }
            this.InvokeAsync("RegisterMerchantUserDevice", new object[] {
                        clientId,
                        locationId,
                        scannerId,
                        scannerHost}, this.RegisterMerchantUserDeviceOperationCompleted, userState);
        }
        
        private void OnRegisterMerchantUserDeviceOperationCompleted(object arg) {
            if ((this.RegisterMerchantUserDeviceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RegisterMerchantUserDeviceCompleted(this, new RegisterMerchantUserDeviceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.vendor.example/direct/depositgateway/configwebservice/GetDisplayConfiguration", RequestNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", ResponseNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Syrinex.Direct.DepositGateway.Configuration.DisplayConfiguration GetDisplayConfiguration(System.Guid displayConfigurationId) {
            object[] results = this.Invoke("GetDisplayConfiguration", new object[] {
                        displayConfigurationId});
            return ((Syrinex.Direct.DepositGateway.Configuration.DisplayConfiguration)(results[0]));
        }
        
        /// <remarks/>
        public void GetDisplayConfigurationAsync(System.Guid displayConfigurationId) {
            this.GetDisplayConfigurationAsync(displayConfigurationId, null);
        }
        
        /// <remarks/>
        public void GetDisplayConfigurationAsync(System.Guid displayConfigurationId, object userState) {
            if ((this.GetDisplayConfigurationOperationCompleted == null)) {
                this.GetDisplayConfigurationOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetDisplayConfigurationOperationCompleted);
            }
            this.InvokeAsync("GetDisplayConfiguration", new object[] {
                        displayConfigurationId}, this.GetDisplayConfigurationOperationCompleted, userState);
        }
        
        private void OnGetDisplayConfigurationOperationCompleted(object arg) {
            if ((this.GetDisplayConfigurationCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetDisplayConfigurationCompleted(this, new GetDisplayConfigurationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.vendor.example/direct/depositgateway/configwebservice/GetDeviceConfiguration", RequestNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", ResponseNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Syrinex.Direct.DepositGateway.Configuration.DeviceConfiguration GetDeviceConfiguration(System.Guid deviceConfigurationId) {
            object[] results = this.Invoke("GetDeviceConfiguration", new object[] {
                        deviceConfigurationId});
            return ((Syrinex.Direct.DepositGateway.Configuration.DeviceConfiguration)(results[0]));
        }
        
        /// <remarks/>
        public void GetDeviceConfigurationAsync(System.Guid deviceConfigurationId) {
            this.GetDeviceConfigurationAsync(deviceConfigurationId, null);
        }
        
        /// <remarks/>
        public void GetDeviceConfigurationAsync(System.Guid deviceConfigurationId, object userState) {
            if ((this.GetDeviceConfigurationOperationCompleted == null)) {
                this.GetDeviceConfigurationOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetDeviceConfigurationOperationCompleted);
            }
            this.InvokeAsync("GetDeviceConfiguration", new object[] {
                        deviceConfigurationId}, this.GetDeviceConfigurationOperationCompleted, userState);
        }
        
        private void OnGetDeviceConfigurationOperationCompleted(object arg) {
            if ((this.GetDeviceConfigurationCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetDeviceConfigurationCompleted(this, new GetDeviceConfigurationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.vendor.example/direct/depositgateway/configwebservice/GetScannerByName", RequestNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", ResponseNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Syrinex.Direct.DepositGateway.Configuration.Scanner GetScannerByName(string scannerName) {
            object[] results = this.Invoke("GetScannerByName", new object[] {
                        scannerName});
            return ((Syrinex.Direct.DepositGateway.Configuration.Scanner)(results[0]));
        }
        
        /// <remarks/>
        public void GetScannerByNameAsync(string scannerName) {
            this.GetScannerByNameAsync(scannerName, null);
        }
        
        /// <remarks/>
        public void GetScannerByNameAsync(string scannerName, object userState) {
            if ((this.GetScannerByNameOperationCompleted == null)) {
                this.GetScannerByNameOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetScannerByNameOperationCompleted);
            }
            this.InvokeAsync("GetScannerByName", new object[] {
                        scannerName}, this.GetScannerByNameOperationCompleted, userState);
        }
        
        private void OnGetScannerByNameOperationCompleted(object arg) {
            if ((this.GetScannerByNameCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetScannerByNameCompleted(this, new GetScannerByNameCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.vendor.example/direct/depositgateway/configwebservice/GetInstitution", RequestNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", ResponseNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Syrinex.Direct.DepositGateway.Configuration.Institution GetInstitution(System.Guid institutionId) {
            object[] results = this.Invoke("GetInstitution", new object[] {
                        institutionId});
            return ((Syrinex.Direct.DepositGateway.Configuration.Institution)(results[0]));
        }
        
        /// <remarks/>
        public void GetInstitutionAsync(System.Guid institutionId) {
            this.GetInstitutionAsync(institutionId, null);
        }
        
        /// <remarks/>
        public void GetInstitutionAsync(System.Guid institutionId, object userState) {
            if ((this.GetInstitutionOperationCompleted == null)) {
                this.GetInstitutionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetInstitutionOperationCompleted);
            }
            this.InvokeAsync("GetInstitution", new object[] {
                        institutionId}, this.GetInstitutionOperationCompleted, userState);
        }
        
        private void OnGetInstitutionOperationCompleted(object arg) {
            if ((this.GetInstitutionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetInstitutionCompleted(this, new GetInstitutionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.vendor.example/direct/depositgateway/configwebservice/GetBranchClientSequencePrefix", RequestNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", ResponseNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int GetBranchClientSequencePrefix(System.Guid clientId) {
            object[] results = this.Invoke("GetBranchClientSequencePrefix", new object[] {
                        clientId});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void GetBranchClientSequencePrefixAsync(System.Guid clientId) {
            this.GetBranchClientSequencePrefixAsync(clientId, null);
        }
        
        /// <remarks/>
        public void GetBranchClientSequencePrefixAsync(System.Guid clientId, object userState) {
            if ((this.GetBranchClientSequencePrefixOperationCompleted == null)) {
                this.GetBranchClientSequencePrefixOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetBranchClientSequencePrefixOperationCompleted);
            }
            this.InvokeAsync("GetBranchClientSequencePrefix", new object[] {
                        clientId}, this.GetBranchClientSequencePrefixOperationCompleted, userState);
        }
        
        private void OnGetBranchClientSequencePrefixOperationCompleted(object arg) {
            if ((this.GetBranchClientSequencePrefixCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetBranchClientSequencePrefixCompleted(this, new GetBranchClientSequencePrefixCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.vendor.example/direct/depositgateway/configwebservice/GetMerchantClientSequencePrefix", RequestNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", ResponseNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int GetMerchantClientSequencePrefix(System.Guid clientId) {
            object[] results = this.Invoke("GetMerchantClientSequencePrefix", new object[] {
                        clientId});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void GetMerchantClientSequencePrefixAsync(System.Guid clientId) {
            this.GetMerchantClientSequencePrefixAsync(clientId, null);
        }
        
        /// <remarks/>
        public void GetMerchantClientSequencePrefixAsync(System.Guid clientId, object userState) {
            if ((this.GetMerchantClientSequencePrefixOperationCompleted == null)) {
                this.GetMerchantClientSequencePrefixOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetMerchantClientSequencePrefixOperationCompleted);
            }
            this.InvokeAsync("GetMerchantClientSequencePrefix", new object[] {
                        clientId}, this.GetMerchantClientSequencePrefixOperationCompleted, userState);
        }
        
        private void OnGetMerchantClientSequencePrefixOperationCompleted(object arg) {
            if ((this.GetMerchantClientSequencePrefixCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetMerchantClientSequencePrefixCompleted(this, new GetMerchantClientSequencePrefixCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.vendor.example/direct/depositgateway/configwebservice/GetMerchantByName", RequestNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", ResponseNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Syrinex.Direct.DepositGateway.Configuration.Merchant GetMerchantByName(string name, string userName) {
            object[] results = this.Invoke("GetMerchantByName", new object[] {
                        name,
                        userName});
            return ((Syrinex.Direct.DepositGateway.Configuration.Merchant)(results[0]));
        }
        
        /// <remarks/>
        public void GetMerchantByNameAsync(string name, string userName) {
            this.GetMerchantByNameAsync(name, userName, null);
        }
        
        /// <remarks/>
        public void GetMerchantByNameAsync(string name, string userName, object userState) {
            if ((this.GetMerchantByNameOperationCompleted == null)) {
                this.GetMerchantByNameOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetMerchantByNameOperationCompleted);
            }
            this.InvokeAsync("GetMerchantByName", new object[] {
                        name,
                        userName}, this.GetMerchantByNameOperationCompleted, userState);
        }
        
        private void OnGetMerchantByNameOperationCompleted(object arg) {
            if ((this.GetMerchantByNameCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetMerchantByNameCompleted(this, new GetMerchantByNameCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.vendor.example/direct/depositgateway/configwebservice/GetMerchantDepositHistoryDayLimit", RequestNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", ResponseNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int GetMerchantDepositHistoryDayLimit(System.Guid merchantId) {
            object[] results = this.Invoke("GetMerchantDepositHistoryDayLimit", new object[] {
                        merchantId});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void GetMerchantDepositHistoryDayLimitAsync(System.Guid merchantId) {
            this.GetMerchantDepositHistoryDayLimitAsync(merchantId, null);
        }
        
        /// <remarks/>
        public void GetMerchantDepositHistoryDayLimitAsync(System.Guid merchantId, object userState) {
            if ((this.GetMerchantDepositHistoryDayLimitOperationCompleted == null)) {
                this.GetMerchantDepositHistoryDayLimitOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetMerchantDepositHistoryDayLimitOperationCompleted);
            }
            this.InvokeAsync("GetMerchantDepositHistoryDayLimit", new object[] {
                        merchantId}, this.GetMerchantDepositHistoryDayLimitOperationCompleted, userState);
        }
        
        private void OnGetMerchantDepositHistoryDayLimitOperationCompleted(object arg) {
            if ((this.GetMerchantDepositHistoryDayLimitCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetMerchantDepositHistoryDayLimitCompleted(this, new GetMerchantDepositHistoryDayLimitCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.vendor.example/direct/depositgateway/configwebservice/GetMerchantAccountsByUserName", RequestNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", ResponseNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("MerchantAccount")]
        public Syrinex.Direct.DepositGateway.Configuration.MerchantAccount[] GetMerchantAccountsByUserName(System.Guid merchantId, string userName) {
            object[] results = this.Invoke("GetMerchantAccountsByUserName", new object[] {
                        merchantId,
                        userName});
            return ((Syrinex.Direct.DepositGateway.Configuration.MerchantAccount[])(results[0]));
        }
        
        /// <remarks/>
        public void GetMerchantAccountsByUserNameAsync(System.Guid merchantId, string userName) {
            this.GetMerchantAccountsByUserNameAsync(merchantId, userName, null);
        }
        
        /// <remarks/>
        public void GetMerchantAccountsByUserNameAsync(System.Guid merchantId, string userName, object userState) {
            if ((this.GetMerchantAccountsByUserNameOperationCompleted == null)) {
                this.GetMerchantAccountsByUserNameOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetMerchantAccountsByUserNameOperationCompleted);
            }
            this.InvokeAsync("GetMerchantAccountsByUserName", new object[] {
                        merchantId,
                        userName}, this.GetMerchantAccountsByUserNameOperationCompleted, userState);
        }
        
        private void OnGetMerchantAccountsByUserNameOperationCompleted(object arg) {
            if ((this.GetMerchantAccountsByUserNameCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetMerchantAccountsByUserNameCompleted(this, new GetMerchantAccountsByUserNameCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.vendor.example/direct/depositgateway/configwebservice/UpdateMerchantUserAccounts", RequestNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", ResponseNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void UpdateMerchantUserAccounts(System.Guid merchantId, string userName, [System.Xml.Serialization.XmlArrayItemAttribute("MerchantAccount")] Syrinex.Direct.DepositGateway.Configuration.MerchantAccount[] merchantAccounts) {
            this.Invoke("UpdateMerchantUserAccounts", new object[] {
                        merchantId,
                        userName,
                        merchantAccounts});
        }
        
        /// <remarks/>
        public void UpdateMerchantUserAccountsAsync(System.Guid merchantId, string userName, Syrinex.Direct.DepositGateway.Configuration.MerchantAccount[] merchantAccounts) {
            this.UpdateMerchantUserAccountsAsync(merchantId, userName, merchantAccounts, null);
        }
        
        /// <remarks/>
        public void UpdateMerchantUserAccountsAsync(System.Guid merchantId, string userName, Syrinex.Direct.DepositGateway.Configuration.MerchantAccount[] merchantAccounts, object userState) {
            if ((this.UpdateMerchantUserAccountsOperationCompleted == null)) {
                this.UpdateMerchantUserAccountsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateMerchantUserAccountsOperationCompleted);
            }
            this.InvokeAsync("UpdateMerchantUserAccounts", new object[] {
                        merchantId,
                        userName,
                        merchantAccounts}, this.UpdateMerchantUserAccountsOperationCompleted, userState);
        }
        
        private void OnUpdateMerchantUserAccountsOperationCompleted(object arg) {
            if ((this.UpdateMerchantUserAccountsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateMerchantUserAccountsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.vendor.example/direct/depositgateway/configwebservice/GetBranchByName", RequestNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", ResponseNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Syrinex.Direct.DepositGateway.Configuration.Branch GetBranchByName(string name, bool isInherited) {
            object[] results = this.Invoke("GetBranchByName", new object[] {
                        name,
                        isInherited});
            return ((Syrinex.Direct.DepositGateway.Configuration.Branch)(results[0]));
        }
        
        /// <remarks/>
        public void GetBranchByNameAsync(string name, bool isInherited) {
            this.GetBranchByNameAsync(name, isInherited, null);
        }
        
        /// <remarks/>
        public void GetBranchByNameAsync(string name, bool isInherited, object userState) {
            if ((this.GetBranchByNameOperationCompleted == null)) {
                this.GetBranchByNameOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetBranchByNameOperationCompleted);
            }
            this.InvokeAsync("GetBranchByName", new object[] {
                        name,
                        isInherited}, this.GetBranchByNameOperationCompleted, userState);
        }
        
        private void OnGetBranchByNameOperationCompleted(object arg) {
            if ((this.GetBranchByNameCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetBranchByNameCompleted(this, new GetBranchByNameCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.vendor.example/direct/depositgateway/configwebservice/AddEmailNotificationForResetAndChangePwordForMFA", RequestNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", ResponseNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool AddEmailNotificationForResetAndChangePwordForMFA(string pword, string emailTo, System.Guid scopeInstanceId) {
            object[] results = this.Invoke("AddEmailNotificationForResetAndChangePwordForMFA", new object[] {
                        pword,
                        emailTo,
                        scopeInstanceId});
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public void AddEmailNotificationForResetAndChangePwordForMFAAsync(string pword, string emailTo, System.Guid scopeInstanceId) {
            this.AddEmailNotificationForResetAndChangePwordForMFAAsync(pword, emailTo, scopeInstanceId, null);
        }
        
        /// <remarks/>
        public void AddEmailNotificationForResetAndChangePwordForMFAAsync(string pword, string emailTo, System.Guid scopeInstanceId, object userState) {
            if ((this.AddEmailNotificationForResetAndChangePwordForMFAOperationCompleted == null)) {
                this.AddEmailNotificationForResetAndChangePwordForMFAOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAddEmailNotificationForResetAndChangePwordForMFAOperationCompleted);
            }
            this.InvokeAsync("AddEmailNotificationForResetAndChangePwordForMFA", new object[] {
                        pword,
                        emailTo,
                        scopeInstanceId}, this.AddEmailNotificationForResetAndChangePwordForMFAOperationCompleted, userState);
        }
        
        private void OnAddEmailNotificationForResetAndChangePwordForMFAOperationCompleted(object arg) {
            if ((this.AddEmailNotificationForResetAndChangePwordForMFACompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AddEmailNotificationForResetAndChangePwordForMFACompleted(this, new AddEmailNotificationForResetAndChangePwordForMFACompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.vendor.example/direct/depositgateway/configwebservice/AddEmailNotificationForResetAndChangePword", RequestNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", ResponseNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool AddEmailNotificationForResetAndChangePword(string pword, string email, System.Guid scopeInstanceId, Syrinex.Direct.DepositGateway.Configuration.UserScope scope, Syrinex.Direct.DepositGateway.Configuration.PwordOperationType pwordOperation) {
            object[] results = this.Invoke("AddEmailNotificationForResetAndChangePword", new object[] {
                        pword,
                        email,
                        scopeInstanceId,
                        scope,
                        pwordOperation});
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public void AddEmailNotificationForResetAndChangePwordAsync(string pword, string email, System.Guid scopeInstanceId, Syrinex.Direct.DepositGateway.Configuration.UserScope scope, Syrinex.Direct.DepositGateway.Configuration.PwordOperationType pwordOperation) {
            this.AddEmailNotificationForResetAndChangePwordAsync(pword, email, scopeInstanceId, scope, pwordOperation, null);
        }
        
        /// <remarks/>
        public void AddEmailNotificationForResetAndChangePwordAsync(string pword, string email, System.Guid scopeInstanceId, Syrinex.Direct.DepositGateway.Configuration.UserScope scope, Syrinex.Direct.DepositGateway.Configuration.PwordOperationType pwordOperation, object userState) {
            if ((this.AddEmailNotificationForResetAndChangePwordOperationCompleted == null)) {
                this.AddEmailNotificationForResetAndChangePwordOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAddEmailNotificationForResetAndChangePwordOperationCompleted);
            }
            this.InvokeAsync("AddEmailNotificationForResetAndChangePword", new object[] {
                        pword,
                        email,
                        scopeInstanceId,
                        scope,
                        pwordOperation}, this.AddEmailNotificationForResetAndChangePwordOperationCompleted, userState);
        }
        
        private void OnAddEmailNotificationForResetAndChangePwordOperationCompleted(object arg) {
            if ((this.AddEmailNotificationForResetAndChangePwordCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AddEmailNotificationForResetAndChangePwordCompleted(this, new AddEmailNotificationForResetAndChangePwordCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.vendor.example/direct/depositgateway/configwebservice/GetBranchGroup", RequestNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", ResponseNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Syrinex.Direct.DepositGateway.Configuration.BranchGroup GetBranchGroup(System.Guid id) {
            object[] results = this.Invoke("GetBranchGroup", new object[] {
                        id});
            return ((Syrinex.Direct.DepositGateway.Configuration.BranchGroup)(results[0]));
        }
        
        /// <remarks/>
        public void GetBranchGroupAsync(System.Guid id) {
            this.GetBranchGroupAsync(id, null);
        }
        
        /// <remarks/>
        public void GetBranchGroupAsync(System.Guid id, object userState) {
            if ((this.GetBranchGroupOperationCompleted == null)) {
                this.GetBranchGroupOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetBranchGroupOperationCompleted);
            }
            this.InvokeAsync("GetBranchGroup", new object[] {
                        id}, this.GetBranchGroupOperationCompleted, userState);
        }
        
        private void OnGetBranchGroupOperationCompleted(object arg) {
            if ((this.GetBranchGroupCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetBranchGroupCompleted(this, new GetBranchGroupCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.vendor.example/direct/depositgateway/configwebservice/GetBranchGroupsByInstitution", RequestNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", ResponseNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("LightWeightConfigObject")]
        public Syrinex.Direct.DepositGateway.Configuration.LightWeightConfigObject[] GetBranchGroupsByInstitution(System.Guid institutionId) {
            object[] results = this.Invoke("GetBranchGroupsByInstitution", new object[] {
                        institutionId});
            return ((Syrinex.Direct.DepositGateway.Configuration.LightWeightConfigObject[])(results[0]));
        }
        
        /// <remarks/>
        public void GetBranchGroupsByInstitutionAsync(System.Guid institutionId) {
            this.GetBranchGroupsByInstitutionAsync(institutionId, null);
        }
        
        /// <remarks/>
        public void GetBranchGroupsByInstitutionAsync(System.Guid institutionId, object userState) {
            if ((this.GetBranchGroupsByInstitutionOperationCompleted == null)) {
                this.GetBranchGroupsByInstitutionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetBranchGroupsByInstitutionOperationCompleted);
            }
            this.InvokeAsync("GetBranchGroupsByInstitution", new object[] {
                        institutionId}, this.GetBranchGroupsByInstitutionOperationCompleted, userState);
        }
        
        private void OnGetBranchGroupsByInstitutionOperationCompleted(object arg) {
            if ((this.GetBranchGroupsByInstitutionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetBranchGroupsByInstitutionCompleted(this, new GetBranchGroupsByInstitutionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.vendor.example/direct/depositgateway/configwebservice/GetCountriesData", RequestNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", ResponseNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("LightWeightConfigObject")]
        public Syrinex.Direct.DepositGateway.Configuration.LightWeightConfigObject[] GetCountriesData() {
            object[] results = this.Invoke("GetCountriesData", new object[0]);
            return ((Syrinex.Direct.DepositGateway.Configuration.LightWeightConfigObject[])(results[0]));
        }
        
        /// <remarks/>
        public void GetCountriesDataAsync() {
            this.GetCountriesDataAsync(null);
        }
        
        /// <remarks/>
        public void GetCountriesDataAsync(object userState) {
            if ((this.GetCountriesDataOperationCompleted == null)) {
                this.GetCountriesDataOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetCountriesDataOperationCompleted);
            }
            this.InvokeAsync("GetCountriesData", new object[0], this.GetCountriesDataOperationCompleted, userState);
        }
        
        private void OnGetCountriesDataOperationCompleted(object arg) {
            if ((this.GetCountriesDataCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetCountriesDataCompleted(this, new GetCountriesDataCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.vendor.example/direct/depositgateway/configwebservice/GetBranchesByBranchGroup", RequestNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", ResponseNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("LightWeightConfigObject")]
        public Syrinex.Direct.DepositGateway.Configuration.LightWeightConfigObject[] GetBranchesByBranchGroup(System.Guid branchGroupId) {
            object[] results = this.Invoke("GetBranchesByBranchGroup", new object[] {
                        branchGroupId});
            return ((Syrinex.Direct.DepositGateway.Configuration.LightWeightConfigObject[])(results[0]));
        }
        
        /// <remarks/>
        public void GetBranchesByBranchGroupAsync(System.Guid branchGroupId) {
            this.GetBranchesByBranchGroupAsync(branchGroupId, null);
        }
        
        /// <remarks/>
        public void GetBranchesByBranchGroupAsync(System.Guid branchGroupId, object userState) {
            if ((this.GetBranchesByBranchGroupOperationCompleted == null)) {
                this.GetBranchesByBranchGroupOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetBranchesByBranchGroupOperationCompleted);
            }
            this.InvokeAsync("GetBranchesByBranchGroup", new object[] {
                        branchGroupId}, this.GetBranchesByBranchGroupOperationCompleted, userState);
        }
        
        private void OnGetBranchesByBranchGroupOperationCompleted(object arg) {
            if ((this.GetBranchesByBranchGroupCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetBranchesByBranchGroupCompleted(this, new GetBranchesByBranchGroupCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.vendor.example/direct/depositgateway/configwebservice/GetMerchantLocations", RequestNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", ResponseNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("MerchantLocation")]
        public Syrinex.Direct.DepositGateway.Configuration.MerchantLocation[] GetMerchantLocations(System.Guid merchantId) {
            object[] results = this.Invoke("GetMerchantLocations", new object[] {
                        merchantId});
            return ((Syrinex.Direct.DepositGateway.Configuration.MerchantLocation[])(results[0]));
        }
        
        /// <remarks/>
        public void GetMerchantLocationsAsync(System.Guid merchantId) {
            this.GetMerchantLocationsAsync(merchantId, null);
        }
        
        /// <remarks/>
        public void GetMerchantLocationsAsync(System.Guid merchantId, object userState) {
            if ((this.GetMerchantLocationsOperationCompleted == null)) {
                this.GetMerchantLocationsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetMerchantLocationsOperationCompleted);
            }
            this.InvokeAsync("GetMerchantLocations", new object[] {
                        merchantId}, this.GetMerchantLocationsOperationCompleted, userState);
        }
        
        private void OnGetMerchantLocationsOperationCompleted(object arg) {
            if ((this.GetMerchantLocationsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetMerchantLocationsCompleted(this, new GetMerchantLocationsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.vendor.example/direct/depositgateway/configwebservice/GetMerchantGroup", RequestNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", ResponseNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Syrinex.Direct.DepositGateway.Configuration.MerchantGroup GetMerchantGroup(System.Guid merchantGroupId) {
            object[] results = this.Invoke("GetMerchantGroup", new object[] {
                        merchantGroupId});
            return ((Syrinex.Direct.DepositGateway.Configuration.MerchantGroup)(results[0]));
        }
        
        /// <remarks/>
        public void GetMerchantGroupAsync(System.Guid merchantGroupId) {
            this.GetMerchantGroupAsync(merchantGroupId, null);
        }
        
        /// <remarks/>
        public void GetMerchantGroupAsync(System.Guid merchantGroupId, object userState) {
            if ((this.GetMerchantGroupOperationCompleted == null)) {
                this.GetMerchantGroupOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetMerchantGroupOperationCompleted);
            }
            this.InvokeAsync("GetMerchantGroup", new object[] {
                        merchantGroupId}, this.GetMerchantGroupOperationCompleted, userState);
        }
        
        private void OnGetMerchantGroupOperationCompleted(object arg) {
            if ((this.GetMerchantGroupCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetMerchantGroupCompleted(this, new GetMerchantGroupCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.vendor.example/direct/depositgateway/configwebservice/GetIqaConfiguration", RequestNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", ResponseNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Syrinex.Direct.DepositGateway.Configuration.IqaConfiguration GetIqaConfiguration(System.Guid iqaConfigurationId) {
            object[] results = this.Invoke("GetIqaConfiguration", new object[] {
                        iqaConfigurationId});
            return ((Syrinex.Direct.DepositGateway.Configuration.IqaConfiguration)(results[0]));
        }
        
        /// <remarks/>
        public void GetIqaConfigurationAsync(System.Guid iqaConfigurationId) {
            this.GetIqaConfigurationAsync(iqaConfigurationId, null);
        }
        
        /// <remarks/>
        public void GetIqaConfigurationAsync(System.Guid iqaConfigurationId, object userState) {
            if ((this.GetIqaConfigurationOperationCompleted == null)) {
                this.GetIqaConfigurationOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetIqaConfigurationOperationCompleted);
            }
            this.InvokeAsync("GetIqaConfiguration", new object[] {
                        iqaConfigurationId}, this.GetIqaConfigurationOperationCompleted, userState);
        }
        
        private void OnGetIqaConfigurationOperationCompleted(object arg) {
            if ((this.GetIqaConfigurationCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetIqaConfigurationCompleted(this, new GetIqaConfigurationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.vendor.example/direct/depositgateway/configwebservice/GetInstitutionByName", RequestNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", ResponseNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Syrinex.Direct.DepositGateway.Configuration.Institution GetInstitutionByName(string name) {
            object[] results = this.Invoke("GetInstitutionByName", new object[] {
                        name});
            return ((Syrinex.Direct.DepositGateway.Configuration.Institution)(results[0]));
        }
        
        /// <remarks/>
        public void GetInstitutionByNameAsync(string name) {
            this.GetInstitutionByNameAsync(name, null);
        }
        
        /// <remarks/>
        public void GetInstitutionByNameAsync(string name, object userState) {
            if ((this.GetInstitutionByNameOperationCompleted == null)) {
                this.GetInstitutionByNameOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetInstitutionByNameOperationCompleted);
            }
            this.InvokeAsync("GetInstitutionByName", new object[] {
                        name}, this.GetInstitutionByNameOperationCompleted, userState);
        }
        
        private void OnGetInstitutionByNameOperationCompleted(object arg) {
            if ((this.GetInstitutionByNameCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetInstitutionByNameCompleted(this, new GetInstitutionByNameCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.vendor.example/direct/depositgateway/configwebservice/GetDepositFields", RequestNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", ResponseNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string[] GetDepositFields() {
            object[] results = this.Invoke("GetDepositFields", new object[0]);
            return ((string[])(results[0]));
        }
        
        /// <remarks/>
        public void GetDepositFieldsAsync() {
            this.GetDepositFieldsAsync(null);
        }
        
        /// <remarks/>
        public void GetDepositFieldsAsync(object userState) {
            if ((this.GetDepositFieldsOperationCompleted == null)) {
                this.GetDepositFieldsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetDepositFieldsOperationCompleted);
            }
            this.InvokeAsync("GetDepositFields", new object[0], this.GetDepositFieldsOperationCompleted, userState);
        }
        
        private void OnGetDepositFieldsOperationCompleted(object arg) {
            if ((this.GetDepositFieldsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetDepositFieldsCompleted(this, new GetDepositFieldsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.vendor.example/direct/depositgateway/configwebservice/GetDepositItemFields", RequestNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", ResponseNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string[] GetDepositItemFields(string schemaName) {
            object[] results = this.Invoke("GetDepositItemFields", new object[] {
                        schemaName});
            return ((string[])(results[0]));
        }
        
        /// <remarks/>
        public void GetDepositItemFieldsAsync(string schemaName) {
            this.GetDepositItemFieldsAsync(schemaName, null);
        }
        
        /// <remarks/>
        public void GetDepositItemFieldsAsync(string schemaName, object userState) {
            if ((this.GetDepositItemFieldsOperationCompleted == null)) {
                this.GetDepositItemFieldsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetDepositItemFieldsOperationCompleted);
            }
            this.InvokeAsync("GetDepositItemFields", new object[] {
                        schemaName}, this.GetDepositItemFieldsOperationCompleted, userState);
        }
        
        private void OnGetDepositItemFieldsOperationCompleted(object arg) {
            if ((this.GetDepositItemFieldsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetDepositItemFieldsCompleted(this, new GetDepositItemFieldsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.vendor.example/direct/depositgateway/configwebservice/GetMerchantConfiguration", RequestNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", ResponseNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Syrinex.Direct.DepositGateway.Configuration.MerchantWebClientConfiguration GetMerchantConfiguration(string merchantName) {
            object[] results = this.Invoke("GetMerchantConfiguration", new object[] {
                        merchantName});
            return ((Syrinex.Direct.DepositGateway.Configuration.MerchantWebClientConfiguration)(results[0]));
        }
        
        /// <remarks/>
        public void GetMerchantConfigurationAsync(string merchantName) {
            this.GetMerchantConfigurationAsync(merchantName, null);
        }
        
        /// <remarks/>
        public void GetMerchantConfigurationAsync(string merchantName, object userState) {
            if ((this.GetMerchantConfigurationOperationCompleted == null)) {
                this.GetMerchantConfigurationOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetMerchantConfigurationOperationCompleted);
            }
            this.InvokeAsync("GetMerchantConfiguration", new object[] {
                        merchantName}, this.GetMerchantConfigurationOperationCompleted, userState);
        }
        
        private void OnGetMerchantConfigurationOperationCompleted(object arg) {
            if ((this.GetMerchantConfigurationCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetMerchantConfigurationCompleted(this, new GetMerchantConfigurationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.vendor.example/direct/depositgateway/configwebservice/GetWorkTypeListByDepositGroup", RequestNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", ResponseNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("WorkType")]
        public Syrinex.Direct.WorkType[] GetWorkTypeListByDepositGroup(System.Guid depositGroupId) {
            object[] results = this.Invoke("GetWorkTypeListByDepositGroup", new object[] {
                        depositGroupId});
            return ((Syrinex.Direct.WorkType[])(results[0]));
        }
        
        /// <remarks/>
        public void GetWorkTypeListByDepositGroupAsync(System.Guid depositGroupId) {
            this.GetWorkTypeListByDepositGroupAsync(depositGroupId, null);
        }
        
        /// <remarks/>
        public void GetWorkTypeListByDepositGroupAsync(System.Guid depositGroupId, object userState) {
            if ((this.GetWorkTypeListByDepositGroupOperationCompleted == null)) {
                this.GetWorkTypeListByDepositGroupOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetWorkTypeListByDepositGroupOperationCompleted);
            }
            this.InvokeAsync("GetWorkTypeListByDepositGroup", new object[] {
                        depositGroupId}, this.GetWorkTypeListByDepositGroupOperationCompleted, userState);
        }
        
        private void OnGetWorkTypeListByDepositGroupOperationCompleted(object arg) {
            if ((this.GetWorkTypeListByDepositGroupCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetWorkTypeListByDepositGroupCompleted(this, new GetWorkTypeListByDepositGroupCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.vendor.example/direct/depositgateway/configwebservice/GetWorkTypeListByBranchName", RequestNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", ResponseNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("WorkType")]
        public Syrinex.Direct.WorkType[] GetWorkTypeListByBranchName(string branchName) {
            object[] results = this.Invoke("GetWorkTypeListByBranchName", new object[] {
                        branchName});
            return ((Syrinex.Direct.WorkType[])(results[0]));
        }
        
        /// <remarks/>
        public void GetWorkTypeListByBranchNameAsync(string branchName) {
            this.GetWorkTypeListByBranchNameAsync(branchName, null);
        }
        
        /// <remarks/>
        public void GetWorkTypeListByBranchNameAsync(string branchName, object userState) {
            if ((this.GetWorkTypeListByBranchNameOperationCompleted == null)) {
                this.GetWorkTypeListByBranchNameOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetWorkTypeListByBranchNameOperationCompleted);
            }
            this.InvokeAsync("GetWorkTypeListByBranchName", new object[] {
                        branchName}, this.GetWorkTypeListByBranchNameOperationCompleted, userState);
        }
        
        private void OnGetWorkTypeListByBranchNameOperationCompleted(object arg) {
            if ((this.GetWorkTypeListByBranchNameCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetWorkTypeListByBranchNameCompleted(this, new GetWorkTypeListByBranchNameCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.vendor.example/direct/depositgateway/configwebservice/AddAchOptOutAccount", RequestNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", ResponseNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool AddAchOptOutAccount(Syrinex.Ach.OptOut.AchOptOutAccount achOptOutAccount, bool canBeInherited, string userName, string entityName, Syrinex.Direct.DepositGateway.Configuration.UserScope scope) {
            object[] results = this.Invoke("AddAchOptOutAccount", new object[] {
                        achOptOutAccount,
                        canBeInherited,
                        userName,
                        entityName,
                        scope});
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public void AddAchOptOutAccountAsync(Syrinex.Ach.OptOut.AchOptOutAccount achOptOutAccount, bool canBeInherited, string userName, string entityName, Syrinex.Direct.DepositGateway.Configuration.UserScope scope) {
            this.AddAchOptOutAccountAsync(achOptOutAccount, canBeInherited, userName, entityName, scope, null);
        }
        
        /// <remarks/>
        public void AddAchOptOutAccountAsync(Syrinex.Ach.OptOut.AchOptOutAccount achOptOutAccount, bool canBeInherited, string userName, string entityName, Syrinex.Direct.DepositGateway.Configuration.UserScope scope, object userState) {
            if ((this.AddAchOptOutAccountOperationCompleted == null)) {
                this.AddAchOptOutAccountOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAddAchOptOutAccountOperationCompleted);
            }
            this.InvokeAsync("AddAchOptOutAccount", new object[] {
                        achOptOutAccount,
                        canBeInherited,
                        userName,
                        entityName,
                        scope}, this.AddAchOptOutAccountOperationCompleted, userState);
        }
        
        private void OnAddAchOptOutAccountOperationCompleted(object arg) {
            if ((this.AddAchOptOutAccountCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AddAchOptOutAccountCompleted(this, new AddAchOptOutAccountCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.vendor.example/direct/depositgateway/configwebservice/RemoveAchOptOutAccount", RequestNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", ResponseNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool RemoveAchOptOutAccount(Syrinex.Ach.OptOut.AchOptOutAccount achOptOutAccount, string userName, string entityName, Syrinex.Direct.DepositGateway.Configuration.UserScope scope) {
            object[] results = this.Invoke("RemoveAchOptOutAccount", new object[] {
                        achOptOutAccount,
                        userName,
                        entityName,
                        scope});
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public void RemoveAchOptOutAccountAsync(Syrinex.Ach.OptOut.AchOptOutAccount achOptOutAccount, string userName, string entityName, Syrinex.Direct.DepositGateway.Configuration.UserScope scope) {
            this.RemoveAchOptOutAccountAsync(achOptOutAccount, userName, entityName, scope, null);
        }
        
        /// <remarks/>
        public void RemoveAchOptOutAccountAsync(Syrinex.Ach.OptOut.AchOptOutAccount achOptOutAccount, string userName, string entityName, Syrinex.Direct.DepositGateway.Configuration.UserScope scope, object userState) {
            if ((this.RemoveAchOptOutAccountOperationCompleted == null)) {
                this.RemoveAchOptOutAccountOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRemoveAchOptOutAccountOperationCompleted);
            }
            this.InvokeAsync("RemoveAchOptOutAccount", new object[] {
                        achOptOutAccount,
                        userName,
                        entityName,
                        scope}, this.RemoveAchOptOutAccountOperationCompleted, userState);
        }
        
        private void OnRemoveAchOptOutAccountOperationCompleted(object arg) {
            if ((this.RemoveAchOptOutAccountCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RemoveAchOptOutAccountCompleted(this, new RemoveAchOptOutAccountCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.vendor.example/direct/depositgateway/configwebservice/GetAchOptOutAccounts", RequestNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", ResponseNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("AchOptOutAccount")]
        public Syrinex.Ach.OptOut.AchOptOutAccount[] GetAchOptOutAccounts(System.Guid entityId) {
            object[] results = this.Invoke("GetAchOptOutAccounts", new object[] {
                        entityId});
            return ((Syrinex.Ach.OptOut.AchOptOutAccount[])(results[0]));
        }
        
        /// <remarks/>
        public void GetAchOptOutAccountsAsync(System.Guid entityId) {
            this.GetAchOptOutAccountsAsync(entityId, null);
        }
        
        /// <remarks/>
        public void GetAchOptOutAccountsAsync(System.Guid entityId, object userState) {
            if ((this.GetAchOptOutAccountsOperationCompleted == null)) {
                this.GetAchOptOutAccountsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetAchOptOutAccountsOperationCompleted);
            }
            this.InvokeAsync("GetAchOptOutAccounts", new object[] {
                        entityId}, this.GetAchOptOutAccountsOperationCompleted, userState);
        }
        
        private void OnGetAchOptOutAccountsOperationCompleted(object arg) {
            if ((this.GetAchOptOutAccountsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetAchOptOutAccountsCompleted(this, new GetAchOptOutAccountsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.vendor.example/direct/depositgateway/configwebservice/SearchAchOptOutAccounts", RequestNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", ResponseNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("AchOptOutAccount")]
        public Syrinex.Ach.OptOut.AchOptOutAccount[] SearchAchOptOutAccounts(System.Guid entityId, string routingNumber, string accountNumber) {
            object[] results = this.Invoke("SearchAchOptOutAccounts", new object[] {
                        entityId,
                        routingNumber,
                        accountNumber});
            return ((Syrinex.Ach.OptOut.AchOptOutAccount[])(results[0]));
        }
        
        /// <remarks/>
        public void SearchAchOptOutAccountsAsync(System.Guid entityId, string routingNumber, string accountNumber) {
            this.SearchAchOptOutAccountsAsync(entityId, routingNumber, accountNumber, null);
        }
        
        /// <remarks/>
        public void SearchAchOptOutAccountsAsync(System.Guid entityId, string routingNumber, string accountNumber, object userState) {
            if ((this.SearchAchOptOutAccountsOperationCompleted == null)) {
                this.SearchAchOptOutAccountsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSearchAchOptOutAccountsOperationCompleted);
            }
            this.InvokeAsync("SearchAchOptOutAccounts", new object[] {
                        entityId,
                        routingNumber,
                        accountNumber}, this.SearchAchOptOutAccountsOperationCompleted, userState);
        }
        
        private void OnSearchAchOptOutAccountsOperationCompleted(object arg) {
            if ((this.SearchAchOptOutAccountsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SearchAchOptOutAccountsCompleted(this, new SearchAchOptOutAccountsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.vendor.example/direct/depositgateway/configwebservice/GetDuplicateOptOutAccounts", RequestNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", ResponseNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("DuplicateOptOutAccount")]
        public Syrinex.Direct.DepositGateway.Configuration.DuplicateOptOutAccount[] GetDuplicateOptOutAccounts(System.Guid institutionId) {
            object[] results = this.Invoke("GetDuplicateOptOutAccounts", new object[] {
                        institutionId});
            return ((Syrinex.Direct.DepositGateway.Configuration.DuplicateOptOutAccount[])(results[0]));
        }
        
        /// <remarks/>
        public void GetDuplicateOptOutAccountsAsync(System.Guid institutionId) {
            this.GetDuplicateOptOutAccountsAsync(institutionId, null);
        }
        
        /// <remarks/>
        public void GetDuplicateOptOutAccountsAsync(System.Guid institutionId, object userState) {
            if ((this.GetDuplicateOptOutAccountsOperationCompleted == null)) {
                this.GetDuplicateOptOutAccountsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetDuplicateOptOutAccountsOperationCompleted);
            }
            this.InvokeAsync("GetDuplicateOptOutAccounts", new object[] {
                        institutionId}, this.GetDuplicateOptOutAccountsOperationCompleted, userState);
        }
        
        private void OnGetDuplicateOptOutAccountsOperationCompleted(object arg) {
            if ((this.GetDuplicateOptOutAccountsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetDuplicateOptOutAccountsCompleted(this, new GetDuplicateOptOutAccountsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.vendor.example/direct/depositgateway/configwebservice/GetClientBranchConfiguration", RequestNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", ResponseNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Syrinex.Direct.DepositGateway.Configuration.BranchConfiguration GetClientBranchConfiguration(string branchName) {
            object[] results = this.Invoke("GetClientBranchConfiguration", new object[] {
                        branchName});
            return ((Syrinex.Direct.DepositGateway.Configuration.BranchConfiguration)(results[0]));
        }
        
        /// <remarks/>
        public void GetClientBranchConfigurationAsync(string branchName) {
            this.GetClientBranchConfigurationAsync(branchName, null);
        }
        
        /// <remarks/>
        public void GetClientBranchConfigurationAsync(string branchName, object userState) {
            if ((this.GetClientBranchConfigurationOperationCompleted == null)) {
                this.GetClientBranchConfigurationOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetClientBranchConfigurationOperationCompleted);
            }
            this.InvokeAsync("GetClientBranchConfiguration", new object[] {
                        branchName}, this.GetClientBranchConfigurationOperationCompleted, userState);
        }
        
        private void OnGetClientBranchConfigurationOperationCompleted(object arg) {
            if ((this.GetClientBranchConfigurationCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetClientBranchConfigurationCompleted(this, new GetClientBranchConfigurationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.vendor.example/direct/depositgateway/configwebservice/GetApiBranchConfiguration", RequestNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", ResponseNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Syrinex.Direct.DepositGateway.Configuration.BranchConfiguration GetApiBranchConfiguration(string branchName) {
            object[] results = this.Invoke("GetApiBranchConfiguration", new object[] {
                        branchName});
            return ((Syrinex.Direct.DepositGateway.Configuration.BranchConfiguration)(results[0]));
        }
        
        /// <remarks/>
        public void GetApiBranchConfigurationAsync(string branchName) {
            this.GetApiBranchConfigurationAsync(branchName, null);
        }
        
        /// <remarks/>
        public void GetApiBranchConfigurationAsync(string branchName, object userState) {
            if ((this.GetApiBranchConfigurationOperationCompleted == null)) {
                this.GetApiBranchConfigurationOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetApiBranchConfigurationOperationCompleted);
            }
            this.InvokeAsync("GetApiBranchConfiguration", new object[] {
                        branchName}, this.GetApiBranchConfigurationOperationCompleted, userState);
        }
        
        private void OnGetApiBranchConfigurationOperationCompleted(object arg) {
            if ((this.GetApiBranchConfigurationCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetApiBranchConfigurationCompleted(this, new GetApiBranchConfigurationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.vendor.example/direct/depositgateway/configwebservice/GetBranchProfileFileBytes", RequestNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", ResponseNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] GetBranchProfileFileBytes(System.Guid fileId) {
            object[] results = this.Invoke("GetBranchProfileFileBytes", new object[] {
                        fileId});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        public void GetBranchProfileFileBytesAsync(System.Guid fileId) {
            this.GetBranchProfileFileBytesAsync(fileId, null);
        }
        
        /// <remarks/>
        public void GetBranchProfileFileBytesAsync(System.Guid fileId, object userState) {
            if ((this.GetBranchProfileFileBytesOperationCompleted == null)) {
                this.GetBranchProfileFileBytesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetBranchProfileFileBytesOperationCompleted);
            }
            this.InvokeAsync("GetBranchProfileFileBytes", new object[] {
                        fileId}, this.GetBranchProfileFileBytesOperationCompleted, userState);
        }
        
        private void OnGetBranchProfileFileBytesOperationCompleted(object arg) {
            if ((this.GetBranchProfileFileBytesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetBranchProfileFileBytesCompleted(this, new GetBranchProfileFileBytesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.vendor.example/direct/depositgateway/configwebservice/GetBranchProfileByName", RequestNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", ResponseNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Syrinex.Direct.DepositGateway.Configuration.BranchProfile GetBranchProfileByName(string profileName) {
            object[] results = this.Invoke("GetBranchProfileByName", new object[] {
                        profileName});
            return ((Syrinex.Direct.DepositGateway.Configuration.BranchProfile)(results[0]));
        }
        
        /// <remarks/>
        public void GetBranchProfileByNameAsync(string profileName) {
            this.GetBranchProfileByNameAsync(profileName, null);
        }
        
        /// <remarks/>
        public void GetBranchProfileByNameAsync(string profileName, object userState) {
            if ((this.GetBranchProfileByNameOperationCompleted == null)) {
                this.GetBranchProfileByNameOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetBranchProfileByNameOperationCompleted);
            }
            this.InvokeAsync("GetBranchProfileByName", new object[] {
                        profileName}, this.GetBranchProfileByNameOperationCompleted, userState);
        }
        
        private void OnGetBranchProfileByNameOperationCompleted(object arg) {
            if ((this.GetBranchProfileByNameCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetBranchProfileByNameCompleted(this, new GetBranchProfileByNameCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.vendor.example/direct/depositgateway/configwebservice/GetBranchProfile", RequestNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", ResponseNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Syrinex.Direct.DepositGateway.Configuration.BranchProfile GetBranchProfile(System.Guid profileId) {
            object[] results = this.Invoke("GetBranchProfile", new object[] {
                        profileId});
            return ((Syrinex.Direct.DepositGateway.Configuration.BranchProfile)(results[0]));
        }
        
        /// <remarks/>
        public void GetBranchProfileAsync(System.Guid profileId) {
            this.GetBranchProfileAsync(profileId, null);
        }
        
        /// <remarks/>
        public void GetBranchProfileAsync(System.Guid profileId, object userState) {
            if ((this.GetBranchProfileOperationCompleted == null)) {
                this.GetBranchProfileOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetBranchProfileOperationCompleted);
            }
            this.InvokeAsync("GetBranchProfile", new object[] {
                        profileId}, this.GetBranchProfileOperationCompleted, userState);
        }
        
        private void OnGetBranchProfileOperationCompleted(object arg) {
            if ((this.GetBranchProfileCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetBranchProfileCompleted(this, new GetBranchProfileCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.vendor.example/direct/depositgateway/configwebservice/IsClientBranchConfigurationUpToDate", RequestNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", ResponseNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool IsClientBranchConfigurationUpToDate(string branchName, System.DateTime lastUpdated) {
            object[] results = this.Invoke("IsClientBranchConfigurationUpToDate", new object[] {
                        branchName,
                        lastUpdated});
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public void IsClientBranchConfigurationUpToDateAsync(string branchName, System.DateTime lastUpdated) {
            this.IsClientBranchConfigurationUpToDateAsync(branchName, lastUpdated, null);
        }
        
        /// <remarks/>
        public void IsClientBranchConfigurationUpToDateAsync(string branchName, System.DateTime lastUpdated, object userState) {
            if ((this.IsClientBranchConfigurationUpToDateOperationCompleted == null)) {
                this.IsClientBranchConfigurationUpToDateOperationCompleted = new System.Threading.SendOrPostCallback(this.OnIsClientBranchConfigurationUpToDateOperationCompleted);
            }
            this.InvokeAsync("IsClientBranchConfigurationUpToDate", new object[] {
                        branchName,
                        lastUpdated}, this.IsClientBranchConfigurationUpToDateOperationCompleted, userState);
        }
        
        private void OnIsClientBranchConfigurationUpToDateOperationCompleted(object arg) {
            if ((this.IsClientBranchConfigurationUpToDateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.IsClientBranchConfigurationUpToDateCompleted(this, new IsClientBranchConfigurationUpToDateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.vendor.example/direct/depositgateway/configwebservice/IsApiBranchConfigurationUpToDate", RequestNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", ResponseNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool IsApiBranchConfigurationUpToDate(string branchName, System.DateTime lastUpdated) {
            object[] results = this.Invoke("IsApiBranchConfigurationUpToDate", new object[] {
                        branchName,
                        lastUpdated});
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public void IsApiBranchConfigurationUpToDateAsync(string branchName, System.DateTime lastUpdated) {
            this.IsApiBranchConfigurationUpToDateAsync(branchName, lastUpdated, null);
        }
        
        /// <remarks/>
        public void IsApiBranchConfigurationUpToDateAsync(string branchName, System.DateTime lastUpdated, object userState) {
            if ((this.IsApiBranchConfigurationUpToDateOperationCompleted == null)) {
                this.IsApiBranchConfigurationUpToDateOperationCompleted = new System.Threading.SendOrPostCallback(this.OnIsApiBranchConfigurationUpToDateOperationCompleted);
            }
            this.InvokeAsync("IsApiBranchConfigurationUpToDate", new object[] {
                        branchName,
                        lastUpdated}, this.IsApiBranchConfigurationUpToDateOperationCompleted, userState);
        }
        
        private void OnIsApiBranchConfigurationUpToDateOperationCompleted(object arg) {
            if ((this.IsApiBranchConfigurationUpToDateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.IsApiBranchConfigurationUpToDateCompleted(this, new IsApiBranchConfigurationUpToDateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.vendor.example/direct/depositgateway/configwebservice/GetMerchantAccountsByMerchant", RequestNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", ResponseNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("MerchantAccount")]
        public Syrinex.Direct.DepositGateway.Configuration.MerchantAccount[] GetMerchantAccountsByMerchant(System.Guid merchantId) {
            object[] results = this.Invoke("GetMerchantAccountsByMerchant", new object[] {
                        merchantId});
            return ((Syrinex.Direct.DepositGateway.Configuration.MerchantAccount[])(results[0]));
        }
        
        /// <remarks/>
        public void GetMerchantAccountsByMerchantAsync(System.Guid merchantId) {
            this.GetMerchantAccountsByMerchantAsync(merchantId, null);
        }
        
        /// <remarks/>
        public void GetMerchantAccountsByMerchantAsync(System.Guid merchantId, object userState) {
            if ((this.GetMerchantAccountsByMerchantOperationCompleted == null)) {
                this.GetMerchantAccountsByMerchantOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetMerchantAccountsByMerchantOperationCompleted);
            }
            this.InvokeAsync("GetMerchantAccountsByMerchant", new object[] {
                        merchantId}, this.GetMerchantAccountsByMerchantOperationCompleted, userState);
        }
        
        private void OnGetMerchantAccountsByMerchantOperationCompleted(object arg) {
            if ((this.GetMerchantAccountsByMerchantCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetMerchantAccountsByMerchantCompleted(this, new GetMerchantAccountsByMerchantCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.vendor.example/direct/depositgateway/configwebservice/GetAllATMProfiles", RequestNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", ResponseNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("ATMProfilesWithProperties")]
        public Syrinex.Direct.DepositGateway.Configuration.ATMProfilesWithProperties[] GetAllATMProfiles() {
            object[] results = this.Invoke("GetAllATMProfiles", new object[0]);
            return ((Syrinex.Direct.DepositGateway.Configuration.ATMProfilesWithProperties[])(results[0]));
        }
        
        /// <remarks/>
        public void GetAllATMProfilesAsync() {
            this.GetAllATMProfilesAsync(null);
        }
        
        /// <remarks/>
        public void GetAllATMProfilesAsync(object userState) {
            if ((this.GetAllATMProfilesOperationCompleted == null)) {
                this.GetAllATMProfilesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetAllATMProfilesOperationCompleted);
            }
            this.InvokeAsync("GetAllATMProfiles", new object[0], this.GetAllATMProfilesOperationCompleted, userState);
        }
        
        private void OnGetAllATMProfilesOperationCompleted(object arg) {
            if ((this.GetAllATMProfilesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetAllATMProfilesCompleted(this, new GetAllATMProfilesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.vendor.example/direct/depositgateway/configwebservice/GetATMProfile", RequestNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", ResponseNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Syrinex.Direct.DepositGateway.Configuration.GetATMProfileResponse GetATMProfile(Syrinex.Direct.DepositGateway.Configuration.GetATMProfileRequest request) {
            object[] results = this.Invoke("GetATMProfile", new object[] {
                        request});
            return ((Syrinex.Direct.DepositGateway.Configuration.GetATMProfileResponse)(results[0]));
        }
        
        /// <remarks/>
        public void GetATMProfileAsync(Syrinex.Direct.DepositGateway.Configuration.GetATMProfileRequest request) {
            this.GetATMProfileAsync(request, null);
        }
        
        /// <remarks/>
        public void GetATMProfileAsync(Syrinex.Direct.DepositGateway.Configuration.GetATMProfileRequest request, object userState) {
            if ((this.GetATMProfileOperationCompleted == null)) {
                this.GetATMProfileOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetATMProfileOperationCompleted);
            }
            this.InvokeAsync("GetATMProfile", new object[] {
                        request}, this.GetATMProfileOperationCompleted, userState);
        }
        
        private void OnGetATMProfileOperationCompleted(object arg) {
            if ((this.GetATMProfileCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetATMProfileCompleted(this, new GetATMProfileCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.vendor.example/direct/depositgateway/configwebservice/GetATMDevice", RequestNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", ResponseNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Guid GetATMDevice(System.Guid atmProfileId, string captureDeviceId) {
            object[] results = this.Invoke("GetATMDevice", new object[] {
                        atmProfileId,
                        captureDeviceId});
            return ((System.Guid)(results[0]));
        }
        
        /// <remarks/>
        public void GetATMDeviceAsync(System.Guid atmProfileId, string captureDeviceId) {
            this.GetATMDeviceAsync(atmProfileId, captureDeviceId, null);
        }
        
        /// <remarks/>
        public void GetATMDeviceAsync(System.Guid atmProfileId, string captureDeviceId, object userState) {
            if ((this.GetATMDeviceOperationCompleted == null)) {
                this.GetATMDeviceOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetATMDeviceOperationCompleted);
            }
            this.InvokeAsync("GetATMDevice", new object[] {
                        atmProfileId,
                        captureDeviceId}, this.GetATMDeviceOperationCompleted, userState);
        }
        
        private void OnGetATMDeviceOperationCompleted(object arg) {
            if ((this.GetATMDeviceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetATMDeviceCompleted(this, new GetATMDeviceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.vendor.example/direct/depositgateway/configwebservice/GetAllRolesByInstitution", RequestNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", ResponseNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string[] GetAllRolesByInstitution(System.Guid institutionId) {
            object[] results = this.Invoke("GetAllRolesByInstitution", new object[] {
                        institutionId});
            return ((string[])(results[0]));
        }
        
        /// <remarks/>
        public void GetAllRolesByInstitutionAsync(System.Guid institutionId) {
            this.GetAllRolesByInstitutionAsync(institutionId, null);
        }
        
        /// <remarks/>
        public void GetAllRolesByInstitutionAsync(System.Guid institutionId, object userState) {
            if ((this.GetAllRolesByInstitutionOperationCompleted == null)) {
                this.GetAllRolesByInstitutionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetAllRolesByInstitutionOperationCompleted);
            }
            this.InvokeAsync("GetAllRolesByInstitution", new object[] {
                        institutionId}, this.GetAllRolesByInstitutionOperationCompleted, userState);
        }
        
        private void OnGetAllRolesByInstitutionOperationCompleted(object arg) {
            if ((this.GetAllRolesByInstitutionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetAllRolesByInstitutionCompleted(this, new GetAllRolesByInstitutionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.vendor.example/direct/depositgateway/configwebservice/AddRolesToInstitution", RequestNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", ResponseNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool AddRolesToInstitution(System.Guid institutionId, string[] roles) {
            object[] results = this.Invoke("AddRolesToInstitution", new object[] {
                        institutionId,
                        roles});
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public void AddRolesToInstitutionAsync(System.Guid institutionId, string[] roles) {
            this.AddRolesToInstitutionAsync(institutionId, roles, null);
        }
        
        /// <remarks/>
        public void AddRolesToInstitutionAsync(System.Guid institutionId, string[] roles, object userState) {
            if ((this.AddRolesToInstitutionOperationCompleted == null)) {
                this.AddRolesToInstitutionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAddRolesToInstitutionOperationCompleted);
            }
            this.InvokeAsync("AddRolesToInstitution", new object[] {
                        institutionId,
                        roles}, this.AddRolesToInstitutionOperationCompleted, userState);
        }
        
        private void OnAddRolesToInstitutionOperationCompleted(object arg) {
            if ((this.AddRolesToInstitutionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AddRolesToInstitutionCompleted(this, new AddRolesToInstitutionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.vendor.example/direct/depositgateway/configwebservice/RemoveRolesFromInstitution", RequestNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", ResponseNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool RemoveRolesFromInstitution(System.Guid institutionId, string[] roles) {
            object[] results = this.Invoke("RemoveRolesFromInstitution", new object[] {
                        institutionId,
                        roles});
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public void RemoveRolesFromInstitutionAsync(System.Guid institutionId, string[] roles) {
            this.RemoveRolesFromInstitutionAsync(institutionId, roles, null);
        }
        
        /// <remarks/>
        public void RemoveRolesFromInstitutionAsync(System.Guid institutionId, string[] roles, object userState) {
            if ((this.RemoveRolesFromInstitutionOperationCompleted == null)) {
                this.RemoveRolesFromInstitutionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRemoveRolesFromInstitutionOperationCompleted);
            }
            this.InvokeAsync("RemoveRolesFromInstitution", new object[] {
                        institutionId,
                        roles}, this.RemoveRolesFromInstitutionOperationCompleted, userState);
        }
        
        private void OnRemoveRolesFromInstitutionOperationCompleted(object arg) {
            if ((this.RemoveRolesFromInstitutionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RemoveRolesFromInstitutionCompleted(this, new RemoveRolesFromInstitutionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.vendor.example/direct/depositgateway/configwebservice/GetApprovalProfileById", RequestNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", ResponseNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Syrinex.Direct.DepositGateway.Configuration.ApprovalProfile GetApprovalProfileById(System.Guid approvalProfileId) {
            object[] results = this.Invoke("GetApprovalProfileById", new object[] {
                        approvalProfileId});
            return ((Syrinex.Direct.DepositGateway.Configuration.ApprovalProfile)(results[0]));
        }
        
        /// <remarks/>
        public void GetApprovalProfileByIdAsync(System.Guid approvalProfileId) {
            this.GetApprovalProfileByIdAsync(approvalProfileId, null);
        }
        
        /// <remarks/>
        public void GetApprovalProfileByIdAsync(System.Guid approvalProfileId, object userState) {
            if ((this.GetApprovalProfileByIdOperationCompleted == null)) {
                this.GetApprovalProfileByIdOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetApprovalProfileByIdOperationCompleted);
            }
            this.InvokeAsync("GetApprovalProfileById", new object[] {
                        approvalProfileId}, this.GetApprovalProfileByIdOperationCompleted, userState);
        }
        
        private void OnGetApprovalProfileByIdOperationCompleted(object arg) {
            if ((this.GetApprovalProfileByIdCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetApprovalProfileByIdCompleted(this, new GetApprovalProfileByIdCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.vendor.example/direct/depositgateway/configwebservice/GetMerchantUserDeviceByClientId", RequestNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", ResponseNamespace="http://schemas.vendor.example/direct/depositgateway/configwebservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Syrinex.Direct.DepositGateway.Configuration.MerchantUserDevice GetMerchantUserDeviceByClientId(System.Guid clientId) {
            object[] results = this.Invoke("GetMerchantUserDeviceByClientId", new object[] {
                        clientId});
            return ((Syrinex.Direct.DepositGateway.Configuration.MerchantUserDevice)(results[0]));
        }
        
        /// <remarks/>
        public void GetMerchantUserDeviceByClientIdAsync(System.Guid clientId) {
            this.GetMerchantUserDeviceByClientIdAsync(clientId, null);
        }
        
        /// <remarks/>
        public void GetMerchantUserDeviceByClientIdAsync(System.Guid clientId, object userState) {
            if ((this.GetMerchantUserDeviceByClientIdOperationCompleted == null)) {
                this.GetMerchantUserDeviceByClientIdOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetMerchantUserDeviceByClientIdOperationCompleted);
            }
            this.InvokeAsync("GetMerchantUserDeviceByClientId", new object[] {
                        clientId}, this.GetMerchantUserDeviceByClientIdOperationCompleted, userState);
        }
        
        private void OnGetMerchantUserDeviceByClientIdOperationCompleted(object arg) {
            if ((this.GetMerchantUserDeviceByClientIdCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetMerchantUserDeviceByClientIdCompleted(this, new GetMerchantUserDeviceByClientIdCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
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
