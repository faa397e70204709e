/*
 * Defines a scheduled deployment task and the packages it deploys. DeploymentTask holds the
 * schedule, enabled state, flags, target group Guids, category and status, plus a list of
 * DeploymentPackage entries. Each package entry identifies a package and product by Guid, upgrade
 * code, name and version, and carries a second package Guid and flags. Both types are plain
 * property bags for XML exchange and contain no logic.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Torvodex.Updates.Common
{
    [XmlType( Namespace = "http://schemas.vendor.example/updates/common" )]
    public sealed class DeploymentTask
    {
        #region Properties

        public Guid Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// The date and the two times are three separate DateTime values; nothing here combines
        /// them or checks that StopTime comes after StartTime.
        /// </summary>
        public DateTime StartDate
        {
            get { return _startDate; }
            set { _startDate = value; }
        }

        public DateTime StartTime
        {
            get { return _startTime; }
            set { _startTime = value; }
        }

        public DateTime StopTime
        {
            get { return _stopTime; }
            set { _stopTime = value; }
        }

        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }

        public int Flags
        {
            get { return _flags; }
            set { _flags = value; }
        }

        /// <summary>
        /// Holds Guids of the same type as DeploymentGroup.Id; the default is an empty list, not
        /// null.
        /// </summary>
        public List<Guid> GroupIds
        {
            get { return _groupIds; }
            set { _groupIds = value; }
        }

        public DeploymentStatus Status
        {
            get { return _status; }
            set { _status = value; }
        }

        /// <summary>
        /// The setter replaces the list reference, so a caller can assign null; the field
        /// initializer only covers newly created objects.
        /// </summary>
        public List<DeploymentPackage> DeploymentPackages
        {
            get { return _deploymentPackages; }
            set { _deploymentPackages = value; }
        }

        public bool AlwaysAvailable
        {
            get { return _alwaysAvailable; }
            set { _alwaysAvailable = value; }
        }

        public int CategoryId
        {
            get { return _categoryId; }
            set { _categoryId = value; }
        }

        #endregion

        #region Data Members

        private Guid _id;
        private string _name;
        private DateTime _startDate;
        private DateTime _startTime;
        private DateTime _stopTime;
        private bool _enabled;
        private int _flags;
        private List<Guid> _groupIds = new List<Guid>();
        private DeploymentStatus _status;
        private bool _alwaysAvailable;
        private List<DeploymentPackage> _deploymentPackages = new List<DeploymentPackage>();
        /// <summary>
        /// The category starts at -1, matching DeploymentGroup's default, and Status starts at NA.
        /// </summary>
        private int _categoryId = -1;

        #endregion
    }

	[XmlType( Namespace = "http://schemas.vendor.example/updates/common" )]
	public sealed class DeploymentPackage
	{
		#region Properties

		public Guid UpgradeCode
		{
			get {return _upgradeCode;}
			set {_upgradeCode = value;}
		}

		/// <summary>
		/// Exposed as PackageId although the field is named _deploymentPackageId; XML uses the
		/// property name.
		/// </summary>
		public Guid PackageId
		{
			get {return _deploymentPackageId;}
			set {_deploymentPackageId = value;}
		}

		public DateTime ImportDate
		{
			get {return _importDate;}
			set {_importDate = value;}
		}

		/// <summary>
		/// DisplayName sets the label shown by component-model consumers such as property grids and
		/// data-bound views; it does not change the XML element name.
		/// </summary>
		[System.ComponentModel.DisplayName("Package Description")]
		public string PackageDescription
		{
			get {return _packageDesc;}
			set {_packageDesc = value;}
		}

		[System.ComponentModel.DisplayName("Package Name")]
		public string PackageName
		{
			get {return _packageName;}
			set {_packageName = value;}
		}

		[System.ComponentModel.DisplayName("Product Name")]
		public string ProductName
		{
			get {return _productName;}
			set {_productName = value;}
		}

		[System.ComponentModel.DisplayName("Product Version")]
		public string ProductVersion
		{
			get {return _productVersion;}
			set {_productVersion = value;}
		}

		/// <summary>
		/// Same type as PackageId and Guid.Empty by default; nothing here checks that it names a
		/// package in the same task.
		/// </summary>
		public Guid DependentPackageId
		{
			get {return _dependentPackageId;}
			set {_dependentPackageId = value;}
		}	

		public int Flags
		{
			get {return _flags;}
			set {_flags = value;}
		}
		#endregion

		#region Data Members

		private Guid _upgradeCode;
		private Guid _deploymentPackageId;
		private DateTime _importDate;
		private string _packageDesc;
		private string _packageName;
		private string _productName;
		private string _productVersion;
		private Guid _dependentPackageId;
		private int _flags;

		#endregion
	}
}
