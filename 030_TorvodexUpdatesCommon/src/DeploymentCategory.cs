/*
 * A named category that holds a list of upgrade code Guids, with a shallow Clone and a ToString
 * that shows the name.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Torvodex.Updates.Common
{
    [XmlType( Namespace = "http://schemas.vendor.example/updates/common" )]
    public sealed class DeploymentCategory : ICloneable
	{
        #region Properties

        public int CategoryId
        {
            get { return _categoryId; }
            set { _categoryId = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public List<Guid> UpgradeCodes
        {
            get { return _upgradeCodes; }
            set { _upgradeCodes = value; }
        }
        #endregion

        #region Methods

        /// <summary>
        /// MemberwiseClone copies fields only, so the clone shares the same UpgradeCodes list, and
        /// a Guid added through one object is seen by the other.
        /// </summary>
        public object Clone( )
        {
            return MemberwiseClone( ) as DeploymentCategory;
        }

        public override string ToString()
        {
            // Returns null when Name was never set, because the field has no default.
            return this.Name;
        }
        #endregion

        #region Data Members

        private int _categoryId;
        private string _name;
        private List<Guid> _upgradeCodes = new List<Guid>();

        #endregion
    }
}
