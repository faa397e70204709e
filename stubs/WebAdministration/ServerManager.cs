// Stand-in for Microsoft.Web.Administration (the IIS management API; IIS is not here, and the API is not served):
// only the members Syrinex.Install calls. The IIS configuration is an XML file, applicationHost.config, in the
// folder that IIS_STANDIN_DIR names (default: the temp folder's iis-standin): application pools under
// <system.applicationHost><applicationPools>, site settings under <location path="site">. CommitChanges writes it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Microsoft.Web.Administration
{
    public enum ProcessModelIdentityType
    {
        LocalSystem = 0,
        LocalService = 1,
        NetworkService = 2,
        SpecificUser = 3,
        ApplicationPoolIdentity = 4
    }

    public sealed class ServerManager : IDisposable
    {
        private readonly XmlDocument _document = new XmlDocument();

        public ServerManager()
        {
            if (File.Exists(ConfigPath)) _document.Load(ConfigPath);
            else _document.LoadXml("<configuration><system.applicationHost><applicationPools/></system.applicationHost></configuration>");
        }

        public static string ConfigPath
        {
            get
            {
                string folder = Environment.GetEnvironmentVariable("IIS_STANDIN_DIR");
                return Path.Combine(string.IsNullOrEmpty(folder) ? Path.Combine(Path.GetTempPath(), "iis-standin") : folder, "applicationHost.config");
            }
        }

        public IEnumerable<ApplicationPool> ApplicationPools
        {
            get
            {
                foreach (XmlElement pool in _document.SelectNodes("/configuration/system.applicationHost/applicationPools/add"))
                {
                    yield return new ApplicationPool(pool);
                }
            }
        }

        public Configuration GetWebConfiguration(string siteName)
        {
            // Site settings go into a location element of applicationHost.config here, not into
            // the site's web.config, which the real GetWebConfiguration reads and writes.
            return new Configuration(ConfigurationElement.Child(_document.DocumentElement, "location", siteName));
        }

        public void CommitChanges()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(ConfigPath));
            _document.Save(ConfigPath);
        }

        public void Dispose()
        {
        }
    }

    public class Configuration
    {
        private readonly XmlElement _root;

        internal Configuration(XmlElement root)
        {
            _root = root;
        }

        /// <summary>
        /// The section at a path such as "system.webServer/staticContent", made when missing.
        /// </summary>
        public ConfigurationSection GetSection(string sectionPath)
        {
            XmlElement element = _root;
            foreach (string name in sectionPath.Split('/'))
            {
                element = ConfigurationElement.Child(element, name, null);
            }
            return new ConfigurationSection(element);
        }
    }

    public class ConfigurationElement
    {
        internal ConfigurationElement(XmlElement element)
        {
            Element = element;
        }

        internal XmlElement Element { get; }

        /// <summary>
        /// Gives the attribute's text, or null when it is absent, whereas the real class gives
        /// typed values from the IIS schema (numbers, booleans, enums) and throws for names the
        /// schema does not define.
        /// </summary>
        public object this[string attributeName]
        {
            get { return Element.HasAttribute(attributeName) ? Element.GetAttribute(attributeName) : null; }
            // Any attribute name is accepted and stored as text; the real class rejects names the
            // schema does not define.
            set { Element.SetAttribute(attributeName, Convert.ToString(value)); }
        }

        public ConfigurationAttributeCollection Attributes
        {
            get { return new ConfigurationAttributeCollection(this); }
        }

        /// <summary>
        /// The element's child elements as a collection.
        /// </summary>
        public ConfigurationElementCollection GetCollection()
        {
            return new ConfigurationElementCollection(Element);
        }

        internal static XmlElement Child(XmlElement parent, string name, string path)
        {
            foreach (XmlNode node in parent.ChildNodes)
            {
                XmlElement child = node as XmlElement;
                if (child != null && child.Name == name && (path == null || child.GetAttribute("path") == path)) return child;
            }
            XmlElement created = parent.OwnerDocument.CreateElement(name);
            if (path != null) created.SetAttribute("path", path);
            return (XmlElement)parent.AppendChild(created);
        }
    }

    public class ConfigurationSection : ConfigurationElement
    {
        internal ConfigurationSection(XmlElement element) : base(element)
        {
        }
    }

    public class ConfigurationElementCollection : ConfigurationElement, IEnumerable<ConfigurationElement>
    {
        internal ConfigurationElementCollection(XmlElement element) : base(element)
        {
        }

        public ConfigurationElement CreateElement(string elementTagName)
        {
            return new ConfigurationElement(Element.OwnerDocument.CreateElement(elementTagName));
        }

        public ConfigurationElement Add(ConfigurationElement element)
        {
            Element.AppendChild(element.Element);
            return element;
        }

        public IEnumerator<ConfigurationElement> GetEnumerator()
        {
            foreach (XmlNode node in Element.ChildNodes)
            {
                if (node is XmlElement) yield return new ConfigurationElement((XmlElement)node);
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class ConfigurationAttributeCollection
    {
        private readonly ConfigurationElement _element;

        internal ConfigurationAttributeCollection(ConfigurationElement element)
        {
            _element = element;
        }

        public ConfigurationAttribute this[string name]
        {
            get { return new ConfigurationAttribute(_element, name); }
        }
    }

    public class ConfigurationAttribute
    {
        private readonly ConfigurationElement _element;
        private readonly string _name;

        internal ConfigurationAttribute(ConfigurationElement element, string name)
        {
            _element = element;
            _name = name;
        }

        public object Value
        {
            get { return _element[_name]; }
            set { _element[_name] = value; }
        }
    }

    public class ApplicationPool : ConfigurationElement
    {
        internal ApplicationPool(XmlElement element) : base(element)
        {
        }

        public string Name
        {
            get { return Element.GetAttribute("name"); }
        }

        public string ManagedRuntimeVersion
        {
            get { return Element.GetAttribute("managedRuntimeVersion"); }
            set { Element.SetAttribute("managedRuntimeVersion", value); }
        }

        public ApplicationPoolProcessModel ProcessModel
        {
            get { return new ApplicationPoolProcessModel(Child(Element, "processModel", null)); }
        }
    }

    public class ApplicationPoolProcessModel : ConfigurationElement
    {
        internal ApplicationPoolProcessModel(XmlElement element) : base(element)
        {
        }

        public ProcessModelIdentityType IdentityType
        {
            get { return Element.HasAttribute("identityType") ? (ProcessModelIdentityType)Enum.Parse(typeof(ProcessModelIdentityType), Element.GetAttribute("identityType")) : ProcessModelIdentityType.ApplicationPoolIdentity; }
            set { Element.SetAttribute("identityType", value.ToString()); }
        }

        public string UserName
        {
            get { return Element.GetAttribute("userName"); }
            set { Element.SetAttribute("userName", value); }
        }

        public string Password
        {
            get { return Element.GetAttribute("password"); }
            // Stored as plain text here; IIS keeps this attribute encrypted in
            // applicationHost.config.
            set { Element.SetAttribute("password", value); }
        }
    }
}
