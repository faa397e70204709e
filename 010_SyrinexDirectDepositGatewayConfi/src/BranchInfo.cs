/*
 * Carries a branch's name and description as a configuration object, either empty by default or
 * copied from a Branch; Name comes from the base class.
 */
using System;
using System.Configuration;
using Syrinex.Direct.Configuration;
using Syrinex.Direct.Utility;

namespace Syrinex.Direct.DepositGateway.Configuration
{
    [Serializable]
	[System.Xml.Serialization.XmlType(Namespace="http://schemas.solnero.com/direct/depositgateway/config")]
	public class BranchInfo : ConfigurationObjectBase
    {
	    public BranchInfo() : base()
        {
             Name = String.Empty;
             Description = String.Empty;
        }
        /// <summary>
        /// The branch must not be null, since both values are read from it. Later changes to the
        /// branch's properties are not reflected here.
        /// </summary>
        public BranchInfo(Branch branch) : base()
        {
            Name = branch.Name;
            Description = branch.Description;
        }
        #region Configuration Properties
        public String Description
        {
            get;
            set;
        }
        #endregion
    }
}
