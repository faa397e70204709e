#pragma warning disable 1591

namespace WELSAVO.AmountRecognition.EltalinService
{
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class EltalinServiceClient : System.ServiceModel.ClientBase<WELSAVO.AmountRecognition.EltalinService.IEltalinService>, WELSAVO.AmountRecognition.EltalinService.IEltalinService
    {
        private BeginOperationDelegate onBeginValidateCheckDelegate;
        
        private EndOperationDelegate onEndValidateCheckDelegate;
        
        private System.Threading.SendOrPostCallback onValidateCheckCompletedDelegate;
        
        private BeginOperationDelegate onBeginValidateCheckMultiDelegate;
        
        private EndOperationDelegate onEndValidateCheckMultiDelegate;
        
        private System.Threading.SendOrPostCallback onValidateCheckMultiCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetHealthInfoDelegate;
        
        private EndOperationDelegate onEndGetHealthInfoDelegate;
        
        private System.Threading.SendOrPostCallback onGetHealthInfoCompletedDelegate;
        
        private BeginOperationDelegate onBeginCancelDelegate;
        
        private EndOperationDelegate onEndCancelDelegate;
        
        private System.Threading.SendOrPostCallback onCancelCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetProfilesDelegate;
        
        private EndOperationDelegate onEndGetProfilesDelegate;
        
        private System.Threading.SendOrPostCallback onGetProfilesCompletedDelegate;
        
        public EltalinServiceClient()
        {
        }
        
        public EltalinServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName)
        {
        }
        
        public EltalinServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }
        
        public EltalinServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }
        
        public EltalinServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress)
        {
        }

        public event System.EventHandler<ValidateCheckCompletedEventArgs> ValidateCheckCompleted;
        
        public event System.EventHandler<ValidateCheckMultiCompletedEventArgs> ValidateCheckMultiCompleted;
        
        public event System.EventHandler<GetHealthInfoCompletedEventArgs> GetHealthInfoCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> CancelCompleted;
        
        public event System.EventHandler<GetProfilesCompletedEventArgs> GetProfilesCompleted;

        public WELSAVO.AmountRecognition.EltalinService.ValidationResponse ValidateCheck(WELSAVO.AmountRecognition.EltalinService.ValidationRequest checkImageDataRequest, int timeout)
        {
            return base.Channel.ValidateCheck(checkImageDataRequest, timeout);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginValidateCheck(WELSAVO.AmountRecognition.EltalinService.ValidationRequest checkImageDataRequest, int timeout, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginValidateCheck(checkImageDataRequest, timeout, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public WELSAVO.AmountRecognition.EltalinService.ValidationResponse EndValidateCheck(System.IAsyncResult result)
        {
            return base.Channel.EndValidateCheck(result);
        }

        private System.IAsyncResult OnBeginValidateCheck(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            WELSAVO.AmountRecognition.EltalinService.ValidationRequest checkImageDataRequest = ((WELSAVO.AmountRecognition.EltalinService.ValidationRequest)(inValues[0]));
            int timeout = ((int)(inValues[1]));
            return this.BeginValidateCheck(checkImageDataRequest, timeout, callback, asyncState);
        }
        
        private object[] OnEndValidateCheck(System.IAsyncResult result)
        {
            WELSAVO.AmountRecognition.EltalinService.ValidationResponse retVal = this.EndValidateCheck(result);
            return new object[] {
                    retVal};
        }
        
        private void OnValidateCheckCompleted(object state)
        {
            if ((this.ValidateCheckCompleted != null))
            {
                System.ServiceModel.ClientBase<WELSAVO.AmountRecognition.EltalinService.IEltalinService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WELSAVO.AmountRecognition.EltalinService.IEltalinService>.InvokeAsyncCompletedEventArgs)(state));
                this.ValidateCheckCompleted(this, new ValidateCheckCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ValidateCheckAsync(WELSAVO.AmountRecognition.EltalinService.ValidationRequest checkImageDataRequest, int timeout)
        {
            this.ValidateCheckAsync(checkImageDataRequest, timeout, null);
        }
        
        public void ValidateCheckAsync(WELSAVO.AmountRecognition.EltalinService.ValidationRequest checkImageDataRequest, int timeout, object userState)
        {
            if ((this.onBeginValidateCheckDelegate == null))
            {
                this.onBeginValidateCheckDelegate = new BeginOperationDelegate(this.OnBeginValidateCheck);
            }
            if ((this.onEndValidateCheckDelegate == null))
            {
                this.onEndValidateCheckDelegate = new EndOperationDelegate(this.OnEndValidateCheck);
            }
            if ((this.onValidateCheckCompletedDelegate == null))
            {
                this.onValidateCheckCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnValidateCheckCompleted);
            }
            base.InvokeAsync(this.onBeginValidateCheckDelegate, new object[] {
                        checkImageDataRequest,
                        timeout}, this.onEndValidateCheckDelegate, this.onValidateCheckCompletedDelegate, userState);
        }
        
        public System.Collections.Generic.List<WELSAVO.AmountRecognition.EltalinService.ValidationResponse> ValidateCheckMulti(System.Collections.Generic.List<WELSAVO.AmountRecognition.EltalinService.ValidationRequest> checkImageDataRequestList, int timeout)
        {
            return base.Channel.ValidateCheckMulti(checkImageDataRequestList, timeout);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginValidateCheckMulti(System.Collections.Generic.List<WELSAVO.AmountRecognition.EltalinService.ValidationRequest> checkImageDataRequestList, int timeout, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginValidateCheckMulti(checkImageDataRequestList, timeout, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.Generic.List<WELSAVO.AmountRecognition.EltalinService.ValidationResponse> EndValidateCheckMulti(System.IAsyncResult result)
        {
            return base.Channel.EndValidateCheckMulti(result);
        }
        
        private System.IAsyncResult OnBeginValidateCheckMulti(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            System.Collections.Generic.List<WELSAVO.AmountRecognition.EltalinService.ValidationRequest> checkImageDataRequestList = ((System.Collections.Generic.List<WELSAVO.AmountRecognition.EltalinService.ValidationRequest>)(inValues[0]));
            int timeout = ((int)(inValues[1]));
            return this.BeginValidateCheckMulti(checkImageDataRequestList, timeout, callback, asyncState);
        }
        
        private object[] OnEndValidateCheckMulti(System.IAsyncResult result)
        {
            System.Collections.Generic.List<WELSAVO.AmountRecognition.EltalinService.ValidationResponse> retVal = this.EndValidateCheckMulti(result);
            return new object[] {
                    retVal};
        }
        
        private void OnValidateCheckMultiCompleted(object state)
        {
            if ((this.ValidateCheckMultiCompleted != null))
            {
                System.ServiceModel.ClientBase<WELSAVO.AmountRecognition.EltalinService.IEltalinService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WELSAVO.AmountRecognition.EltalinService.IEltalinService>.InvokeAsyncCompletedEventArgs)(state));
                this.ValidateCheckMultiCompleted(this, new ValidateCheckMultiCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ValidateCheckMultiAsync(System.Collections.Generic.List<WELSAVO.AmountRecognition.EltalinService.ValidationRequest> checkImageDataRequestList, int timeout)
        {
            this.ValidateCheckMultiAsync(checkImageDataRequestList, timeout, null);
        }
        
        public void ValidateCheckMultiAsync(System.Collections.Generic.List<WELSAVO.AmountRecognition.EltalinService.ValidationRequest> checkImageDataRequestList, int timeout, object userState)
        {
            if ((this.onBeginValidateCheckMultiDelegate == null))
            {
                this.onBeginValidateCheckMultiDelegate = new BeginOperationDelegate(this.OnBeginValidateCheckMulti);
            }
            if ((this.onEndValidateCheckMultiDelegate == null))
            {
                this.onEndValidateCheckMultiDelegate = new EndOperationDelegate(this.OnEndValidateCheckMulti);
            }
            if ((this.onValidateCheckMultiCompletedDelegate == null))
            {
                this.onValidateCheckMultiCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnValidateCheckMultiCompleted);
            }
            base.InvokeAsync(this.onBeginValidateCheckMultiDelegate, new object[] {
                        checkImageDataRequestList,
                        timeout}, this.onEndValidateCheckMultiDelegate, this.onValidateCheckMultiCompletedDelegate, userState);
        }
        
        public WELSAVO.AmountRecognition.EltalinService.HealthResponse GetHealthInfo()
        {
            return base.Channel.GetHealthInfo();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetHealthInfo(System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetHealthInfo(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public WELSAVO.AmountRecognition.EltalinService.HealthResponse EndGetHealthInfo(System.IAsyncResult result)
        {
            return base.Channel.EndGetHealthInfo(result);
        }
        
        private System.IAsyncResult OnBeginGetHealthInfo(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            return this.BeginGetHealthInfo(callback, asyncState);
        }
        
        private object[] OnEndGetHealthInfo(System.IAsyncResult result)
        {
            WELSAVO.AmountRecognition.EltalinService.HealthResponse retVal = this.EndGetHealthInfo(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetHealthInfoCompleted(object state)
        {
            if ((this.GetHealthInfoCompleted != null))
            {
                System.ServiceModel.ClientBase<WELSAVO.AmountRecognition.EltalinService.IEltalinService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WELSAVO.AmountRecognition.EltalinService.IEltalinService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetHealthInfoCompleted(this, new GetHealthInfoCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetHealthInfoAsync()
        {
            this.GetHealthInfoAsync(null);
        }
        
        public void GetHealthInfoAsync(object userState)
        {
            if ((this.onBeginGetHealthInfoDelegate == null))
            {
                this.onBeginGetHealthInfoDelegate = new BeginOperationDelegate(this.OnBeginGetHealthInfo);
            }
            if ((this.onEndGetHealthInfoDelegate == null))
            {
                this.onEndGetHealthInfoDelegate = new EndOperationDelegate(this.OnEndGetHealthInfo);
            }
            if ((this.onGetHealthInfoCompletedDelegate == null))
            {
                this.onGetHealthInfoCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetHealthInfoCompleted);
            }
            base.InvokeAsync(this.onBeginGetHealthInfoDelegate, null, this.onEndGetHealthInfoDelegate, this.onGetHealthInfoCompletedDelegate, userState);
        }
        
        public void Cancel()
        {
            base.Channel.Cancel();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCancel(System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginCancel(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndCancel(System.IAsyncResult result)
        {
            base.Channel.EndCancel(result);
        }
        
        private System.IAsyncResult OnBeginCancel(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            return this.BeginCancel(callback, asyncState);
        }
        
        private object[] OnEndCancel(System.IAsyncResult result)
        {
            this.EndCancel(result);
            return null;
        }
        
        private void OnCancelCompleted(object state)
        {
            if ((this.CancelCompleted != null))
            {
                System.ServiceModel.ClientBase<WELSAVO.AmountRecognition.EltalinService.IEltalinService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WELSAVO.AmountRecognition.EltalinService.IEltalinService>.InvokeAsyncCompletedEventArgs)(state));
                this.CancelCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CancelAsync()
        {
            this.CancelAsync(null);
        }
        
        public void CancelAsync(object userState)
        {
            if ((this.onBeginCancelDelegate == null))
            {
                this.onBeginCancelDelegate = new BeginOperationDelegate(this.OnBeginCancel);
            }
            if ((this.onEndCancelDelegate == null))
            {
                this.onEndCancelDelegate = new EndOperationDelegate(this.OnEndCancel);
            }
            if ((this.onCancelCompletedDelegate == null))
            {
                this.onCancelCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCancelCompleted);
            }
            base.InvokeAsync(this.onBeginCancelDelegate, null, this.onEndCancelDelegate, this.onCancelCompletedDelegate, userState);
        }
        
        public System.Collections.Generic.Dictionary<string, WELSAVO.AmountRecognition.EltalinService.TestProfile> GetProfiles(System.Collections.Generic.List<string> listOfProfiles)
        {
            return base.Channel.GetProfiles(listOfProfiles);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetProfiles(System.Collections.Generic.List<string> listOfProfiles, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetProfiles(listOfProfiles, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.Generic.Dictionary<string, WELSAVO.AmountRecognition.EltalinService.TestProfile> EndGetProfiles(System.IAsyncResult result)
        {
            return base.Channel.EndGetProfiles(result);
        }
        
        private System.IAsyncResult OnBeginGetProfiles(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            System.Collections.Generic.List<string> listOfProfiles = ((System.Collections.Generic.List<string>)(inValues[0]));
            return this.BeginGetProfiles(listOfProfiles, callback, asyncState);
        }
        
        private object[] OnEndGetProfiles(System.IAsyncResult result)
        {
            System.Collections.Generic.Dictionary<string, WELSAVO.AmountRecognition.EltalinService.TestProfile> retVal = this.EndGetProfiles(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetProfilesCompleted(object state)
        {
            if ((this.GetProfilesCompleted != null))
            {
                System.ServiceModel.ClientBase<WELSAVO.AmountRecognition.EltalinService.IEltalinService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WELSAVO.AmountRecognition.EltalinService.IEltalinService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetProfilesCompleted(this, new GetProfilesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetProfilesAsync(System.Collections.Generic.List<string> listOfProfiles)
        {
            this.GetProfilesAsync(listOfProfiles, null);
        }
        
        public void GetProfilesAsync(System.Collections.Generic.List<string> listOfProfiles, object userState)
        {
            if ((this.onBeginGetProfilesDelegate == null))
            {
                this.onBeginGetProfilesDelegate = new BeginOperationDelegate(this.OnBeginGetProfiles);
            }
            if ((this.onEndGetProfilesDelegate == null))
            {
                this.onEndGetProfilesDelegate = new EndOperationDelegate(this.OnEndGetProfiles);
            }
            if ((this.onGetProfilesCompletedDelegate == null))
            {
                this.onGetProfilesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetProfilesCompleted);
            }
            base.InvokeAsync(this.onBeginGetProfilesDelegate, new object[] {
                        listOfProfiles}, this.onEndGetProfilesDelegate, this.onGetProfilesCompletedDelegate, userState);
        }
    }
}
#pragma warning restore 1591
