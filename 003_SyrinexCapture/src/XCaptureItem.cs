using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace Syrinex.Capture
{
	/// <summary>
	/// An item captured by the device, read with XmlSerializer from the item XML that the device
	/// writes into the data directory.
	/// </summary>
	[ComVisible(false)]
	public class XCaptureItem
	{
		public Guid DocId;
		public bool Virtual;
		public XCaptureImage FrontImage1 = new XCaptureImage();
		public XCaptureImage BackImage1 = new XCaptureImage();
		public XCaptureImage FrontImage2 = new XCaptureImage();
		public XCaptureImage BackImage2 = new XCaptureImage();
		public XCaptureItemData CaptureItemData = new XCaptureItemData();
		public bool Duplicate;
		public Guid DuplicateDocIdGUID;
		public int IQA1;
		public int IQA2;
	}

	/// <summary>
	/// One image file of an item, named relative to the data directory; set 1 is bitonal, set 2 grayscale.
	/// </summary>
	[ComVisible(false)]
	public class XCaptureImage
	{
		public string FileName = String.Empty;
		public int Rotation;
		public int Width;
		public int Height;
	}

	/// <summary>
	/// The MICR line, debit/credit kind and named fields the device read for an item.
	/// </summary>
	[ComVisible(false)]
	public class XCaptureItemData
	{
		public enum DebitCredit { Debit, Credit, Both, Unknown }

		public string MICR = String.Empty;
		public DebitCredit DBCR = DebitCredit.Unknown;
		[XmlArrayItem("Field")]
		public XCaptureItemField[] CaptureItemFields = new XCaptureItemField[0];

		/// <summary>
		/// Value of the field named key (any case), or an empty string when the item has none.
		/// </summary>
		public string GetValue(string key)
		{
			foreach (XCaptureItemField field in CaptureItemFields)
			{
				if (String.Compare(field.Key, key, true) == 0)
					return field.Value ?? String.Empty;
			}
			return String.Empty;
		}
	}

	/// <summary>
	/// A named item field; marshalled to the device as two pointers to ANSI strings.
	/// </summary>
	[ComVisible(false)]
	[StructLayout(LayoutKind.Sequential)]
	public class XCaptureItemField
	{
		[MarshalAs(UnmanagedType.LPStr)]
		[XmlAttribute]
		public string Key;
		[MarshalAs(UnmanagedType.LPStr)]
		[XmlAttribute]
		public string Value;

		public XCaptureItemField()
		{
		}

		public XCaptureItemField(string key, string value)
		{
			Key = key;
			Value = value;
		}
	}
}
