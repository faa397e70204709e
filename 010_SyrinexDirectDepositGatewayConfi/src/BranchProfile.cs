/*
 * Groups a branch profile's id and description with two settings objects, the capture engine
 * configuration and the BranchClientSettings. Either object can be replaced from an XML string
 * through XmlFactory. The public constructor creates both objects, while the internal one leaves
 * them null.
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
	public class BranchProfile : ConfigurationObjectBase
	{
		private Guid _branchProfileId = Guid.Empty;
		private string _description = String.Empty;
		private BranchClientSettings _branchclientSettings = null;
		private CaptureEngineConfiguration _captureEngineConfig = null;

		public BranchProfile() : base()
		{
			_branchclientSettings = new BranchClientSettings();
			_captureEngineConfig = new CaptureEngineConfiguration();
		}
		
		/// <summary>
		/// Unlike the public constructor, this one creates no settings objects, so both stay null
		/// until they are assigned or loaded from XML.
		/// </summary>
		internal BranchProfile(ObjectState state)
			: base(state)
		{
			;
		}

		#region Child Configuration Objects
		#endregion
		#region Configuration Properties
		public Guid BranchProfileId
		{
			get { return _branchProfileId; }
			set { _branchProfileId = value; }
		}

		public string Description
		{
			get { return _description; }
			set { _description = value; }
		}

		public CaptureEngineConfiguration CaptureEngineConfiguration
		{
			get { return _captureEngineConfig; }
			set { _captureEngineConfig = value; }
		}
		public BranchClientSettings BranchClientSettings
		{
			get { return _branchclientSettings; }
			set { _branchclientSettings = value; }
		}

		/// <summary>
		/// The current object is replaced wholesale by the one XmlFactory builds from the string.
		/// Nothing is merged with the previous settings.
		/// </summary>
		public void SetCaptureEngineConfigurationFromXML(String xml)
		{
			_captureEngineConfig = XmlFactory.FromXmlString<CaptureEngineConfiguration>(xml);
		}
		public void SetBranchClientSettingsFromXML(String xml)
		{
			_branchclientSettings = XmlFactory.FromXmlString<BranchClientSettings>(xml);
		}

		#endregion
	}
}
