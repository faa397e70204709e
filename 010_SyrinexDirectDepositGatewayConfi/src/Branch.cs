/*
 * Holds one branch's configuration record: its id, description and group links, a branch-side and
 * an API-side id for each of capture, IQA and display configuration and for the branch profile,
 * and an inherited id paired with each of these and with the deposit and deployment groups. It
 * also holds a primary contact and address and creation and modification details. Every property
 * is a plain get and set over a backing field, with no validation or side effects, so values go in
 * and out exactly as assigned.
 */
using System;
using System.Xml.Serialization;

using Microsoft.Practices.EnterpriseLibrary.Data;
using Syrinex.Direct.Configuration;

namespace Syrinex.Direct.DepositGateway.Configuration
{
    [Serializable]
    [XmlType( Namespace = "http://schemas.imaging.example/direct/depositgateway/config" )]
    public class Branch : ConfigurationObjectBase
    {
        /// <summary>
        /// XmlSerializer needs a public parameterless constructor like this one; the fields keep
        /// their initializer defaults.
        /// </summary>
        public Branch()
        {
        }

        /// <summary>
        /// Internal, so only code in this assembly can create a branch with a given ObjectState,
        /// which is passed straight to the base class.
        /// </summary>
        internal Branch(ObjectState state) : base(state)
        {
        }

        /// <summary>
        /// Every Guid field starts as Guid.Empty, so an unassigned id compares equal to Guid.Empty.
        /// </summary>
        Guid _branchId = Guid.Empty;
        string _description = string.Empty;
        Guid _branchGroupId = Guid.Empty;
        /// <summary>
        /// The branch and API ids come in pairs for each configuration kind. Each is set
        /// independently, and nothing here keeps the two in step.
        /// </summary>
        Guid _branchCaptureConfigurationId = Guid.Empty;
        Guid _apiCaptureConfigurationId = Guid.Empty;
        Guid _branchIqaConfigurationId = Guid.Empty;
        Guid _apiIqaConfigurationId = Guid.Empty;
        Guid _branchDisplayConfigurationId = Guid.Empty;
        Guid _apiDisplayConfigurationId = Guid.Empty;
        Guid _clientBranchProfileId = Guid.Empty;
        Guid _apiBranchProfileId = Guid.Empty;
        /// <summary>
        /// Each inherited id mirrors one of the direct ids and is stored separately; this class
        /// never copies between a direct id and its inherited counterpart.
        /// </summary>
        Guid _inheritedBranchCaptureConfigurationId = Guid.Empty;
        Guid _inheritedApiCaptureConfigurationId = Guid.Empty;
        Guid _inheritedBranchIqaConfigurationId = Guid.Empty;
        Guid _inheritedApiIqaConfigurationId = Guid.Empty;
        Guid _inheritedBranchDisplayConfigurationId = Guid.Empty;
        Guid _inheritedApiDisplayConfigurationId = Guid.Empty;
        Guid _inheritedClientBranchProfileId = Guid.Empty;
        Guid _inheritedApiBranchProfileId = Guid.Empty;
        Guid _inheritedDepositGroupId = Guid.Empty;
        Guid _inheritedDeploymentGroupId = Guid.Empty;
        Guid _depositGroupId = Guid.Empty;
        /// <summary>
        /// Contact and address have no initializer, so they stay null until assigned and readers
        /// must check for null.
        /// </summary>
        CustomerContact _primaryContact;
        CustomerAddress _primaryAddress;
        /// <summary>
        /// Nullable, so a branch with no recorded creation time holds null instead of a default
        /// date.
        /// </summary>
        DateTime? _createdDate;
        /// <summary>
        /// The creator and modifier names start empty, not null.
        /// </summary>
        string _createdBy = string.Empty;
        string _modifiedBy = string.Empty;
        Guid _deploymentGroupId = Guid.Empty;
    
        /// <summary>
        /// Like every property below, the setter stores the value as given, with no checks.
        /// </summary>
        public Guid BranchId
        {
            get { return _branchId; }
            set { _branchId = value; }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        public Guid BranchGroupId
        {
            get { return _branchGroupId; }
            set { _branchGroupId = value;  }
        }

        public Guid BranchIqaConfigurationId
        {
            get { return _branchIqaConfigurationId; }
            set { _branchIqaConfigurationId = value; }
        }

        public Guid BranchCaptureConfigurationId
        {
            get { return _branchCaptureConfigurationId; }
            set { _branchCaptureConfigurationId = value; }
        }

        public Guid BranchDisplayConfigurationId
        {
            get { return _branchDisplayConfigurationId; }
            set { _branchDisplayConfigurationId = value; }
        }
        
        public Guid ApiIqaConfigurationId
        {
            get { return _apiIqaConfigurationId; }
            set { _apiIqaConfigurationId = value; }
        }

        public Guid ApiCaptureConfigurationId
        {
            get { return _apiCaptureConfigurationId; }
            set { _apiCaptureConfigurationId = value; }
        }

        public Guid ApiDisplayConfigurationId
        {
            get { return _apiDisplayConfigurationId; }
            set { _apiDisplayConfigurationId = value; }
        }

        public Guid ClientBranchProfileId
        {
            get { return _clientBranchProfileId; }
            set { _clientBranchProfileId = value; }
        }

        public Guid ApiBranchProfileId
        {
            get { return _apiBranchProfileId; }
            set { _apiBranchProfileId = value; }
        }

        /// <summary>
        /// The deposit and deployment group ids also have inherited counterparts, stored in the
        /// fields declared with the other inherited ids.
        /// </summary>
        public Guid DepositGroupId
        {
            get { return _depositGroupId; }
            set { _depositGroupId = value; }
        }

        public Guid DeploymentGroupId
        {
            get { return _deploymentGroupId; }
            set { _deploymentGroupId = value; }
        }

        /// <summary>
        /// The inherited properties are read and written just like the direct ones; this class does
        /// not decide which of the two a caller should use.
        /// </summary>
        public Guid InheritedBranchIqaConfigurationId
        {
            get { return _inheritedBranchIqaConfigurationId; }
            set { _inheritedBranchIqaConfigurationId = value; }
        }

        public Guid InheritedBranchCaptureConfigurationId
        {
            get { return _inheritedBranchCaptureConfigurationId; }
            set { _inheritedBranchCaptureConfigurationId = value; }
        }

        public Guid InheritedBranchDisplayConfigurationId
        {
            get { return _inheritedBranchDisplayConfigurationId; }
            set { _inheritedBranchDisplayConfigurationId = value; }
        }

        public Guid InheritedApiIqaConfigurationId
        {
            get { return _inheritedApiIqaConfigurationId; }
            set { _inheritedApiIqaConfigurationId = value; }
        }

        public Guid InheritedApiCaptureConfigurationId
        {
            get { return _inheritedApiCaptureConfigurationId; }
            set { _inheritedApiCaptureConfigurationId = value; }
        }

        public Guid InheritedApiDisplayConfigurationId
        {
            get { return _inheritedApiDisplayConfigurationId; }
            set { _inheritedApiDisplayConfigurationId = value; }
        }

        public Guid InheritedClientBranchProfileId
        {
            get { return _inheritedClientBranchProfileId; }
            set { _inheritedClientBranchProfileId = value; }
        }

        public Guid InheritedApiBranchProfileId
        {
            get { return _inheritedApiBranchProfileId; }
            set { _inheritedApiBranchProfileId = value; }
        }

        public Guid InheritedDepositGroupId
        {
            get { return _inheritedDepositGroupId; }
            set { _inheritedDepositGroupId = value; }
        }

        public Guid InheritedDeploymentGroupId
        {
            get { return _inheritedDeploymentGroupId; }
            set { _inheritedDeploymentGroupId = value; }
        }

        public CustomerContact PrimaryContact
        {
            get { return _primaryContact; }
            set { _primaryContact = value; }
        }

        public CustomerAddress PrimaryAddress
        {
            get { return _primaryAddress; }
            set { _primaryAddress = value; }
        }

        public DateTime? CreatedDate
        {
            get { return _createdDate; }
            set { _createdDate = value; }
        }

        /// <summary>
        /// Audit names are free strings; nothing here fills them in automatically when the branch
        /// changes.
        /// </summary>
        public string CreatedBy
        {
            get { return _createdBy; }
            set { _createdBy = value; }
        }

        public string ModifiedBy
        {
            get { return _modifiedBy; }
            set { _modifiedBy = value; }
        }
    }
}
