// Stand-in for Enterprise Library's configuration sources (Microsoft.Practices.EnterpriseLibrary.Common.Configuration).
// A section of this stand-in (dataConfiguration, loggingConfiguration, exceptionHandling) is read as plain XML; the
// configuration file declares it with XmlSectionHandler.
using System;
using System.Configuration;
using System.Xml;

namespace Microsoft.Practices.EnterpriseLibrary.Common.Configuration
{
    public interface IConfigurationSource
    {
        XmlElement GetSection(string sectionName);
    }

    /// <summary>Hands a section over as its XML element.</summary>
    public class XmlSectionHandler : IConfigurationSectionHandler
    {
        public object Create(object parent, object configContext, XmlNode section) { return section; }
    }

    /// <summary>The application's own configuration file.</summary>
    public class SystemConfigurationSource : IConfigurationSource
    {
        public XmlElement GetSection(string sectionName) { return ConfigurationManager.GetSection(sectionName) as XmlElement; }
    }

    /// <summary>A configuration file of its own, read directly.</summary>
    public class FileConfigurationSource : IConfigurationSource
    {
        private readonly XmlDocument _document = new XmlDocument();

        public FileConfigurationSource(string configurationFilepath)
        {
            _document.Load(configurationFilepath);
        }

        public XmlElement GetSection(string sectionName) { return _document.DocumentElement[sectionName]; }
    }
}
