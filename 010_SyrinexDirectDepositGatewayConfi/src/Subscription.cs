/*
 * Models report e-mail subscriptions and the names used to build their report parameters. A
 * Subscription holds addressing, subject, priority, render format, a SubscriptionSchedule and a
 * list of SubscribedReports. Each SubscribedReports row pairs an int ReportConfigurationId with
 * one parameter's name, display name and value. SubscriptionDynamicParameter describes a
 * parameter's prompt, type, default, allowed values, grouping and entered value. Two constant
 * classes supply the string keys for report lists, parameters and parameter names.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace Syrinex.Direct.DepositGateway.Configuration
{
    [Serializable()]
    [XmlType(Namespace = "http://schemas.depositgateway.example/direct/depositgateway/config")]
    [System.Diagnostics.DebuggerDisplay("SubscriptionId={SubscriptionId} ReportConfigurationId={ReportConfigurationId} ParameterName={ParameterName} ParameterValue={ParameterValue}")]
    public class SubscribedReports : ConfigurationObjectBase
    {
        /// <summary>
        /// This has the same Guid type as Subscription.SubscriptionId, while ReportConfigurationId
        /// is an int like ReportConfiguration.ReportConfigurationId.
        /// </summary>
        private Guid _subscriptionId = Guid.Empty;
        private int _reportConfigurationId;
        private string _reportName = string.Empty;
        private string _reportDisplayName = string.Empty;
        /// <summary>
        /// Each row carries a single parameter. The DebuggerDisplay shows both ids with
        /// ParameterName and ParameterValue, so rows for the same report can be told apart while
        /// debugging.
        /// </summary>
        private string _parameterName = string.Empty; 
        private string _parameterDisplayName = string.Empty;
        private string _parameterValue = string.Empty;
        /// <summary>
        /// This class keeps its own field for State. The internal constructor passes its argument
        /// only to ConfigurationObjectBase and never assigns this field, so after
        /// SubscribedReports(state), State still returns the enum's default until it is set.
        /// </summary>
        private ObjectState _state;


        public SubscribedReports() { }

        /// <summary>
        /// Being internal, this constructor is callable only from the same assembly; XmlSerializer
        /// and outside callers use the public parameterless constructor.
        /// </summary>
        internal SubscribedReports(ObjectState state)
            : base(state)
        {
            
        }
    

        public Guid SubscriptionId
        {
            get
            {
                return _subscriptionId;
            }
            set
            {
                _subscriptionId = value;
            }
        }

        public int ReportConfigurationId
        {
            get
            {
                return _reportConfigurationId;
            }
            set
            {
                _reportConfigurationId = value;
            }
        }

        public string ReportName
        {
            get
            {
                return _reportName;
            }
            set
            {
                _reportName = value;
            }
        }

        public string ReportDisplayName
        {
            get
            {
                return _reportDisplayName;
            }
            set
            {
                _reportDisplayName = value;
            }
        }

        public string ParameterName
        {
            get
            {
                return _parameterName;
            }
            set
            {
                _parameterName = value;
            }
        }

        public string ParameterDisplayName
        {
            get
            {
                return _parameterDisplayName;
            }
            set
            {
                _parameterDisplayName = value;
            }
        }

        public string ParameterValue
        {
            get
            {
                return _parameterValue;
            }
            set
            {
                _parameterValue = value;
            }
        }

        public ObjectState State
        {
            get
            {
                return _state;
            }
            set
            {
                _state = value;
            }
        }
    }

    #region SubscriptionDynamicParameters
    /// <summary>
    /// Plain holder for one dynamic report parameter; each member is a field-backed property with
    /// no validation.
    /// </summary>
    public class SubscriptionDynamicParameter
    {
        private string _name = string.Empty;
        private string _prompt = string.Empty;
        private string _dataType = string.Empty;
        private string _default = string.Empty;
        /// <summary>
        /// Unlike the string fields, this list has no initializer and stays null until assigned, so
        /// callers must check ValidValues for null before enumerating it.
        /// </summary>
        private List<string> _validValues;
        private bool _multiValue;
        private bool _allowBlank;
        private bool _nullable;
        /// <summary>
        /// Both start at 0; ReportDynamicConstants.GroupNo and ReportDynamicConstants.DisplayOrder
        /// carry these same names as strings.
        /// </summary>
        private int _groupNo;
        private int _displayOrder;
        /// <summary>
        /// Starts as string.Empty and is separate from Default, so a parameter keeps both its
        /// default and the value entered for it.
        /// </summary>
        private string _inputValue = string.Empty;
        private bool _hidden;

        public SubscriptionDynamicParameter()
        {

        }

        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        public string Prompt
        {
            get
            {
                return _prompt;
            }
            set
            {
                _prompt = value;
            }
        }

        public string DataType
        {
            get
            {
                return _dataType;
            }
            set
            {
                _dataType = value;
            }
        }

        public string Default
        {
            get
            {
                return _default;
            }
            set
            {
                _default = value;
            }
        }

        public List<string> ValidValues
        {
            get
            {
                return _validValues;
            }
            set
            {
                _validValues = value;
            }
        }

        public bool MultiValue
        {
            get
            {
                return _multiValue;
            }
            set
            {
                _multiValue = value;
            }
        }

        public bool AllowBlank
        {
            get
            {
                return _allowBlank;
            }
            set
            {
                _allowBlank = value;
            }
        }

        public bool Nullable
        {
            get
            {
                return _nullable;
            }
            set
            {
                _nullable = value;
            }
        }

        public int GroupNo
        {
            get
            {
                return _groupNo;
            }
            set
            {
                _groupNo = value;
            }
        }

        public int DisplayOrder
        {
            get
            {
                return _displayOrder;
            }
            set
            {
                _displayOrder = value;
            }
        }

        public string InputValue
        {
            get
            {
                return _inputValue;
            }
            set
            {
                _inputValue = value;
            }
        }

        public bool Hidden
        {
            get
            {
                return _hidden;
            }
            set
            {
                _hidden = value;
            }
        }

    }

    /// <summary>
    /// Each constant's value is the same text as its name, so using the constant instead of a
    /// literal lets the compiler catch misspellings.
    /// </summary>
    public class ReportKeyConstants
    {
        public const string ReportsList = "ReportsList";
        public const string ReportParameters = "ReportParameters";
        public const string ReportParameterValues = "ReportParameterValues";
        public const string ReportMultiSelectParameters = "ReportMultiSelectParameters";
        public const string ReportParamGroups = "ReportParamGroups";
        public const string WorkTypes = "WorkTypes";
    }

    /// <summary>
    /// Holds only constants. Many values equal their names, but several do not: Institution is
    /// "InstitutionId", Roles is "RoleId", BranchWorkType is "BranchWorkTypeName", ReportType is
    /// "Type", and SelectIQA1 is "Select IQA1" with a space. Code must therefore match on the
    /// value, not on the constant's name.
    /// </summary>
    [Serializable()]
    public sealed class ReportDynamicConstants
    {
        #region from rs reports
        public const string StartDate = "StartDate";
        public const string EndDate = "EndDate";
        public const string Institution = "InstitutionId";
        public const string ApprovalProfile = "ApprovalProfileId";
        public const string MerchantGroup = "MerchantGroupId";
        public const string BranchGroup = "BranchGroupId";
        public const string Merchant = "MerchantId";
        public const string Branch = "BranchId";
        public const string Status = "Status";
        public const string OutofBandStatus = "OutofBandStatus";
        public const string BranchWorkType = "BranchWorkTypeName";
        public const string MerchantWorkType = "MerchantWorkTypeName";
        public const string Roles = "RoleId";
        public const string Account = "AccountId";
        public const string ProcessingTime = "ProcessingTime";
        public const string ProcessingDate = "ProcessingDate";
        public const string Provider = "Provider";
        public const string HealthCheckTime = "HealthCheckTime";
        public const string DepositTime = "DepositTime";
        public const string UserName = "UserName";
        public const string ClientType = "ClientType";

        public const string ImageUrl = "ImageUrl";
        public const string ExportStatus = "ExportStatus";
        public const string MerchantMemoPostStatus = "MerchantMemoPostStatus";
        public const string EODComplete = "EODComplete";
        public const string ShowDetails = "ShowDetails";
        public const string ATMProfileId = "ATMProfileId";
        public const string Month = "Month";
        public const string MonthWithShowAll = "MonthWithShowAll";
        public const string InputDate = "InputDate";
        public const string ShowSubTotals = "ShowSubTotals";
        public const string NoSubmitTime = "NoSubmitTime";
        public const string CashDrawer = "CashDrawer";
        public const string Show = "Show";
        public const string ShowAccounts = "ShowAccounts";
        public const string LoginUser = "LoginUser";
        public const string SortOrder = "SortOrder";
        public const string RecognitionStatus = "RecognitionStatus";
        public const string BranchUser = "BranchUser";
        public const string IncludeResearchWorkType = "IncludeResearchWorkType";
        public const string AmountLimitsType = "AmountLimitsType";
        public const string IncludeDisabledMerchants = "IncludeDisabledMerchants";
        public const string OutsideUSA = "OutsideUSA";
        public const string ExcludeState = "ExcludeState";
        public const string ShowOnlyMulitple = "ShowOnlyMulitple";
        public const string ShowUserFilter = "ShowUserFilter";
        public const string MerchantFilter = "MerchantFilter";
        public const string AuditRequired = "AuditRequired";
        public const string FlaggedForApproval = "FlaggedForApproval";
        public const string Application = "Application";
        public const string ReportPath = "ReportPath";
        public const string DisplayName = "DisplayName";
        public const string ReportConfigurationId = "ReportConfigurationId";
        public const string ReportId = "ReportId";
        public const string Description = "Description";
        public const string ReportType = "Type";
        public const string RequireAllGroupsAccess = "RequireAllGroupsAccess";
        public const string Definition = "Definition";
        public const string Name = "Name";
        public const string GroupNo = "GroupNo";
        public const string DisplayOrder = "DisplayOrder";

        /// <summary>
        /// As a const, this value is copied into calling assemblies at compile time, so changing it
        /// requires those callers to be rebuilt.
        /// </summary>
        public const int ParameterColumnCount = 3;
        public const string XAABillingExportReportName = "XAABillingForExport";
        public const string MerchantAuditReportName = "MerchantAudit";
        public const string MerchantComplianceNotConfiguredReportReportName = "MerchantComplianceNotConfiguredReport";
        public const string DateRangeConstant = "DateRange";
        public const string GenericYesNoAll = "GenericYesNoAll";
        public const string IQA1 = "IQA1";
        public const string IQA2 = "IQA2";
        public const string SelectIQA1 = "Select IQA1";
        public const string SelectIQA2 = "Select IQA2";
        public const string GenericYesNo = "GenericYesNo";
        #endregion

    }
    #endregion

    [Serializable()]
    [XmlType(Namespace = "http://schemas.depositgateway.example/direct/depositgateway/config")]
    [System.Diagnostics.DebuggerDisplay("MerchantId={MerchantId} Name={Name}")]
    public class Subscription : ConfigurationObjectBase
    {
        private Guid _merchantId = Guid.Empty;
        private Guid _subscriptionId = Guid.Empty;
        private string _subscriptionName = string.Empty;
        private string _description = string.Empty;
        /// <summary>
        /// Each recipient field is a single string; nothing in this class splits or validates
        /// addresses.
        /// </summary>
        private string _emailTo = string.Empty;
        private string _emailCc = string.Empty;
        private string _emailBcc = string.Empty;
        private string _emailSubject = string.Empty;
        /// <summary>
        /// Priority has no initializer and starts at the EmailImportance enum's default, while
        /// RenderFormat starts as PDF.
        /// </summary>
        private EmailImportance _priority;
        private ReportRenderFormat _renderFormat = ReportRenderFormat.PDF;
        /// <summary>
        /// Both start empty; nothing in this class fills them in automatically.
        /// </summary>
        private string _createdBy = string.Empty;
        private string _lastChangedBy = string.Empty;
        private ObjectState _state;
        /// <summary>
        /// The schedule and the report list are created with the object, so reports can be added to
        /// a new Subscription without a null check. Their setters accept null and replace these
        /// instances.
        /// </summary>
        private SubscriptionSchedule _schedule = new SubscriptionSchedule();
        private List<SubscribedReports> _subscribedReports = new List<SubscribedReports>();

        public Subscription() { }

        /// <summary>
        /// Same pattern as SubscribedReports: the state goes only to the base class, and this
        /// class's State property reads the separate _state field, which stays at its default.
        /// </summary>
        internal Subscription(ObjectState state)
            : base(state)
        {
            
        }
        
        public Guid SubscriptionId
        {
            get
            {
                return _subscriptionId;
            }
            set
            {
                _subscriptionId = value;
            }
        }

        public Guid MerchantId
        {
            get
            {
                return _merchantId;
            }
            set
            {
                _merchantId = value;
            }
        }

        public string SubscriptionName
        {
            get
            {
                return _subscriptionName;
            }
            set
            {
                _subscriptionName = value;
            }
        }

        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                _description = value;
            }
        }

        public string EmailTo
        {
            get
            {
                return _emailTo;
            }
            set
            {
                _emailTo = value;
            }
        }

        public string EmailCC
        {
            get
            {
                return _emailCc;
            }
            set
            {
                _emailCc = value;
            }

        }

        public string EmailBCC
        {
            get
            {
                return _emailBcc;
            }
            set
            {
                _emailBcc = value;
            }
        }

        public string EmailSubject
        {
            get
            {
                return _emailSubject;
            }
            set
            {
                _emailSubject = value;
            }

        }

        public EmailImportance Priority
        {
            get
            {
                return _priority;
            }
            set
            {
                _priority = value;
            }
        }

        public ReportRenderFormat RenderFormat
        {
            get
            {
                return _renderFormat;
            }
            set
            {
                _renderFormat = value;
            }
        }

        public ObjectState State
        {
            get
            {
                return _state;
            }
            set
            {
                _state = value;
            }
        }

        public string CreatedBy
        {
            get
            {
                return _createdBy;
            }
            set
            {
                _createdBy = value;
            }
        }

        public string LastChangedBy
        {
            get
            {
                return _lastChangedBy;
            }
            set
            {
                _lastChangedBy = value;
            }
        }

        /// <summary>
        /// XmlSerializer names the element after the property, so renaming Schdeule changes the
        /// serialized XML, and data written under the current name would no longer populate this
        /// property.
        /// </summary>
        public SubscriptionSchedule Schdeule
        {
            get
            {
                return _schedule;
            }
            set
            {
                _schedule = value;
            }
        }

        /// <summary>
        /// The property shares its name with its element type, which C# allows. The getter returns
        /// the live list, so adding to it changes this subscription directly.
        /// </summary>
        public List<SubscribedReports> SubscribedReports
        {
            get
            {
                return _subscribedReports;
            }
            set
            {
                _subscribedReports = value;
            }
        }
    }
}
