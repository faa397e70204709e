/*
 * Groups the collections that describe capture, plus a credits-first flag. They cover keys and key
 * types, item types, group constraints, error codes, capture modes, image templates, and the
 * end-of-day keys and key types. XML attributes name each collection's element and its item type,
 * and ArrayConverter lets most of them be edited as arrays in a property grid. Only image
 * templates, capture keys and item types get empty collections in the constructor; the rest stay
 * null until assigned. Clone copies the field references, so a clone and its source share every
 * collection.
 */
namespace Syrinex.Direct.Configuration
{
    using Syrinex.EvvaDex.ComponentModel;
    using Syrinex.Direct.Collections;
    using Syrinex.Direct.Utility;
    using Syrinex.Imaging;
    using System.ComponentModel;
    using System.Xml.Serialization;

    [TypeConverter(typeof(UntitledExpandableObjectConverter))]
    public class DirectConfiguration : ConfigurationBase
    {
        private ImageTemplateCollection _imageTemplates;
        private CaptureKeyCollection _captureKeys;
        private CaptureKeyTypeCollection _keyTypes;
        private CaptureItemTypeCollection _itemTypes;
        private CaptureGroupConstraintCollection _groupConstraints;
        private CaptureLevelCollection _levels;
        private CaptureErrorCollection _captureErrors;
        private CaptureModeCollection _captureModes;
        /// <summary>
        /// Starts true and is the only non-collection setting declared here.
        /// </summary>
        private bool _creditsFirst = true;
        /// <summary>
        /// Static and shared by every instance, with a capital X in the extension; DefaultFileName
        /// returns it.
        /// </summary>
        private static string _fileName = "DirectConfiguration.Xml";
        private CaptureKeyCollection _endOfDayKeys;
        private CaptureKeyTypeCollection _endOfDayKeyTypes;

        /// <summary>
        /// Creates three collections so they can be filled without a null check. Key types, group
        /// constraints, error codes, modes and both end-of-day collections read as null on a new
        /// instance.
        /// </summary>
        public DirectConfiguration()
        {
            this._imageTemplates = new ImageTemplateCollection();
            this._captureKeys = new CaptureKeyCollection();
            this._itemTypes = new CaptureItemTypeCollection();
        }

        /// <summary>
        /// The setter replaces the whole collection, and a null value is stored as null.
        /// </summary>
        [XmlArray("CaptureKeys")]
        [XmlArrayItem(typeof(CaptureKey)), TypeConverter(typeof(ArrayConverter))]
        public CaptureKeyCollection CaptureKeys
        {
            get
            {
                return this._captureKeys;
            }
            set
            {
                this._captureKeys = value;
            }
        }

        [XmlArray("CaptureKeyTypes")]
        [XmlArrayItem(typeof(CaptureKeyType)), TypeConverter(typeof(ArrayConverter))]
        public CaptureKeyTypeCollection CaptureKeyTypes
        {
            get
            {
                return this._keyTypes;
            }
            set
            {
                this._keyTypes = value;
            }
        }

        [XmlArray("ItemTypes")]
        [XmlArrayItem(typeof(CaptureItemType)), TypeConverter(typeof(ArrayConverter))]
        public CaptureItemTypeCollection ItemTypes
        {
            get
            {
                return this._itemTypes;
            }
            set
            {
                this._itemTypes = value;
            }
        }

        [XmlArray("GroupConstraints")]
        [XmlArrayItem(typeof(CaptureGroupConstraint)), TypeConverter(typeof(ArrayConverter))]
        public CaptureGroupConstraintCollection GroupConstraints
        {
            get
            {
                return this._groupConstraints;
            }
            set
            {
                this._groupConstraints = value;
            }
        }

        /// <summary>
        /// Unlike most collections here, the error codes and the capture modes carry no
        /// ArrayConverter attribute.
        /// </summary>
        [XmlArray("CaptureErrorCodes"), XmlArrayItem(typeof(CaptureError))]
        public CaptureErrorCollection CaptureErrorCodes
        {
            get
            {
                return this._captureErrors;
            }
            set
            {
                this._captureErrors = value;
            }
        }

        [XmlArray("CaptureModes"), XmlArrayItem(typeof(CaptureMode))]
        public CaptureModeCollection CaptureModes
        {
            get
            {
                return this._captureModes;
            }
            set
            {
                this._captureModes = value;
            }
        }

        [XmlArray("ImageTemplates"), XmlArrayItem(typeof(ImageTemplate)), TypeConverter(typeof(ArrayConverter))]
        public ImageTemplateCollection ImageTemplates
        {
            get
            {
                return this._imageTemplates;
            }
            set
            {
                this._imageTemplates = value;
            }
        }

        /// <summary>
        /// Hidden from the property grid and from XML; the name comes from the static field.
        /// </summary>
        [Browsable(false), XmlIgnore]
        public override string DefaultFileName
        {
            get
            {
                return _fileName;
            }
        }
        public bool CreditsFirst
        {
            get
            {
                return this._creditsFirst;
            }
            set
            {
                this._creditsFirst = value;
            }
        }

        [XmlArray("EndOfDayKeys")]
        [XmlArrayItem(typeof(CaptureKey))]
        [TypeConverter(typeof(ArrayConverter))]
        public CaptureKeyCollection EndOfDayKeys
        {
            get
            {
                return this._endOfDayKeys;
            }
            set
            {
                this._endOfDayKeys = value;
            }
        }

        [XmlArray("EndOfDayKeyTypes")]
        [XmlArrayItem(typeof(CaptureKeyType))]
        [TypeConverter(typeof(ArrayConverter))]
        public CaptureKeyTypeCollection EndOfDayKeyTypes
        {
            get
            {
                return this._endOfDayKeyTypes;
            }
            set
            {
                this._endOfDayKeyTypes = value;
            }
        }

        /// <summary>
        /// Assigns fields rather than copying them, so the clone and its source share the same
        /// collection objects. Adding or removing an item through either one is seen by both. The
        /// three collections the constructor made are dropped in favour of the source's, and a null
        /// collection in the source stays null in the clone. Members inherited from
        /// ConfigurationBase are not assigned here.
        /// </summary>
        public override object Clone()
        {
            DirectConfiguration configuration = new DirectConfiguration();
            configuration._imageTemplates = this._imageTemplates;
            configuration._captureKeys = this._captureKeys;
            configuration._keyTypes = this._keyTypes;
            configuration._itemTypes = this._itemTypes;
            configuration._groupConstraints = this._groupConstraints;
            configuration._levels = this._levels;
            configuration._captureErrors = this._captureErrors;
            configuration._captureModes = this._captureModes;
            configuration._creditsFirst = this._creditsFirst;
            configuration._endOfDayKeys = this._endOfDayKeys;
            configuration._endOfDayKeyTypes = this._endOfDayKeyTypes;
            return configuration;
        }
    }
}
