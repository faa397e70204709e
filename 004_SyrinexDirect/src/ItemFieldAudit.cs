using System;
using System.Xml.Serialization;

namespace Syrinex.Direct
{
	/// <summary>
	/// Used for xml serialization, this object is used to track field audit 
	/// information.
	/// </summary>
	/// <remarks>
	/// <para>The information contained in this object is the same information
	/// which is added to the XmlAuditTrail of a given batch, when export XML
	/// if TrackFieldHistory is on.</para>
	/// </remarks>
	[Serializable]
	[XmlType(Namespace = DirectXml.DirectNamespaceUri)]
	[XmlInclude(typeof(ItemFieldAudit))]
	public class ItemFieldAudit : ICloneable
	{
		public object Clone()
		{
			// Copies every field; the strings are shared, which is harmless because strings are
			// immutable.
			ItemFieldAudit itemFieldAudit = new ItemFieldAudit();
			itemFieldAudit.CurrentValue = this.CurrentValue;
			itemFieldAudit.Edited = this.Edited;
			itemFieldAudit.FieldName = this.FieldName;
			itemFieldAudit.OriginalValue = this.OriginalValue;
			itemFieldAudit.UserName = this.UserName;
			return itemFieldAudit;
		}

		/// <summary>
		/// Default name if Windows user
		/// </summary>
		public string UserName = String.Empty;

		/// <summary>
		/// The original value of the field.
		/// </summary>
		public string OriginalValue = String.Empty;
		/// <summary>
		/// The value of the field after edits.
		/// </summary>
		public string CurrentValue = String.Empty;
		/// <summary>
		/// The name of the field.
		/// </summary>
		public string FieldName = String.Empty;
		/// <summary>
		/// The time that the item was edited.
		/// </summary>
		public DateTime Edited = DateTime.Now;

	}
}
