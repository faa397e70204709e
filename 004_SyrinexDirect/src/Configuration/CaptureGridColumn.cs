namespace Syrinex.Direct.Configuration
{
    using System.ComponentModel;

    using Syrinex.EvvaDex.ComponentModel;
    using Syrinex.Direct.Utility;

    /// <summary>
    /// Represents a custom displayable column in the capture grid.
    /// </summary>
    public class CaptureGridColumn
    {
        #region Private Data Members

        private int _defaultSize;
        private string _dataField;
        private string _displayText;
        private bool _readOnly;

        #endregion Private Data Members

        #region Public Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CaptureGridColumn"/> class with full parameters.
        /// </summary>
        /// <param name="dataField">The field from which to retrieve the column data.</param>
        /// <param name="displayText">The text that will be presented as the display colum header.</param>
        /// <param name="readOnly">A value signifying whether the column will be read only.</param>
        public CaptureGridColumn(string dataField, string displayText, bool readOnly)
        {
            // Setting through the properties turns a null data field or display text into an empty
            // string.
            DataField = dataField;
            DisplayText = displayText;
            ReadOnly = readOnly;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CaptureGridColumn"/> class with only required fields.
        /// </summary>
        /// <param name="dataField">The field from which to retrieve the column data.</param>
        /// <param name="displayText">The text that will be presented as the display colum header.</param>
        public CaptureGridColumn(string dataField, string displayText)
            : this(dataField, displayText, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CaptureGridColumn"/> class with only required fields.
        /// </summary>
        /// <param name="dataField">The field from which to retrieve the column data.</param>
        public CaptureGridColumn(string dataField)
            : this(dataField, dataField)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CaptureGridColumn"/> class with no initial values.
        /// </summary>
        public CaptureGridColumn()
            : this(string.Empty, string.Empty, true)
        {
        }

        #endregion Public Constructors

        #region Properties

        /// <summary>
        /// Gets or sets the name of the underlying data field.
        /// </summary>
        /// <value>
        /// The name of the underlying data field.
        /// </value>
        public string DataField
        {
            get { return _dataField; }
            // Null is stored as an empty string, so the getter never returns null.
            set { _dataField = value == null ? string.Empty : value; }
        }

        /// <summary>
        /// Gets or sets the display text of this column.
        /// </summary>
        /// <value>
        /// The display text.
        /// </value>
        public string DisplayText
        {
            get { return _displayText; }
            // Null is stored as an empty string, so the getter never returns null.
            set { _displayText = value == null ? string.Empty : value; }
        }

        /// <summary>
        /// Gets or sets the default size of the column.
        /// </summary>
        /// <value>
        /// The default size.
        /// </value>
        public int DefaultSize
        {
            get { return _defaultSize; }
            set { _defaultSize = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="CaptureGridColumn"/> is editable.
        /// </summary>
        /// <value>
        ///   <c>true</c> if read only; otherwise, <c>false</c>.
        /// </value>
        public bool ReadOnly
        {
            get { return _readOnly; }
            set { _readOnly = value; }
        }

        #endregion Properties
    }
}
