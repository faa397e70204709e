/*
 * Describes a work type by id, deposit group, export configuration, name and description, with
 * comparisons for sorting by name or description and the names of built-in types. Clone copies all
 * five values into a new instance.
 */
using Syrinex.Direct.Configuration;
using System;
using System.Xml.Serialization;
using System.ServiceModel;
using System.Security;

using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using Syrinex.Direct.Utility;
using Syrinex.Imaging;

namespace Syrinex.Direct
{
	[XmlType(Namespace = DirectConstants.SchemaNamespace)]
    public class WorkType : ICloneable
    {
		public WorkType()
		{
		}

		/// <summary>
		/// Fields start as Guid.Empty and empty strings, so a new instance has no null name or
		/// description.
		/// </summary>
		private Guid _id = Guid.Empty;
		private Guid _depositGroupId = Guid.Empty;
		private string _name = string.Empty;
		private string _description = string.Empty;
		private Guid _exportConfigId = Guid.Empty;

		/// <summary>
		/// Usable with List&lt;WorkType&gt;.Sort; string.CompareTo is culture-sensitive, and a null
		/// Name on the left throws NullReferenceException.
		/// </summary>
		public static Comparison<WorkType> NameComparison = (x, y) =>
			x.Name.CompareTo(y.Name);

		public static Comparison<WorkType> DescriptionComparison = (x, y) =>
			x.Description.CompareTo(y.Description);

		public Guid Id
		{
			get { return this._id; }
			set { this._id = value; }
		}

		public Guid DepositGroupId
		{
			get { return this._depositGroupId; }
			set { this._depositGroupId = value; }
		}

		public string Name
		{
			get { return this._name; }
			set { this._name = value; }
		}

		public string Description
		{
			get { return this._description; }
			set { this._description = value; }
		}

		public Guid ExportConfigId
		{
			get { return _exportConfigId; }
			set { _exportConfigId = value; }
		}

		#region ICloneable Members

        /// <summary>
        /// Guids and strings are immutable, so the copy shares nothing that can change through the
        /// original.
        /// </summary>
        public object Clone()
		{ 
			WorkType workType = new WorkType();
			
			workType.Id = this.Id;
			workType.DepositGroupId = this.DepositGroupId;
			workType.Name = this.Name;
			workType.Description = this.Description;
			workType.ExportConfigId = this.ExportConfigId;
			
			return workType;
		}

		#endregion

        /// <summary>
        /// Name and description pairs for the built-in work types; DefaultBranchWorkTypeName has no
        /// description constant.
        /// </summary>
        public const string CaptureApiWorkTypeName = "CaptureAPI";
        public const string CaptureApiWorkTypeDesc = "Work captured with the Capture API";
        public const string ResearchWorkTypeName = "Research";
        public const string ResearchWorkTypeDesc = "Work transmitted for research/recovery";
        public const string DefaultBranchWorkTypeName = "None";
        public const string MerchantWorkTypeCheckOnlyName = "CheckOnly";
        public const string MerchantWorkTypeCheckOnlyDesc = "USD Check Only";
        public const string MerchantWorkTypeCouponNCheckName = "Coupon_Check";
        public const string MerchantWorkTypeCouponNCheckDesc = "Coupon & Check";
        public const string MerchantWorkTypeCADCheckOnlyName = "CAD_CheckOnly";
        public const string MerchantWorkTypeCADCheckOnlyDesc = "CAD Check Only";
    }
}
