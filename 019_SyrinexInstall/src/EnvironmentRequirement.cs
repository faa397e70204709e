/*
 * Setting Test also sets Name to the enum member's name, so equality and the display text follow
 * the test.
 */
using System.Xml.Serialization;

namespace Syrinex.Install
{
    public class EnvironmentRequirement : ConfigObjectBase
    {
        private InstallEnvironmentTest _test;

        [XmlAttribute]
        public InstallEnvironmentTest Test
        {
            get { return _test; }
            set
            {
                _test = value;
                this.Name = _test.ToString();
            }
        }
    }
}
