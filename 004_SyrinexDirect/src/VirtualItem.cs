/*
 * Capture item whose image is generated rather than scanned. Setting ItemTypeName picks the
 * matching ImageTemplate from the static AvailableTemplates; GetImage then either decodes bytes
 * from an ImageProvider or, when none is set, renders that template from the item's field values.
 * The template collection and VirtualDeviceConfig are static and shared by every instance.
 */
using Syrinex.EvvaDex.ComponentModel;
using Syrinex.Direct.Collections;
using Syrinex.Direct.Configuration;
using Syrinex.Direct.Utility;
using Syrinex.Imaging;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Xml.Serialization;
using Syrinex.Capture;
using Syrinex.Direct.Imaging;

namespace Syrinex.Direct
{
	[Serializable, TypeConverter(typeof(UntitledExpandableObjectConverter)), XmlType(Namespace=DirectConstants.SchemaNamespace)]
	public partial class VirtualItem : CaptureItemBase
	{
		/// <summary>
		/// Stays null until ItemTypeName is set while AvailableTemplates is non-null; RenderImage
		/// then returns null and DynamicTemplateKeys throws.
		/// </summary>
		internal ImageTemplate _template;

		#region Constructors

		static VirtualItem()
		{
		}

		public VirtualItem()
            : base()
		{
		}

		public VirtualItem(AmountType type)
			: this()
		{
			this.AmountType = type;
		}

		/// <summary>
		/// Only the amount type is taken from the physical item.
		/// </summary>
		public VirtualItem(PhysicalItem item, string templateName)
			: this()
		{
			this.AmountType = item.AmountType;
		}

		#endregion

		#region Properties
		public override string ItemTypeName
		{
			get
			{
				return base.ItemTypeName;
			}
			// With AvailableTemplates null, no check is made and _template keeps its previous
			// value. Otherwise the first template with an equal Name is chosen, and when item
			// types are loaded the type must exist and be virtual; any failure throws before
			// either _template or the base name changes.
			set
			{
				//_template should be set when setting ItemTypeName
				if (AvailableTemplates != null)
				{
					ImageTemplate newTemplate = null;

					foreach (ImageTemplate template in AvailableTemplates)
					{
						if (template.Name == value)
						{
							newTemplate = template;
							break;
						}
					}

					if (newTemplate == null)
					{
						throw new ArgumentException(String.Format("Cannot find Virtual Template.Id equal to '{0}'", value), "value");
					}

					if ((CaptureItemType.AvailableItemTypes != null))
					{
						var itemType = CaptureItemType.AvailableItemTypes[value];

						if (itemType == null)
						{
							throw new ArgumentException(string.Format("Cannot find ItemType '{0}'", value), "value");
						}

						if (itemType.IsVirtual == false)
						{
							throw new ArgumentException(string.Format("Invalid Item type '{0}'. Item Type must be Virtual", value), "value");
						}
					}

					_template = newTemplate;
				}

				base.ItemTypeName = value;
			}
		}

		/// <summary>
		/// Needs _template set through ItemTypeName; otherwise this throws NullReferenceException.
		/// </summary>
		public string[] DynamicTemplateKeys
		{
			get { return _template.GetDynamicKeys(); }
		}
		private static ImageTemplateCollection _imageTemplates;
		public static ImageTemplateCollection AvailableTemplates
		{
			get { return _imageTemplates; }
			set { _imageTemplates = value; }
		}

		public static DeviceConfiguration VirtualDeviceConfig;

		private bool _regenerateImage;
        public bool RegenerateImage
		{
			get { return _regenerateImage; }
			set { _regenerateImage = value; }
		}

		/// <summary>
		/// Always 1; assigned values are discarded.
		/// </summary>
		public override int IsVirtual
		{
			get { return 1; }
			set
			{
			}
		}


        /// <summary>
        /// With a provider, bytes that fail to decode give null rather than an exception; without
        /// one, the image comes from RenderImage.
        /// </summary>
        public override Image GetImage(ImageType type)
        {
            if (ImageProvider != null)
            {
                byte[] content = this.GetImageBytes(type);
                Image result = null;
                if (content != null)
                {
                    try
                    {
                        result = Image.FromStream(new MemoryStream(content));
                    }
                    catch { result = null; }
                }
                return result;
            }
            else
            {
                return RenderImage();
            }
        }

        /// <summary>
        /// An empty array, not null, when no provider is set.
        /// </summary>
        public override byte[] GetImageBytes(ImageType type)
        {
            if (ImageProvider != null)
            {
                return ImageProvider.GetImageBytes(type, this);
            }

            return new byte[0];
        }

		/// <summary>
		/// Values come from the fields, then the amount entries if the fields lack them, then
		/// template defaults for keys still missing or empty. E.g. a DynamicTextElement with key
		/// Memo and default "N/A" renders "N/A" when no Memo field exists or it is empty, while a
		/// non-empty Memo field wins.
		/// </summary>
		protected virtual Image RenderImage()
		{
			if (_template == null)
			{
				return null;
			}

			var renderValue = Fields.ToStringDictionary();

            if (!renderValue.ContainsKey(FormattedAmountFieldName))
            {
                renderValue[FormattedAmountFieldName] = FormattedAmount;
            }
            if (!renderValue.ContainsKey(AmountFieldName))
            {
                renderValue[AmountFieldName] = Amount.ToString();
            }

			foreach (var ge in _template.Elements)
			{
				if (ge is DynamicTextElement)
				{
					var dte = (DynamicTextElement) ge;
					// A template key with no field and no amount entry takes the default value.
					if (dte.DefaultValue != String.Empty && (!renderValue.ContainsKey(dte.Key) || renderValue[dte.Key] == String.Empty))
					{
						renderValue[dte.Key] = dte.DefaultValue;
					}
				}
			}

			return _template.RenderImage(renderValue);
		}
        #endregion

        #region ICloneable Members

        /// <summary>
        /// Builds a new VirtualItem and lets CopyTo fill it from this one.
        /// </summary>
        public override object Clone()
        {
            VirtualItem virtualItem = new VirtualItem();
            CopyTo(this, virtualItem);
            return virtualItem;
        }

        #endregion

        /// <summary>
        /// Fetches a virtual item from the control center by RawMicr and ItemTypeName and converts
        /// it back onto this item with images in the default image directory; ParentGroup must be
        /// set for its ParentRun to be read.
        /// </summary>
        void VirtualItem_PropertyChanged(object sender, CaptureItemEventArgs e)
        {
            XCaptureItem vitem = _cc.DeviceGetVirtualItem(RawMicr, ItemTypeName, ItemTypeName, true);
            XCaptureItemConverter.ConvertItem(this, vitem, ImageFileProviderBase.DefaultDirectory, ParentGroup.ParentRun, false);
        }

        /// <summary>
        /// Each instance creates its own ControlCenter.
        /// </summary>
        private ControlCenter _cc = new ControlCenter();
    }
}
