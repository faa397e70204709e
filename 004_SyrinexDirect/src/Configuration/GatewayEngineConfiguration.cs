/*
 * Settings for one gateway engine: a region SQL id plus a client list exposed from the inherited
 * Children, with its file name fixed by the class.
 */
namespace Syrinex.Direct.Configuration
{
    using System.Collections;
    using System.ComponentModel;
    using System.Xml.Serialization;

    public class GatewayEngineConfiguration : DefaultableGatewayConfigurationBase
    {
        static string _fileName = "GatewayEngineConfiguration.Xml";
        private int _regionSqlId;

        public GatewayEngineConfiguration()
        {
        }
        
        /// <summary>
        /// Returns the inherited list itself; unlike Regions and Engines, it names no XmlArrayItem
        /// type.
        /// </summary>
        public ArrayList Clients
        {
            get
            {
                return base.Children;
            }
        }
        public int RegionSqlId
        {
            get
            {
                return this._regionSqlId;
            }
            set
            {
                this._regionSqlId = value;
            }
        }

        [Browsable(false), XmlIgnore]
        public override string DefaultFileName
        {
            get
            {
                return GatewayEngineConfiguration._fileName;
            }
        }
        
        public override object Clone()
        {
            // Copies only RegionSqlId; the clone's client list is not taken from the source.
            GatewayEngineConfiguration configuration = new GatewayEngineConfiguration();
            configuration._regionSqlId = this._regionSqlId;
            return configuration;
        }
    }
}
