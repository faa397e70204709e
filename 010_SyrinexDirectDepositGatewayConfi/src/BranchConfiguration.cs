using System;
using System.Collections.Generic;
using System.Configuration;
using Syrinex.Direct.Configuration;

namespace Syrinex.Direct.DepositGateway.Configuration
{
    /// <summary>
    /// The BranchConfiguration class is used to manage BranchProfile objects.
    /// </summary>
    [Serializable]
    [System.Xml.Serialization.XmlType(Namespace="http://schemas.solnero.com/direct/depositgateway/config")]
    public class BranchConfiguration
    {		
		/// <summary>
		/// The configuration references below start null and are filled by whoever loads the
		/// configuration; readers must check for null.
		/// </summary>
		private BranchProfile					_branchProfile = null;
		private LightWeightBranchInstitutionObject	_institution = null;
		private DirectConfiguration				_directConfig = null;
        private DeviceConfiguration _deviceConfiguration = null; 
        private IqaConfiguration _iqaConfig = null;
        private DisplayConfiguration _displayConfiguration = null;
        /// <summary>
        /// Defaults to DateTime.MinValue until assigned.
        /// </summary>
        private DateTime       _lastUpdated;
		private string					_defaultBranchGroupName = string.Empty;
		private string					_defaultBranchName = string.Empty;
		/// <summary>
		/// Lists start empty rather than null, but the setters accept null.
		/// </summary>
		private List<Scanner>	_scanners = new List<Scanner>();
        private string					_supportLinkURL = String.Empty;
        private string					_supportLinkText = String.Empty;
        private List<RiskReviewConfiguration> _riskReviewConfigurations = new List<RiskReviewConfiguration>();


        /// <summary>
        /// BranchConfiguration Constructor.
        /// </summary>
        public BranchConfiguration()
        {            
        }       

        /// <summary>
        /// Set/Get the Branch Profile loaded for this client.
        /// </summary>
        public BranchProfile BranchProfile
        {
			get { return _branchProfile; }
			set { _branchProfile = value; }
        }

        /// <summary>
        /// The IQA Configuration object that
        /// is pulled from the web service for a particular
        /// client. This is cached in memory from the application
        /// startup.
        /// </summary>
        public IqaConfiguration IqaConfiguration
        {
            get { return _iqaConfig; }
            set { _iqaConfig = value;}
        }

        /// <summary>
        /// DeviceConfiguration
        /// </summary>
        public DeviceConfiguration DeviceConfiguration
        {
            get { return _deviceConfiguration; }
            set { _deviceConfiguration = value; }
        }

        /// <summary>
        /// The Display Configuration object that is pulled from the
        /// webservice for a particular client.  This is cached in memory from
        /// the application startup.
        /// </summary>
        public DisplayConfiguration DisplayConfiguration
        {
            get { return _displayConfiguration; }
            set { _displayConfiguration = value; }
        }
		/// <summary>
		/// List of device scanner models
		/// </summary>
		public List<Scanner> Scanners
		{
			get { return _scanners; }
			set { _scanners = value; }
		}
		
		/// <summary>
		/// Gets and sets the Institution
		/// </summary>
		public LightWeightBranchInstitutionObject Institution
		{
			get { return _institution; }
			set { _institution = value; }
		}

		/// <summary>
		/// Gets and sets the DirectConfiguration object
		/// </summary>
		public DirectConfiguration DirectConfig
		{
			get { return _directConfig; }
			set { _directConfig = value; }
		}

		public string DefaultBranchGroupName
		{
			get { return _defaultBranchGroupName; }
			set { _defaultBranchGroupName = value; }
		}
		public string DefaultBranchName
		{
			get { return _defaultBranchName; }
			set { _defaultBranchName = value; }
		}
        /// <summary>
        /// Gets and sets the DateTime the most recent asynchronous config download has 
        /// quietly replaced the config data.  If this store has not taken place, this is the same as the
        /// original login time.
        /// </summary>
        public DateTime LastUpdated
        {
            get { return _lastUpdated; }
            set { _lastUpdated = value; }
        }


        public string SupportLinkURL
        {
            get { return _supportLinkURL; }
            set { _supportLinkURL = value; }
        }

        public string SupportLinkText
        {
            get { return _supportLinkText; }
            set { _supportLinkText = value; }
        }

        public List<RiskReviewConfiguration> RiskReviewConfigurations
        {
            get { return _riskReviewConfigurations; }
            set { _riskReviewConfigurations = value; }
        }

    }
}
