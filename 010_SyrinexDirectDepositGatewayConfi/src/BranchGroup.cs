/*
 * Holds the identifiers that tie a branch group to its institution and to the configuration
 * objects it uses. These are capture, IQA and display configurations and branch profiles, each in
 * a branch and an api variant, plus deposit and deployment groups. Each of these references also
 * has an Inherited counterpart, so the group's own assignment and an inherited one sit side by
 * side. Nothing in this class chooses between the two or resolves one from the other. It is a
 * plain data holder on ConfigurationObjectBase, carrying XML type information like the other
 * configuration classes.
 */
using System;
using System.Configuration;
using System.Xml;
using Syrinex.Direct.Configuration;
using Syrinex.Direct.Utility;

namespace Syrinex.Direct.DepositGateway.Configuration
{
	[Serializable]
	[System.Xml.Serialization.XmlType(Namespace="http://schemas.solnero.com/direct/depositgateway/config")]
	public class BranchGroup : ConfigurationObjectBase
	{
		/// <summary>
		/// Every id starts as Guid.Empty, so a group that has not been filled in carries Guid.Empty
		/// for every reference.
		/// </summary>
		private Guid _branchGroupId = Guid.Empty;
		private string _description = String.Empty;
		private Guid _institutionId = Guid.Empty;
		private Guid _branchCaptureConfigurationId = Guid.Empty;
		private Guid _apiCaptureConfigurationId = Guid.Empty;
		private Guid _branchIqaConfigurationId = Guid.Empty;
		private Guid _apiIqaConfigurationId = Guid.Empty;
		private Guid _branchDisplayConfigurationId = Guid.Empty;
		private Guid _apiDisplayConfigurationId = Guid.Empty;
		private Guid _clientBranchProfileId = Guid.Empty;
		private Guid _apiBranchProfileId = Guid.Empty;
		/// <summary>
		/// The Inherited fields mirror the direct ones one for one, from capture configuration
		/// through deployment group. Each has its own setter, so writing one never updates its
		/// partner, and callers must set both when both should change.
		/// </summary>
		private Guid _inheritedBranchCaptureConfigurationId = Guid.Empty;
		private Guid _inheritedApiCaptureConfigurationId = Guid.Empty;
		private Guid _inheritedBranchIqaConfigurationId = Guid.Empty;
		private Guid _inheritedApiIqaConfigurationId = Guid.Empty;
		private Guid _inheritedBranchDisplayConfigurationId = Guid.Empty;
		private Guid _inheritedApiDisplayConfigurationId = Guid.Empty;
		private Guid _inheritedClientBranchProfileId = Guid.Empty;
		private Guid _inheritedApiBranchProfileId = Guid.Empty;
		private Guid _inheritedDepositGroupId = Guid.Empty;
		private Guid _inheritedDeploymentGroupId = Guid.Empty;
		private Guid _depositGroupId = Guid.Empty;
		private Guid _deploymentGroupId = Guid.Empty;

		/// <summary>
		/// The public parameterless constructor leaves every field at its initializer, which is the
		/// form XML deserialization needs in order to create the object.
		/// </summary>
		public BranchGroup() : base()
		{
			;
		}
		
		/// <summary>
		/// This constructor passes an ObjectState through to the base class. Because it is
		/// internal, it can only be called from within this assembly.
		/// </summary>
		internal BranchGroup(ObjectState state)
			: base(state)
		{
			;
		}

		#region Child Configuration Objects
		#endregion
		#region Configuration Properties
		public Guid BranchGroupId
		{
			get { return _branchGroupId; }
			set { _branchGroupId = value; }
		}

		public string Description
		{
			get { return _description; }
			set { _description = value; }
		}
		public Guid InstitutionId 
		{
			get { return _institutionId; }
			set { _institutionId = value; }
		}
		public Guid BranchCaptureConfigurationId
		{
			get { return _branchCaptureConfigurationId; }
			set { _branchCaptureConfigurationId = value; }
		}
		public Guid ApiCaptureConfigurationId
		{
			get { return _apiCaptureConfigurationId; }
			set { _apiCaptureConfigurationId = value; }
		}
		public Guid BranchIqaConfigurationId
		{
			get { return _branchIqaConfigurationId; }
			set { _branchIqaConfigurationId = value; }
		}
		public Guid ApiIqaConfigurationId
		{
			get { return _apiIqaConfigurationId; }
			set { _apiIqaConfigurationId = value; }
		}
		public Guid BranchDisplayConfigurationId
		{
			get { return _branchDisplayConfigurationId; }
			set { _branchDisplayConfigurationId = value; }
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
		/// Unlike the configuration and profile ids above, the deposit and deployment group ids
		/// have no branch or api split.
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
		#endregion
	}
}
