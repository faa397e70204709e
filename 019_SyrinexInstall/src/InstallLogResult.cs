using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Syrinex.Install
{
    /// <summary>
    /// One entry of the results file: a component (or step) by name, its result and the messages logged for it.
    /// </summary>
    public class InstallLogResult
    {
        [XmlAttribute("name")]
        public string Name { get; set; }

        [XmlAttribute("result")]
        public InstallResults Result { get; set; }

        [XmlElement("Message")]
        public List<string> Messages { get; set; } = new List<string>();

        public static InstallLogResult FromName(string name)
        {
            return new InstallLogResult { Name = name };
        }
    }
}
