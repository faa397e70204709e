/*
 * Looks up the resource pack again on every read of ResourcePack and loads the chosen XML file
 * into a dictionary from key to text. Each text is converted on lookup to the requested type by
 * its TypeDescriptor converter, using the invariant culture. Nothing is cached, so a changed file
 * or a changed UI culture takes effect on the next read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Syrinex.EvvaDex.Resourcing
{
    /// <summary>
    /// Resource packs kept as XML files, one per culture, in Directory:
    /// &lt;resources culture="en-US" name="English"&gt;&lt;resource key="..."&gt;text&lt;/resource&gt;&lt;/resources&gt;.
    /// ResourcePack is the file named after the current UI culture, else its parent culture, else
    /// Default.xml; with none of them the pack is empty and every lookup gives its fallback value.
    /// </summary>
    public class XmlFileResourceManager : ClientResourceManager
    {
        public XmlFileResourceManager()
        {
            // Default folder is "Resources" under the application base directory; callers may
            // replace it through Directory.
            Directory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources");
        }

        public string Directory { get; set; }

        public override IResourcePack ResourcePack
        {
            get
            {
                CultureInfo culture = CultureInfo.CurrentUICulture;
                // For a UI culture of de-AT, this tries de-AT.xml, then de.xml, then Default.xml,
                // and stops at the first file that exists.
                foreach (string name in new[] { culture.Name, culture.Parent.Name, "Default" })
                {
                    string file = Path.Combine(Directory, name + ".xml");
                    // The invariant culture and its parent both have an empty name, so the length
                    // check keeps ".xml" from ever being tried.
                    if (name.Length > 0 && File.Exists(file))
                        return new XmlResourcePack(XDocument.Load(file).Root, name);
                }
                // With no file found, the empty pack keeps the culture name as its key and name.
                return new XmlResourcePack(new XElement("resources"), culture.Name);
            }
        }

        private class XmlResourcePack : IResourcePack
        {
            private readonly Dictionary<string, string> _entries;

            public XmlResourcePack(XElement root, string key)
            {
                Key = key;
                // A culture attribute in the file overrides the file name; without one, the file
                // name is used, such as "Default".
                CultureName = (string)root.Attribute("culture") ?? key;
                DisplayName = (string)root.Attribute("name") ?? CultureName;
                _entries = new Dictionary<string, string>();
                foreach (XElement e in root.Elements("resource"))
                    _entries[(string)e.Attribute("key")] = e.Value;
            }

            public string Key { get; private set; }
            public string CultureName { get; private set; }
            public string DisplayName { get; private set; }

            public IEnumerable<string> GetKeys()
            {
                // Returns a copied list, so callers cannot change the dictionary through it.
                return _entries.Keys.ToList();
            }

            public ResourceEntry<T> GetResource<T>(string key)
            {
                return GetResource(key, default(T));
            }

            public ResourceEntry<T> GetResource<T>(string key, T valueIfNotFound)
            {
                string text;
                if (!_entries.TryGetValue(key, out text))
                    return new ResourceEntry<T>(key, valueIfNotFound, false);
                // GetResource<int>("Timeout") with the text "30" gives 30 and Found true. Text
                // that the converter cannot parse throws instead of returning the fallback.
                return new ResourceEntry<T>(key, (T)TypeDescriptor.GetConverter(typeof(T)).ConvertFromInvariantString(text), true);
            }
        }
    }
}
