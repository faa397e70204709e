namespace Syrinex.Direct.Configuration
{
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.Configuration;
	using System.Runtime.InteropServices;
	using System.Xml;
	using System.Xml.Serialization;
	using Syrinex.EvvaDex.ComponentModel;
	using Syrinex.Direct.Utility;

	/// <summary>
	/// Provides custom configuration for <see cref="CaptureRunControl"/>
	/// </summary>
	[ComVisible(false)]
	[TypeConverter(typeof(UntitledExpandableObjectConverter))]
	public class CaptureRunControlConfiguration : ConfigurationBase
	{
		private static string _fileName = "CaptureRunControlConfiguration.Xml";

		/// <summary>
		/// Initializes a new instance of the <see cref="CaptureRunControlConfiguration"/> class.
		/// </summary>
		public CaptureRunControlConfiguration()
		{
		}

		private int _updateTriggerItemCount = 1;
		private ArrayList _displayFields;

		/// <summary>
		/// Gets or sets the columns displayed in the capture grid.
		/// </summary>
		/// <remarks>
		/// Custom fields must correspond to an existing property of a <see cref="CaptureItem"/>.
		/// </remarks>
		[XmlArrayItem(typeof(CaptureGridColumn))]
		public ArrayList DisplayFields
		{
			get
			{
				// Created on first read, so callers never get null, even after a null is assigned.
				if (_displayFields == null)
				{
					_displayFields = new ArrayList();
				}
				return _displayFields;
			}
			set { _displayFields = value; }
		}

        /// <summary>
        /// <see cref="DefaultFileName"/>.
        /// </summary>
        [Browsable(false)]
		[XmlIgnore]
		public override string DefaultFileName
		{
			get { return _fileName; }
		}

		/// <summary>
		/// Create a new <see cref="CaptureRunControlConfiguration"/>
		/// with a default set of display fields.
		/// </summary>
		/// <returns></returns>
		private static CaptureRunControlConfiguration CreateDeafult()
		{
            CaptureRunControlConfiguration defaults = new CaptureRunControlConfiguration();

            // Columns built with one or two arguments are read only; only the debit/credit and
            // amount columns are editable.
            defaults.DisplayFields.Add(new CaptureGridColumn("Status"));
            defaults.DisplayFields.Add(new CaptureGridColumn("Serial"));
            defaults.DisplayFields.Add(new CaptureGridColumn("ItemTypeName", "Item Type"));
            defaults.DisplayFields.Add(new CaptureGridColumn("AmountType", "Debit/Credit", false));
            defaults.DisplayFields.Add(new CaptureGridColumn("FormattedAmount", "Amount", false));

			return defaults;
		}

		/// <summary>
		/// Gets or set how many new items will trigger a display update.
		/// </summary>
		public int UpdateTriggerItemCount
		{
			get { return _updateTriggerItemCount; }
			set { _updateTriggerItemCount = value; }
		}

		public override object Clone()
		{
			// UpdateTriggerItemCount is copied to the clone.
			CaptureRunControlConfiguration clone = new CaptureRunControlConfiguration();
			clone._updateTriggerItemCount = _updateTriggerItemCount;

			if (_displayFields != null)
			{
				// ArrayList.Clone is shallow; the clone's list holds the same CaptureGridColumn
				// objects, so editing a column changes both configurations.
				clone._displayFields = (ArrayList)_displayFields.Clone();
			}
			return clone;
		}

		#region Default

		/// <summary>
		/// Provides a Default <see cref="CaptureRunControlConfiguration"/>.
		/// </summary>
		public static CaptureRunControlConfiguration Default = CreateDeafult();

		#endregion
	}
}
