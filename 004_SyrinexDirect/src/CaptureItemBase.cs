using System;
using System.IO;
using System.Collections;
using System.Xml;
using System.Xml.Xsl;
using System.Xml.Serialization;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Globalization;
using System.Collections.Specialized;
using Syrinex.Direct.Utility;
using Syrinex.Direct.Collections;
using Syrinex.EvvaDex;
using Syrinex.Imaging;
using Syrinex.Direct.Common;
using Syrinex.Direct.Security;
using Syrinex.Direct.Imaging;
using System.Runtime.InteropServices;
using System.Linq;
using System.Drawing;
using System.Collections.Generic;

namespace Syrinex.Direct
{
	/// <summary>
	/// Represented internally in the ViewPoint Application object as a CaptureItem, this is the base class for all 
	/// virtual and physical item objects.
	/// </summary>
	[Serializable()]
	[XmlType(Namespace = DirectXml.DirectNamespaceUri)]
	[XmlInclude(typeof(PhysicalItem))]
	[XmlInclude(typeof(VirtualItem))]
	public abstract class CaptureItemBase : CaptureComponentBase, ICloneable
	{
		/// <summary>
		/// The field name used for the amount field.
		/// </summary>
		public const string AmountFieldName = "Amount";
		/// <summary>
		/// Property names that item change notifications carry.
		/// </summary>
		public const string UserEditedPropertyName = "UserEdited";
		public const string CancelledPropertyName = "Cancelled";
		/// <summary>
		/// The field name for the amount type field.
		/// </summary>
		public const string AmountTypeFieldName = "AmountType";
		/// <summary>
		/// The field name for the status field.
		/// </summary>
		public const string StatusFieldName = "Status";
		/// <summary>
		/// The field name for the formatted amount field.
		/// </summary>
		public const string FormattedAmountFieldName = "FormattedAmount";
		/// <summary>
		/// The field name for the item type name field.
		/// </summary>
		public const string ItemTypeNameFieldName = "ItemTypeName";

		public const string CaptureSequenceFieldName = "CaptureSequence"; // {A56B3989-93F6-46FD-8026-F2C019C4E9B7}
		public const string ExportSequenceFieldName = "Sequence"; // {A56B3989-93F6-46FD-8026-F2C019C4E9B7}

		//CarLar Fields
		/// <summary>
		/// The field name used to access the car lar flags fields.
		/// </summary>
		public const string CarLarFlagsFieldName = "carlarflags";
		static int _defaultPrecision = 10;
		/// <summary>
		/// Represents the amount type of a given item.
		/// </summary>
		protected AmountType _amountType = AmountType.Undefined;
		/// <summary>
		/// Represents the ItemTypeName (or none) of a given item
		/// </summary>
		protected string _itemTypeName = CaptureItemType.Unassigned.Name;
		/// <summary>
		/// Tracks the export sequence number.
		/// </summary>
		private string _exportSequence = string.Empty;
		/// <summary>
		/// Stores all of the custom fields for a particular item.
		/// </summary>
		protected CaptureFieldDictionary _customFields;
		/// <summary>
		/// Represents the monetary amount of a given item.
		/// </summary>
		protected Currency _amount;

		/// <summary>
		/// Represents the raw micr from a given check.
		/// </summary>
		protected string _rawMicr = string.Empty;
		/// <summary>
		/// Used to track if the user edited a particular item.
		/// </summary>
		protected bool _editedByUser = false;
		/// <summary>
		/// Used to track if the user edites the amount of an item.
		/// </summary>
		protected bool _amountEditedByUser = false;
		/// <summary>
		/// The current processing stage that item passes through.
		/// </summary>
		private ProcessingStage _stage = ProcessingStage.Client;
		/// <summary>
		/// The item level.
		/// </summary>
		private int _level = 1;
		/// <summary>
		/// An internal guid for tracking acrosss stages of capture.
		/// </summary>
		private Guid _transmissionGuid = Guid.Empty;
		/// <summary>
		/// The parent group of this item.
		/// </summary>
		private CaptureGroup _group;
		private byte[] _backBitonalBytes;
		private byte[] _backGrayscaleBytes;
		private byte[] _frontBitonalBytes;
		private byte[] _frontGrayscaleBytes;
		private bool _backBitonalImageSet;
		private bool _backGrayscaleImageSet;
		private bool _frontBitonalImageSet;
		private bool _frontGrayscaleImageSet;
		private IImageProvider _imageProvider;
		private double _captureSequence;
		private ProcessingStage _imageStage = ProcessingStage.Client;
		private int _transactionId;
		private bool _disableItemConversion;
		private bool _replaceImage;
		private bool _isLocked;
		private string _constraintName = String.Empty; //{594BCF5C-9979-443a-859D-EF7D9CB71060}
		private bool _noMicr;
		private bool _flatbedCapture;

		private string _imageKey = string.Empty; //Id + Guid of entry

		/// <summary>
		/// Creates a new item with a zero amount.
		/// </summary>
		public CaptureItemBase()
		{
			Amount = (Currency)0L;
		}

		public string ImageKey
		{
			get { return _imageKey; }
			set { _imageKey = value; }
		}

		public bool FlatbedCapture //{3a984538-b6da-4c02-83ec-13236131b26c}
		{
			get { return _flatbedCapture; }
			set { _flatbedCapture = value; }
		}
		
		private string _sourceLocation = string.Empty;
		private Guid _originalParentId = Guid.Empty;

		public bool DisableItemConversion { get { return _disableItemConversion; } set { _disableItemConversion = value; } }

		public bool BackBitonalImageSet { get { return _backBitonalImageSet; } set { _backBitonalImageSet = value; } }
		public bool BackGrayscaleImageSet { get { return _backGrayscaleImageSet; } set { _backGrayscaleImageSet = value; } }
		public bool FrontBitonalImageSet { get { return _frontBitonalImageSet; } set { _frontBitonalImageSet = value; } }
		public bool FrontGrayscaleImageSet { get { return _frontGrayscaleImageSet; } set { _frontGrayscaleImageSet = value; } }

		public static int DefaultPrecision
		{
			get { return _defaultPrecision; }
			set { _defaultPrecision = value; }
		}

		/// <summary>
		/// Default brightness of acquired images
		/// </summary>
		protected static float _defaultBrightness = 0.3F;

		public Guid TransmissionGuid
		{
			get { return _transmissionGuid; }
			set
			{
				_transmissionGuid = value;
			}
		}

		public Guid TransactionGuid { get; set; }

		public int TransactionId { get { return _transactionId; } set { _transactionId = value; } }

		/// <summary>
		/// Contains the raw MICR found from the front of the check.
		/// </summary>
		public string RawMicr
		{
			get { return _rawMicr; }
			set
			{
				object old = _rawMicr;
				_rawMicr = value;
				OnPropertyChanged("RawMicr", old, value);
			}
		}

		/// <summary>
		/// Specifies an item type that has been associated to a given item.
		/// </summary>
		/// <value>An <see cref="Syrinex.Direct.CaptureItemType"/> enumeration describing the type (or none) of the current item.</value>
		public virtual string ItemTypeName
		{
			get { return _itemTypeName; }
			set
			{
				object old = _itemTypeName;
				// Any failure during validation, including a rejected type, stores the name
				// "Error" instead of throwing, and the change notification is still raised.
				try
				{
					// Cancelled items skip validation, so any name, including an unknown one, is
					// accepted.
					if (!Cancelled)
					{
						ValidateItemType(value);
					}

					// A null name is stored as an empty string and never left null.
					if (value == null)
						_itemTypeName = string.Empty;
					else
						_itemTypeName = value;
				}
				catch
				{
					_itemTypeName = "Error";
				}
				OnPropertyChanged(ItemTypeNameFieldName, old, _itemTypeName);

			}
		}

		/// <summary>
		/// Specifies the monetary amount for a give item.
		/// </summary>
		/// <value>A System.Decimal value containing the monetary value of the current item.</value>
		[XmlIgnore()]
		[TypeConverter(typeof(Syrinex.Direct.Utility.CurrencyConverter))]
		public Currency Amount
		{
			get { return _amount; }
			set
			{
				// Every assigned amount is forced to the shared default precision, overriding
				// whatever precision the caller set.
				value.Precision = _defaultPrecision;
				_amount = value;
				// The handler is attached on each assignment, so reassigning the same currency
				// instance adds another subscription and raises the change more than once.
				_amount.ValueChanged += _amount_ValueChanged;
				// The old and new values are passed as zero because listeners only receive the
				// property name.
				OnPropertyChanged(AmountFieldName, 0, 0);
			}
		}

		/// <summary>
		/// Processing tools are expecting the amount to be serialized. As a safety measure we use this setting to switch it on or off.
		/// </summary>
		/// <value>A <see cref="bool"/> value indicating whether to serialize the amount or not.</value>
		public static bool SerializeAmountCulture { get; set; } = true;

		//This property exist to persist Amount in older export extensions. Expect it to go away without notice.
		[XmlAnyElement("Amount")]
		public XmlElement AmountXml
		{
			get
			{
				using (StringWriter sWriter = (new StringWriter()))
				{
					using (XmlTextWriter writer = new XmlTextWriter(sWriter))
					{
						writer.Formatting = Formatting.Indented;
						
						writer.WriteStartElement(AmountFieldName, DirectXml.DirectNamespaceUri);
						writer.WriteElementString("Precision",DirectXml.EvvaDexNamespaceUri, _amount.Precision.ToString());
						if (!String.IsNullOrEmpty(_amount.CultureName))
							writer.WriteElementString("Value",DirectXml.EvvaDexNamespaceUri, _amount.Value.ToString(new CultureInfo(_amount.CultureName)));
						else
							writer.WriteElementString("Value", DirectXml.EvvaDexNamespaceUri, _amount.Value.ToString(Currency.DefaultCulture));
						writer.WriteElementString("ScaledValue", DirectXml.EvvaDexNamespaceUri, _amount.ScaledValue.ToString());
						
						if (SerializeAmountCulture)
							writer.WriteElementString("CultureName ", DirectXml.EvvaDexNamespaceUri, _amount.CultureName);
						
						writer.WriteEndElement();
						
						XmlDocument doc = new XmlDocument();

						writer.Flush();
						sWriter.Flush();

						// A null resolver keeps the document from fetching any external entity or
						// DTD while the amount XML is parsed.
						doc.XmlResolver = null;
						doc.LoadXml(sWriter.ToString());
						return doc.DocumentElement;
					}
				}
			}

			set
			{
				XmlDocument doc = new XmlDocument();
				doc.XmlResolver = null;
				doc.LoadXml(value.OuterXml);
				// A first child that is an element means the structured form with Precision, Value
				// and ScaledValue; anything else is treated as the plain text form and parsed from
				// InnerText.
				if (doc.FirstChild.FirstChild.NodeType == XmlNodeType.Element)
				{
					System.Xml.XPath.XPathNavigator nav = value.CreateNavigator();
					// Children are visited in local-name order, so "CultureName" is read before
					// "Precision", "ScaledValue" and "Value", and "Precision" is applied before
					// "ScaledValue" and "Value".
					List<System.Xml.XPath.XPathNavigator> list = nav.Select("/*").OfType<System.Xml.XPath.XPathNavigator>().ToList().OrderBy(n => n.LocalName).ToList();

					// The existing amount is replaced rather than updated, so no ValueChanged
					// handler is attached to the new currency and no property change is raised
					// from this setter.
					_amount = new Currency();
				
					foreach (System.Xml.XPath.XPathNavigator node in list)
					{
						switch (node.LocalName)
						{
							case "Precision":
								_amount.Precision = node.ValueAsInt;
								break;
							case "Value":
								// Only the first nonzero Value is kept; a nonzero amount already
								// on the currency makes later Value elements be ignored.
								if (_amount.Value != 0)
									break;

								_amount.Value = node.ValueAsDouble;

								break;
							case "ScaledValue":
								_amount.ScaledValue = node.ValueAsLong;
								break;
							case "CultureName":
								if (SerializeAmountCulture)
									_amount.CultureName = node.Value;
								break;
							default:
								break;
						}
					}
				}
				else
				{
					_amount = new Currency(value.InnerText, false);
				}

			}
		}

		void _amount_ValueChanged(object sender, PropertyChangedEventArgs e)
		{
			OnPropertyChanged(AmountFieldName, 0, 0);
		}

		/// <summary>
		/// Specifies the amount type of a given item.
		/// </summary>
		/// <value>An <see cref="Syrinex.Direct.AmountType"/> enumeration describing the type of amount associated with the item.</value>
		[TypeConverter(typeof(System.ComponentModel.EnumConverter))]
		public AmountType AmountType
		{
			get { return _amountType; }
			set
			{
				AmountType old = _amountType;
				_amountType = value;
				OnPropertyChanged(AmountTypeFieldName, old, value);
				if (ParentGroup != null)
				{
					// Moving onto or off the transaction delimiter type changes transaction
					// boundaries, so the parent group is marked for revalidation.
					if (_amountType == TransactionLogic.TransactionDelimiter || old == TransactionLogic.TransactionDelimiter)
					{
						ParentGroup.IsValidTransaction = false;
					}
				}
			}
		}

		public class FormattedAmountProperties
		{
			public bool AssumeDecimal = true;
			public bool UseCurrencyFormatting = true;
		}
		public static FormattedAmountProperties AmountFormatting = new FormattedAmountProperties();

		/// <summary>
		/// Specifies the current formatted amount - this is a read-only property. 
		/// To assign the amount, you must assign the <see cref="Amount"/> property.
		/// </summary>
		/// <value>A string value containing the formatted value of the amount.</value>
		[XmlIgnore()]
		public string FormattedAmount
		{
			get
			{
				if (AmountFormatting.UseCurrencyFormatting)
					return _amount.ToString();
				else
					return _amount.ToDouble().ToString("N2");
			}
			set
			{
				object old = FormattedAmount;
				// With AssumeDecimal, input holding exactly one dot is parsed as formatted;
				// otherwise dots, commas and dollar signs are stripped and the digits are taken as
				// unformatted.
				if (AmountFormatting.AssumeDecimal)
				{
					bool format = true;
					string amountStr = FormatAmount(value, ref format);
					_amount = Currency.FromString(amountStr, format, _defaultPrecision);
				}
				else
				{
					// Only dollar signs and commas are removed here, so input with another
					// currency symbol reaches the Currency constructor unchanged.
					_amount = new Currency(value.Replace("$", "").Replace(",", ""));
				}

				OnPropertyChanged(FormattedAmountFieldName, old, FormattedAmount);
			}
		}

		/// <summary>
		/// Determines if a given amount will be formatted.
		/// </summary>
		/// <param name="amountStr">A string value containing an amount.</param>
		/// <param name="formatted">An boolean value indicating if the amount should be formatted.</param>
		/// <returns>A string cleared of formatting.</returns>
		private string FormatAmount(string amountStr, ref bool formatted)
		{
			// Counts the dots in the input; for example "1,234.56" has one dot and is kept as is,
			// while "1.234.56" has two and becomes "123456" with formatted set to false.
			int decPlaces = 0;
			for (int i = amountStr.IndexOf('.', 0); i >= 0; i = amountStr.IndexOf('.', i + 1))
				decPlaces++;

			// Zero or several dots both take the unformatted path; formatted stays true only when
			// there is exactly one dot.
			if (decPlaces != 1)
			{
				amountStr = amountStr.Replace("$", "").Replace(".", "").Replace(",", "");
				formatted = false;
			}

			return amountStr;
		}

		/// <summary>
		/// Specifies if a user edited the item after it was created.
		/// </summary>
		/// <value>A boolean value indicating if the item was edited by the user.</value>
		public bool UserEdited
		{
			get { return _editedByUser; }
			set
			{
				object old = _editedByUser;
				_editedByUser = value;
				OnPropertyChanged("UserEdited", old, value);
			}
		}

		/// <summary>
		/// Specifies if a user edited the amount (used for teller balancing.)
		/// </summary>
		/// <value>A boolean value indicating if the amount was edited by the user.</value>
		public bool UserEditedAmount
		{
			get { return _amountEditedByUser; }
			set
			{
				object old = _amountEditedByUser;
				_amountEditedByUser = value;
				OnPropertyChanged("UserEditedAmount", old, value);
			}
		}

		/// <summary>
		/// Specifies the dictionary of custom supplied and user defined custom fields.
		/// </summary>
		/// <value>A <see cref="Syrinex.Direct.CaptureFieldDictionary"/> containing all key/value 
		/// pairs for the custom fields associated witht the item.</value>
		public CaptureFieldDictionary CustomFields
		{
			get
			{
				// Created lazily, so this getter never returns null even when the backing field is
				// null.
				if (_customFields == null)
					_customFields = new CaptureFieldDictionary();

				return _customFields;
			}
			set
			{
				object old = _customFields;
				_customFields = value;
				OnPropertyChanged("CustomFields", old, value);
			}
		}

		/// <summary>
		/// Specifies the <see cref="Syrinex.Direct.CaptureGroup"/> object containg the item.
		/// </summary>
		/// <value>A <see cref="Syrinex.Direct.CaptureGroup"/> item representing the group containing the item.</value>
		[XmlIgnore()]
		public CaptureGroup ParentGroup
		{
			get { return _group; }
		}

		public Guid OriginalParentId { get { return _originalParentId; } set { _originalParentId = value; } }

		internal CaptureGroup InnerGroup
		{
			get
			{
				return _group;
			}
			set
			{
				// Removed groups do not overwrite the original parent id, so it still names the
				// last live group.
				if (value != null && !value.Removed)
					_originalParentId = value.Id;

				_group = value;
			}
		}

		/// <summary>
		/// Specifies the back bitonal image bytes and source location.
		/// </summary>
		/// <value>A string value identifying the bytes and source location of a given image.</value>
		[Browsable(false)]
		[XmlElement(DataType = "base64Binary")]
		public byte[] BackBitonalBytes
		{
			get { return _backBitonalBytes; }
			set { _backBitonalBytes = value; }
		}

		/// <summary>
		/// Specifies the back grayscale image bytes and source location.
		/// </summary>
		/// <value>A string value identifying the bytes and source location of a given image.</value>
		[Browsable(false)]
		[XmlElement(DataType = "base64Binary")]
		public byte[] BackGrayscaleBytes
		{
			get { return _backGrayscaleBytes; }
			set { _backGrayscaleBytes = value; }
		}

		/// <summary>
		/// Specifies the front bitonal image bytes and source location.
		/// </summary>
		/// <value>A string value identifying the bytes and source location of a given image.</value>
		[Browsable(false)]
		[XmlElement(DataType = "base64Binary")]
		public byte[] FrontBitonalBytes
		{
			get { return _frontBitonalBytes; }
			set { _frontBitonalBytes = value; }
		}

		/// <summary>
		/// Specifies the front grayscale image bytes and source location.
		/// </summary>
		/// <value>A string value identifying the bytes and source location of a given image.</value>
		[Browsable(false)]
		[XmlElement(DataType = "base64Binary")]
		public byte[] FrontGrayscaleBytes
		{
			get { return _frontGrayscaleBytes; }
			set { _frontGrayscaleBytes = value; }
		}

		[XmlIgnore()]
		public IImageProvider ImageProvider
		{
			get { return _imageProvider; }
			set { _imageProvider = value; }
		}

		/// <summary>
		/// Specifies the current processing stage when an image is acquired.
		/// </summary>
		/// <value>An <see cref="Syrinex.Direct.ProcessingStage"/> enumeration describing the stage.</value>
		public ProcessingStage ImageStage
		{
			get { return _imageStage; }
			set { _imageStage = value; }
		}

		/// <summary>
		/// The image capture sequence number - this is set when an
		/// image is brought in from the scanner - it is incremented once per image 
		/// regardless of the number of images scanned at one time (R,G,F,B).
		/// This represents the original value associated with an item and doesn'tchange as automated processes run
		/// </summary>
		/// <value>A double value representing the sequence number as captured from a batch.</value>
		public double CaptureSequence
		{
			get { return _captureSequence; }
			set { _captureSequence = value; }
		}

		/// <summary>
		/// Specifies a barcode which traces back to the recognition system.
		/// </summary>
		/// <remarks><para>This value is unique for a given capture master, and serves as a trace to link 
		/// back to database information for the original item captured and recognized.</para></remarks>
		/// <value>A string value representing the barcode placed on a printout of an item.</value>
		public string ExportSequence
		{
			get { return _exportSequence; }
			set { _exportSequence = value; }
		}

		/// <summary>
		/// Determines if an item's OriginalCapSequence has been set yet or not.
		/// </summary>
		/// <value>A boolean value indicating if this item's OriginalCapSequence has been set yet or not.</value>
		public bool IsOriginalCapSequenceSet { get { return !(_originalCaptureSequence == 0); } }

		/// <summary>
		/// The origianl capture sequence number 
		/// NOTE: THIS IS A TEMPORARY FIX TO ALLOW AUTOMATED PROCESSES TO CHANGE CAPSEQUNECE And LINK ITEMS BACK TO ORIGIANL CAP SEQEUNCE VIA OPERATIONAL CONTROLS - {A9CE28D0-629F-4bff-8A54-67874D361194}
		/// </summary>
		public double OriginalCapSequence
		{
			get
			{
				// A zero backing value means never set, so the current capture sequence is
				// returned; an original sequence of exactly zero therefore cannot be stored.
				return _originalCaptureSequence == 0 ? CaptureSequence : _originalCaptureSequence;
			}
			set { _originalCaptureSequence = value; }
		}
		private double _originalCaptureSequence; //{33A2A442-53E2-4aac-B33A-DD010FC88BF7} - if a large printosbar causes a wrong value, this backing varaible is protected from that change

		/// <summary>
		/// Specifies the current processing stage of an item.
		/// </summary>
		/// <value>An <see cref="Syrinex.Direct.ProcessingStage"/> enumeration describing the stage.</value>
		public ProcessingStage Stage
		{
			get { return _stage; }
			set { _stage = value; }
		}

		/// <summary>
		/// Specifies the level of an item - i.e a calendar level for personal checks will be 2, and for a business check 1.
		/// </summary>
		/// <value>An integer value representing the level of the item.</value>
		public int Level
		{
			get 
			{
				// While the item belongs to a group, the group level height wins and the stored
				// level is ignored.
				if (ParentGroup != null)
					return ParentGroup.Level.Height;

				return _level;
			}
			set { _level = value; }
		}

		public string ConstraintName //{594BCF5C-9979-443a-859D-EF7D9CB71060}
		{
			get { return _constraintName; }
			set { _constraintName = value; }
		}

		public bool ReplaceImage
		{
			get { return _replaceImage; }
			set { _replaceImage = value; }
		}

		public bool NoMICR
		{
			get { return _noMicr; }
			set { _noMicr = value; }
		}

		private List<ItemFieldAudit> _auditData = new List<ItemFieldAudit>();

		public List<ItemFieldAudit> AuditData { get { return _auditData; } set { _auditData = value; } }

		public int ScanMode { get; set; }

		public string SourceLocation { get { return _sourceLocation; } set { _sourceLocation = value; } }

		public IEnumerable<ImageWrapper> GetImageWrappers()
		{
			// Every image type is tried and types with no wrapper are skipped, so the sequence may
			// be empty.
			foreach (ImageType type in Enum.GetValues(typeof(ImageType)))
			{
				ImageWrapper imageWrapper = ImageWrapper.NewImageWrapper(this, type);
				if (imageWrapper != null)
					yield return imageWrapper;
			}
		}

		/// <summary>
		/// Returns the string representation of the CaptureItemBase.
		/// </summary>
		/// <returns>A string containing the string representation.</returns>
		public StringDictionary ToStringDictionary()
		{
			StringDictionary allValues = base.Fields.ToStringDictionary();

			allValues[ItemTypeNameFieldName] = ItemTypeName;
			// The amount is written as its Int64 conversion, while the formatted form goes under
			// its own key.
			allValues[AmountFieldName] = Amount.ToInt64().ToString();
			allValues[AmountTypeFieldName] = this.AmountType.ToString();
			// The export sequence key receives the capture sequence, not ExportSequence.
			allValues[ExportSequenceFieldName] = CaptureSequence.ToString();
			allValues["Id"] = this.Id.ToString();
			allValues[FormattedAmountFieldName] = this.FormattedAmount;		

			return allValues;
		}

		/// <summary>
		/// Returns the dictionary representation of the CaptureItemBase.
		/// </summary>
		/// <returns>A generic dictionary containing the dictionary representation.</returns>
		public Dictionary<string, string> ToDictionary()
		{
			StringDictionary allValues = ToStringDictionary();
			Dictionary<string, string> copy = new Dictionary<string, string>();

			// Keys come from a StringDictionary and are unique, so Add does not throw on
			// duplicates.
			foreach (string key in allValues.Keys)
				copy.Add(key, allValues[key]);

			return copy;
		}

		public void UpdateImages(bool switchFrontBack, RotateFlipType rotateFlipType)
		{
			// Items without an image provider are left unchanged.
			if (ImageProvider == null)
				return;

			ImageProvider.UpdateImages(switchFrontBack, rotateFlipType, this);
		}

		public abstract byte[] GetImageBytes(ImageType type);

		public abstract Image GetImage(ImageType type);

		public abstract object Clone();

		public virtual void OnPropertyChanged(string propName, object oldValue, object newValue)
		{
			// With ThrowEvents off, all change notifications from this item are suppressed.
			if (!ThrowEvents)
				return;

			PropertyChangedEventArgs args = new PropertyChangedEventArgs(propName);
			OnPropertyChanged(args);
			
		}

		private delegate void ThrowPropertyChangedDelegate(CaptureItemEventArgs args);

		/// <summary>
		/// Validates a given ItemTypeName.
		/// </summary>
		/// <param name="itemTypeName">A string value containing the ItemTypeName to validate.</param>
		protected virtual void ValidateItemType(string itemTypeName)
		{
			// Items outside a group accept any item type name.
			if (ParentGroup == null)
				return;

			// Reassigning the current name always passes, even if that type is no longer
			// available.
			if (itemTypeName == ItemTypeName)
				return;

			// With no available types loaded, only the parent group rule is checked.
			if (CaptureItemType.AvailableItemTypes != null)
			{
				if (CaptureItemType.AvailableItemTypes[itemTypeName] == null)
					throw new ArgumentException("Item Type not available", itemTypeName);
			}

			ParentGroup.ThrowIfItemTypeNameCannotBeAdded(itemTypeName);
		}

		/// <summary>
		/// Copies properties for cloning.
		/// </summary>
		/// <param name="source">A new CaptureItemBase object.</param>
		/// <param name="dest">An existing CaptureItemBase object.</param>
		protected void CopyTo(CaptureItemBase source, CaptureItemBase dest)
		{
			// Only the numeric value is copied into a fresh currency, so the source precision and
			// culture are not carried over.
			dest.Amount = new Currency();
			dest.Amount.Value = source.Amount.Value;
			dest.AmountType = source.AmountType;
			if (source.AuditData != null)
			{
				foreach (ItemFieldAudit audit in source.AuditData)
					if (audit != null)
						dest.AuditData.Add((ItemFieldAudit)audit.Clone());
			}
			// Cancelled is copied before ItemTypeName so the same validation bypass applies on the
			// destination.
			dest.Cancelled = source.Cancelled;
			dest.CaptureSequence = source.CaptureSequence;
			dest.ConstraintName = source.ConstraintName;
			dest.Created = source.Created;
			// Field dictionaries are cloned, but the image provider and byte arrays are shared by
			// reference.
			dest.CustomFields = (CaptureFieldDictionary)source.CustomFields.Clone();
			dest.DataProtectionEntropy = source.DataProtectionEntropy;
			dest.DisableItemConversion = source.DisableItemConversion;
			dest.EnableDataProtection = source.EnableDataProtection;
			dest.ExportSequence = source.ExportSequence;
			dest.FlatbedCapture = source.FlatbedCapture;
			dest.Fields = (CaptureFieldDictionary)source.Fields.Clone();
			dest.Id = source.Id;

			dest.ImageProvider = source.ImageProvider;
			dest.ImageKey = source.ImageKey;
			dest.ImageStage = source.ImageStage;
			dest.IsLocked = source.IsLocked;
			// Validation here runs against the destination's parent group, and a failure sets the
			// name to "Error".
			dest.ItemTypeName = source.ItemTypeName;
			dest.Level = source.Level;
			dest.NoMICR = source.NoMICR;
			dest.Origin = source.Origin;
			dest.OriginalCapSequence = source.OriginalCapSequence;
			dest.OriginalParentId = source.OriginalParentId;
			dest.RawMicr = source.RawMicr;
			dest.Removed = source.Removed;
			dest.ReplaceImage = source.ReplaceImage;
			dest.ScanMode = source.ScanMode;
			dest.Stage = source.Stage;
			dest.ThrowEvents = source.ThrowEvents;
			dest.TransactionGuid = source.TransactionGuid;
			dest.TransactionId = source.TransactionId;
			dest.TransmissionGuid = source.TransmissionGuid;
			dest.UserEdited = source.UserEdited;
			dest.UserEditedAmount = source.UserEditedAmount;
		}


		/// <summary>
		/// Determines if the item is of REJECT item type.
		/// </summary>
		/// <value>A boolean value indicating if the item is REJECT item type.</value>
		public virtual bool IsReject
		{
			get { return false; }
		}

		/// <summary>
		/// Determines if the item is an amount REJECT item type.
		/// </summary>
		/// <value>A boolean value indicating if the item is an amount REJECT item type.</value>
		public virtual bool IsAmountReject
		{
			get { return false; }
		}

		/// <summary>
		/// Determines if the item is of CAR/LAR attempted, but failed.
		/// </summary>
		/// <value>A boolean value indicating if the item is of CAR/LAR attempted, but failed item type.</value>
		public virtual bool CarAttemptedButFailed
		{
			get { return false; }
		}

		/// <summary>
		/// Determines if the item is of CAR/LAR review item type.
		/// </summary>
		/// <value>A boolean value indicating if the item is of CAR/LAR review item type.</value>
		public virtual bool ReviewCar
		{
			get { return false; }
		}

		[XmlIgnore()]
		public virtual bool IsLocked
		{
			get { return _isLocked; }
			set { _isLocked = value; }
		}

		/// <summary>
		/// Determines whether a given item is a virtual item or not.
		/// </summary>
		/// <value>An integer value where 0 indicates a physical item and 1 indicates a virtual item.</value>
		public virtual int IsVirtual
		{
			get { return 0; }
			set { }
		}
		/// <summary>
		/// Sets the flag if item's image is to be stored internally or not
		/// </summary>
		/// <param name="inline">Specify true for inline else false</param>
		public void SetImagesInline(bool inline)
		{
			if (inline)
			{
				BackBitonalBytes = GetImageBytes(ImageType.BackBitonal);
				// Each flag is true only when the provider returned a non-empty array.
				BackBitonalImageSet = !FrameworkHelpers.Array.IsNullOrEmpty(BackBitonalBytes);

				BackGrayscaleBytes = GetImageBytes(ImageType.BackGrayscale);
				BackGrayscaleImageSet = !FrameworkHelpers.Array.IsNullOrEmpty(BackGrayscaleBytes);

				FrontBitonalBytes = GetImageBytes(ImageType.FrontBitonal);
				FrontBitonalImageSet = !FrameworkHelpers.Array.IsNullOrEmpty(FrontBitonalBytes);

				FrontGrayscaleBytes = GetImageBytes(ImageType.FrontGrayscale);
				FrontGrayscaleImageSet = !FrameworkHelpers.Array.IsNullOrEmpty(FrontGrayscaleBytes);
			}
			else
			{
				// Clearing inline storage drops every byte array and resets all four flags
				// together.
				BackBitonalBytes = null;
				BackGrayscaleBytes = null;
				FrontBitonalBytes = null;
				FrontGrayscaleBytes = null;

				BackBitonalImageSet = BackGrayscaleImageSet = FrontBitonalImageSet = FrontGrayscaleImageSet = false;
			}
		}
	}


}
