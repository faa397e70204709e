/*
 * Holds one setting entry as six XML attributes: find and value expressions, a setting type, a
 * search type, a condition type and a condition expression. The class only stores these values,
 * and nothing here evaluates them.
 */
using System.Xml.Serialization;

namespace Syrinex.Install
{
    public class Setting
    {
        private string     _findExpression;
        private string     _valueExpression;
        private SettingTypes _settingType;
        private SearchTypes  _searchType;
        private ConditionTypes _conditionType;
        private string _conditionExpression;
        
        [XmlAttribute(AttributeName="Find")]
        public  string FindExpression
        {
          get => _findExpression;
            set => _findExpression = value;
        }

        [XmlAttribute(AttributeName="Value")]
        public  string ValueExpression
        {
          get => _valueExpression;
            set => _valueExpression = value;
        }

        /// <summary>
        /// XmlSerializer reads and writes enum attributes by member name, so the Type, Search and
        /// ConditionType text must match a member name of its enum.
        /// </summary>
        [XmlAttribute(AttributeName = "Type")]
        public SettingTypes Type
        {
            get => _settingType;
            set => _settingType = value;
        }

        [XmlAttribute(AttributeName = "Search")]
        public SearchTypes Search
        {
            get => _searchType;
            set => _searchType = value;
        }

        [XmlAttribute("ConditionType")]
        public ConditionTypes ConditionType
        {
          get => _conditionType;
            set => _conditionType = value;
        }

        [XmlAttribute("Condition")]
        public string ConditionExpression
        {
          get => _conditionExpression;
            set => _conditionExpression = value;
        }
    }
}
