/*
 * Wraps an image quality analysis configuration as an identified, described configuration object
 * and converts it to and from XML through XmlFactory. ReadIqaConfiguration replaces the held
 * configuration with one parsed from an XML string, and WriteConfigToXML serializes it back.
 */
using System;
using Syrinex.Direct.Configuration;
using Syrinex.Direct.Utility;

namespace Syrinex.Direct.DepositGateway.Configuration
{
    [Serializable()]
    [System.Xml.Serialization.XmlType(Namespace = "http://schemas.deposit.example/direct/depositgateway/config")]
    public class IqaConfiguration : ConfigurationObjectBase
    {
        private Guid _iqaConfigurationId;
        private string _description;
        private ImageQualityAnalysisConfiguration _iqaConfig;
        public IqaConfiguration()
        {
        }
        internal IqaConfiguration(ObjectState state)
            : base(state)
        {
        }

        public Guid IqaConfigurationId
        {
            get { return _iqaConfigurationId; }
            set { _iqaConfigurationId = value; }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        public ImageQualityAnalysisConfiguration IqaConfig
        {
            get { return _iqaConfig; }
            set { _iqaConfig = value; }
        }

        public void ReadIqaConfiguration(string xml)
        {
            // Exceptions from parsing reach the caller, and because the assignment happens only
            // after parsing succeeds, the previous configuration is kept on failure.
            _iqaConfig = XmlFactory.FromXmlString<ImageQualityAnalysisConfiguration>(xml);
            
        }

        public string WriteConfigToXML()
        {
            try
            {
                return XmlFactory.ToXmlString((object)_iqaConfig);
            }
            catch (Exception exc)
            {
                // Serialization failures are written to the trace listeners under the "Debug"
                // category and swallowed, so callers receive an empty string instead of an
                // exception.
                System.Diagnostics.Trace.WriteLine(exc.ToString(), "Debug");
            }
            return String.Empty;
        }
    }
}
