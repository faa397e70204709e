using System;
using System.Configuration;

namespace Syrinex.Direct.DepositGateway.Services.MemoPost
{
    /// <summary>
    /// The XML namespaces of Connectware's response data, by name.
    /// </summary>
    public enum ConnectwareResponseNamespace
    {
        mtvnCWSvcRes,
        mtvnCWSZChgPwdResData,
        mtvnCWDPOnlnDolrResData
    }

    /// <summary>
    /// Configuration element holding a date or time of day in its value attribute.
    /// </summary>
    public class SimpleDateElement : ConfigurationElement
    {
        [ConfigurationProperty("value")]
        public DateTime Value
        {
            get { return (DateTime)this["value"]; }
            set { this["value"] = value; }
        }
    }

    /// <summary>
    /// The CharacterClass elements (add chars="..." mincount="..."), keyed by chars.
    /// </summary>
    public class CharacterClassCollection : ConfigurationElementCollection
    {
        protected override ConfigurationElement CreateNewElement()
        {
            return new CharacterClassElement();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((CharacterClassElement)element).Chars;
        }
    }
}
