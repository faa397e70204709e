using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Xml;

namespace Syrinex.Gui.Wizard.Resources
{
    /// <summary>
    /// Texts and file names of the wizard's controls, read from the control resource index, an XML file:
    /// &lt;Resources&gt;&lt;Control Name="..." Title="..." Description="..."&gt;&lt;Item Key="..."&gt;value&lt;/Item&gt;...
    /// The file is the one the ResourceIndexFile appSetting names unless IndexFile is set; a relative path is
    /// taken from the application's folder.
    /// </summary>
    public static class Resource
    {
        private static string _indexFile;
        private static XmlDocument _index;

        public static string IndexFile
        {
            get { return _indexFile ?? ConfigurationManager.AppSettings["ResourceIndexFile"]; }
            set
            {
                _indexFile = value;
                _index = null;
            }
        }

        /// <summary>
        /// The resources of the named control; empty when the index has no such control.
        /// </summary>
        public static ControlResource GetControlResource(string name)
        {
            XmlDocument index = LoadIndex();
            XmlElement control = null;
            if (index != null)
            {
                foreach (XmlElement element in index.DocumentElement.SelectNodes("Control"))
                {
                    if (element.GetAttribute("Name") == name) control = element;
                }
            }
            return new ControlResource(control);
        }

        private static XmlDocument LoadIndex()
        {
            string file = IndexFile;
            if (_index == null && !string.IsNullOrEmpty(file))
            {
                _index = new XmlDocument();
                _index.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file));
            }
            return _index;
        }
    }

    /// <summary>
    /// One control's title, description and keyed values; a missing key gives null.
    /// </summary>
    public class ControlResource
    {
        private readonly Dictionary<string, string> _items = new Dictionary<string, string>();

        internal ControlResource(XmlElement control)
        {
            if (control == null) return;
            Title = control.GetAttribute("Title");
            Description = control.GetAttribute("Description");
            foreach (XmlElement item in control.SelectNodes("Item"))
            {
                _items[item.GetAttribute("Key")] = item.InnerText;
            }
        }

        public string Title { get; private set; }

        public string Description { get; private set; }

        public string this[string key]
        {
            get
            {
                string value;
                return _items.TryGetValue(key, out value) ? value : null;
            }
        }
    }
}
