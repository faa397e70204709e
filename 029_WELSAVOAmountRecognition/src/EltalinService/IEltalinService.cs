namespace WELSAVO.AmountRecognition.EltalinService {
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="EltalinService.IEltalinService")]
    public interface IEltalinService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEltalinService/ValidateCheck", ReplyAction="http://tempuri.org/IEltalinService/ValidateCheckResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(WELSAVO.AmountRecognition.EltalinService.MaxRequestsFault), Action="http://tempuri.org/IEltalinService/ValidateCheckMaxRequestsFaultFault", Name="MaxRequestsFault", Namespace="http://schemas.datacontract.org/2004/07/OCAnywhereServices.Service")]
        [System.ServiceModel.FaultContractAttribute(typeof(WELSAVO.AmountRecognition.EltalinService.ServerDisconnectedFault), Action="http://tempuri.org/IEltalinService/ValidateCheckServerDisconnectedFaultFault", Name="ServerDisconnectedFault", Namespace="http://schemas.datacontract.org/2004/07/OCAnywhereServices.Service")]
        [System.ServiceModel.FaultContractAttribute(typeof(WELSAVO.AmountRecognition.EltalinService.BadIntegrationFault), Action="http://tempuri.org/IEltalinService/ValidateCheckBadIntegrationFaultFault", Name="BadIntegrationFault", Namespace="http://schemas.datacontract.org/2004/07/OCAnywhereServices.Service")]
        WELSAVO.AmountRecognition.EltalinService.ValidationResponse ValidateCheck(WELSAVO.AmountRecognition.EltalinService.ValidationRequest checkImageDataRequest, int timeout);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IEltalinService/ValidateCheck", ReplyAction="http://tempuri.org/IEltalinService/ValidateCheckResponse")]
        System.IAsyncResult BeginValidateCheck(WELSAVO.AmountRecognition.EltalinService.ValidationRequest checkImageDataRequest, int timeout, System.AsyncCallback callback, object asyncState);

        WELSAVO.AmountRecognition.EltalinService.ValidationResponse EndValidateCheck(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEltalinService/ValidateCheckMulti", ReplyAction="http://tempuri.org/IEltalinService/ValidateCheckMultiResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(WELSAVO.AmountRecognition.EltalinService.ServerDisconnectedFault), Action="http://tempuri.org/IEltalinService/ValidateCheckMultiServerDisconnectedFaultFault", Name="ServerDisconnectedFault", Namespace="http://schemas.datacontract.org/2004/07/OCAnywhereServices.Service")]
        [System.ServiceModel.FaultContractAttribute(typeof(WELSAVO.AmountRecognition.EltalinService.BadIntegrationFault), Action="http://tempuri.org/IEltalinService/ValidateCheckMultiBadIntegrationFaultFault", Name="BadIntegrationFault", Namespace="http://schemas.datacontract.org/2004/07/OCAnywhereServices.Service")]
        [System.ServiceModel.FaultContractAttribute(typeof(WELSAVO.AmountRecognition.EltalinService.MaxRequestsFault), Action="http://tempuri.org/IEltalinService/ValidateCheckMultiMaxRequestsFaultFault", Name="MaxRequestsFault", Namespace="http://schemas.datacontract.org/2004/07/OCAnywhereServices.Service")]
        System.Collections.Generic.List<WELSAVO.AmountRecognition.EltalinService.ValidationResponse> ValidateCheckMulti(System.Collections.Generic.List<WELSAVO.AmountRecognition.EltalinService.ValidationRequest> checkImageDataRequestList, int timeout);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IEltalinService/ValidateCheckMulti", ReplyAction="http://tempuri.org/IEltalinService/ValidateCheckMultiResponse")]
        System.IAsyncResult BeginValidateCheckMulti(System.Collections.Generic.List<WELSAVO.AmountRecognition.EltalinService.ValidationRequest> checkImageDataRequestList, int timeout, System.AsyncCallback callback, object asyncState);

        System.Collections.Generic.List<WELSAVO.AmountRecognition.EltalinService.ValidationResponse> EndValidateCheckMulti(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEltalinService/GetHealthInfo", ReplyAction="http://tempuri.org/IEltalinService/GetHealthInfoResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(WELSAVO.AmountRecognition.EltalinService.BadIntegrationFault), Action="http://tempuri.org/IEltalinService/GetHealthInfoBadIntegrationFaultFault", Name="BadIntegrationFault", Namespace="http://schemas.datacontract.org/2004/07/OCAnywhereServices.Service")]
        WELSAVO.AmountRecognition.EltalinService.HealthResponse GetHealthInfo();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IEltalinService/GetHealthInfo", ReplyAction="http://tempuri.org/IEltalinService/GetHealthInfoResponse")]
        System.IAsyncResult BeginGetHealthInfo(System.AsyncCallback callback, object asyncState);

        WELSAVO.AmountRecognition.EltalinService.HealthResponse EndGetHealthInfo(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEltalinService/Cancel", ReplyAction="http://tempuri.org/IEltalinService/CancelResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(WELSAVO.AmountRecognition.EltalinService.BadIntegrationFault), Action="http://tempuri.org/IEltalinService/CancelBadIntegrationFaultFault", Name="BadIntegrationFault", Namespace="http://schemas.datacontract.org/2004/07/OCAnywhereServices.Service")]
        void Cancel();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IEltalinService/Cancel", ReplyAction="http://tempuri.org/IEltalinService/CancelResponse")]
        System.IAsyncResult BeginCancel(System.AsyncCallback callback, object asyncState);

        void EndCancel(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEltalinService/GetProfiles", ReplyAction="http://tempuri.org/IEltalinService/GetProfilesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(WELSAVO.AmountRecognition.EltalinService.BadIntegrationFault), Action="http://tempuri.org/IEltalinService/GetProfilesBadIntegrationFaultFault", Name="BadIntegrationFault", Namespace="http://schemas.datacontract.org/2004/07/OCAnywhereServices.Service")]
        System.Collections.Generic.Dictionary<string, WELSAVO.AmountRecognition.EltalinService.TestProfile> GetProfiles(System.Collections.Generic.List<string> listOfProfiles);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IEltalinService/GetProfiles", ReplyAction="http://tempuri.org/IEltalinService/GetProfilesResponse")]
        System.IAsyncResult BeginGetProfiles(System.Collections.Generic.List<string> listOfProfiles, System.AsyncCallback callback, object asyncState);

        System.Collections.Generic.Dictionary<string, WELSAVO.AmountRecognition.EltalinService.TestProfile> EndGetProfiles(System.IAsyncResult result);
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ChannelType", Namespace="http://schemas.datacontract.org/2004/07/OCAnywhereServices.Data")]
    public enum ChannelType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Mobile = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Atm = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Kiosk = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Merchant = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Consumer = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Teller = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Other = 6,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ErrorCodes", Namespace="http://schemas.datacontract.org/2004/07/OCAnywhereServices.Data")]
    public enum ErrorCodes : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ErrorOk = 1000,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CannotLoadUserDepository = 1001,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WrongUsernamePassword = 1002,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CannotConnectToEngine = 1003,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InternalQueueFull = 1004,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ProfileDoesNotExist = 1005,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MissingOrBadInputData = 1006,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UnderAmountThreshold = 1007,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FieldNotRecognized = 1008,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RecognitionScoreTooLow = 1009,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ValidationCanceledByUser = 1010,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BlackListMissing = 1011,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CannotLoadFraudDll = 1012,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SerenoFailure = 1013,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ImagePage", Namespace="http://schemas.datacontract.org/2004/07/OCAnywhereServices.Data")]
    public enum ImagePage : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Front = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Back = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FrontAndBack = 2,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="RecoDocumentType", Namespace="http://schemas.datacontract.org/2004/07/OCAnywhereServices.Data")]
    public enum RecoDocumentType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PersonalCheck = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BusinessCheck = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MoneyOrder = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TravelerCheck = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Undefined = 4,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="RecoField", Namespace="http://schemas.datacontract.org/2004/07/OCAnywhereServices.Data")]
    public enum RecoField : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Car = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Lar = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Amount = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Micr = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Payee = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Payer = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Signature = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Document = 7,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Date = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RearEndorsement = 9,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ValidationResultType", Namespace="http://schemas.datacontract.org/2004/07/OCAnywhereServices.Data")]
    public enum ValidationResultType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NotTested = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Failed = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Passed = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Skipped = 3,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ValidationType", Namespace="http://schemas.datacontract.org/2004/07/OCAnywhereServices.Data")]
    public enum ValidationType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Amount = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AmountVerification = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Discrepancy = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ImageQuality = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PayeeVsAccount = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PayerVsAccount = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Signature = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Endorsement = 7,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DocType = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Date = 9,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Sereno = 10,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CheckOutOfState = 11,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NotToExceed = 12,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TwoSigRequired = 13,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Cash = 14,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PayeePayer = 15,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DepositOutOfState = 16,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PayerBlackList = 17,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PayerSuspicious = 18,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NewAccount = 19,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Duplicated = 20,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PadDetected = 21,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AccountBlackList = 22,
    }
}
