/*
 * Holds the settings for one export run as a serializable object. It covers sequence numbering,
 * the sort pattern, an interval window, item limits, ACH details, the memo-post schedule and a
 * format-specific detail object. Every property is a direct get/set over a private field with no
 * validation, so relations such as SequenceStart against SequenceMax are left to callers. Values
 * arrive either through the parameterless constructor plus setters, which is how XmlSerializer
 * builds objects, or through the full constructor, which fills only some fields. ToString gives a
 * display name from the inherited name field.
 */
#region Using Directives
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Schema;
using System.Xml.Serialization;

using Syrinex.Direct.DepositGateway;
#endregion

namespace Syrinex.Direct.DepositGateway.Core
{
    /// <summary>
    /// XmlInclude registers the two detail subclasses so XmlSerializer can read and write the
    /// abstract ExportConfigurationDetail property. Assigning an unlisted subclass to that property
    /// makes serialization throw.
    /// </summary>
    [XmlType(Namespace = "http://schemas.vendor.example/direct/depositgateway/core")]
    [XmlInclude(typeof(ExportConfigurationDetailIV))]
    [XmlInclude(typeof(ExportConfigurationDetailX937))]
    public class ExportConfiguration : DepositGatewayObjectBase
    {
        #region Members
        /// <summary>
        /// Starts as Guid.Empty and nothing in this class generates an identifier, so callers must
        /// assign one.
        /// </summary>
        private Guid _exportConfigId = Guid.Empty;
        private string _description = string.Empty;
        private DepositSchemaName _depositSchema = DepositSchemaName.Merchant;
        private ExportProviderName _exportProviderName;
        private int _sequencePrefix;
        /// <summary>
        /// Sequence start, max and next are strings defaulting to "0", while prefix and increment
        /// are ints; nothing here parses or compares them.
        /// </summary>
        private string _sequenceStart = "0";
        private string _sequenceMax = "0";
        private string _sequenceNext = "0";
        private int _sequenceIncrement;
        private int _sortPatternId;
        private string _sortPatternInstitution = string.Empty;
        private string _exportXsl = string.Empty;
        private bool _useInterval;
        private int _interval = 10;
        /// <summary>
        /// DateTime.Parse of a time-only string gives that time on the current date, so the default
        /// window runs from midnight to 23:59 on the day the object is built. The parse follows the
        /// current culture's rules.
        /// </summary>
        private DateTime? _intervalStart = DateTime.Parse("12:00 AM");
        private DateTime? _intervalStop = DateTime.Parse("11:59 PM");
        /// <summary>
        /// Null until assigned; the subclasses declared for it are ExportConfigurationDetailIV and
        /// ExportConfigurationDetailX937.
        /// </summary>
        private ExportConfigurationDetail _exportConfigurationDetail;
        private ExportItemOrdering _itemOrdering;
        private ExportItemGrouping _itemGrouping;
        /// <summary>
        /// The full constructor touches neither this value (default 5000) nor resequencing (default
        /// true), so both keep their defaults unless set through their properties.
        /// </summary>
        private int _maxItemCount = 5000;
        private bool _enableResequencing = true;
        private DateTime? _lastExportDate;
        /// <summary>
        /// Has no initializer, so DeadlinesList is null until a constructor or setter supplies a
        /// list.
        /// </summary>
        private List<DateTime> _deadlines;
        private bool _achEnabled;
        private Guid _exportDateProfileId = Guid.Empty;
        private ExportDetailACH _exportDetailACH;
        private MemoPostSchedule _memoPostScheduleInfo;
        private bool _exportFutureDatedWork;
        private bool _isFirstUpdate = false;

        #endregion
        #region Properties
        public Guid ExportConfigId
        {
            get { return _exportConfigId; }
            set { _exportConfigId = value; }
        }
        
        /// <summary>
        /// Returns the stored list itself, so adding or removing deadlines through it changes this
        /// configuration.
        /// </summary>
        public List<DateTime> DeadlinesList
        {
            get { return _deadlines; }
            set { _deadlines = value; }
        }
        
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        public DepositSchemaName DepositSchema
        {
            get { return _depositSchema; }
            set { _depositSchema = value; }
        }

        public ExportProviderName ExportProviderName
        {
            get { return _exportProviderName; }
            set { _exportProviderName = value; }
        }

        public int SequencePrefix
        {
            get { return _sequencePrefix; }
            set { _sequencePrefix = value; }
        }

        public string SequenceStart
        {
            get { return _sequenceStart; }
            set { _sequenceStart = value; }
        }

        public string SequenceMax
        {
            get { return _sequenceMax; }
            set { _sequenceMax = value; }
        }

        public string SequenceNext
        {
            get { return _sequenceNext; }
            set { _sequenceNext = value; }
        }

        public int SequenceIncrement
        {
            get { return _sequenceIncrement; }
            set { _sequenceIncrement = value; }
        }

        public int SortPatternId
        {
            get { return _sortPatternId; }
            set { _sortPatternId = value; }
        }

        public string SortPatternInstitution
        {
            get { return _sortPatternInstitution; }
            set { _sortPatternInstitution = value; }
        }

        public string ExportXsl
        {
            get { return _exportXsl; }
            set { _exportXsl = value; }
        }

        public bool UseInterval
        {
            get { return _useInterval; }
            set { _useInterval = value; }
        }

        public int Interval
        {
            get { return _interval; }
            set { _interval = value; }
        }

        public DateTime? IntervalStart
        {
            get { return _intervalStart; }
            set { _intervalStart = value; }
        }

        public DateTime? IntervalStop
        {
            get { return _intervalStop; }
            set { _intervalStop = value; }
        }

        public ExportConfigurationDetail ExportConfigurationDetail
        {
            get { return _exportConfigurationDetail; }
            set { _exportConfigurationDetail = value; }
        }

        public ExportItemOrdering ItemOrdering
        {
            get
            {
                return _itemOrdering;
            }
            set
            {
                _itemOrdering = value;
            }
        }

        public ExportItemGrouping ItemGrouping
        {
            get
            {
                return _itemGrouping;
            }
            set
            {
                _itemGrouping = value;
            }
        }

        public int MaxItemCount
        {
            get { return _maxItemCount; }
            set { _maxItemCount = value; }
        }

        public bool EnableResequencing
        {
            get { return _enableResequencing; }
            set { _enableResequencing = value; }
        }

        public DateTime? LastExportDate
        {
            get { return _lastExportDate; }
            set { _lastExportDate = value; }
        }

        public bool ACHEnabled
        {
            get { return _achEnabled; }
            set { _achEnabled = value; }
        }

        public ExportDetailACH ExportACHDetails
        {
            get { return _exportDetailACH; }
            set { _exportDetailACH = value; }
        }

        public MemoPostSchedule MemoPostScheduleInfo
        {
            get { return _memoPostScheduleInfo; }
            set { _memoPostScheduleInfo = value; }
        }

        public Guid ExportDateProfileId
        {
            get { return _exportDateProfileId; }
            set { _exportDateProfileId = value; }
        }

        public bool ExportFutureDatedWork
        {
            get
            {
                return _exportFutureDatedWork;
            }

            set
            {
                _exportFutureDatedWork = value;
            }
        }

        public bool IsFirstUpdate
        {
            get
            {
                return _isFirstUpdate;
            }
            set
            {
                _isFirstUpdate = value;
            }
        }

        #endregion
        #region Constructors

        /// <summary>
        /// Leaves every field at its initializer; XmlSerializer needs this public parameterless
        /// constructor to create instances before it applies property values.
        /// </summary>
        public ExportConfiguration()
        {
        }

        /// <summary>
        /// Copies each argument into its field unchecked, so null strings or a null list are stored
        /// as given. Fields without a parameter keep their initializer values: DepositSchema stays
        /// Merchant, and ExportXsl, ExportACHDetails and LastExportDate stay unset.
        /// </summary>
        public ExportConfiguration(Guid exportConfigId, 
            string name, 
            string description, 
            ExportProviderName exportProviderName, 
            int sequencePrefix, 
            string sequenceStart, 
            string sequenceMax, 
            string sequenceNext, 
            int sequenceIncrement, 
            int sortPatternId, 
            bool useInterval,
            int interval, 
            DateTime intervalStart, 
            DateTime intervalStop, 
            ExportConfigurationDetail exportConfigurationDetail,
            ExportItemOrdering itemOrdering,
            ExportItemGrouping itemGrouping,
            List<DateTime> deadlines,
            bool achEnabled
            )
        {
            _exportConfigId = exportConfigId;
            // _name is not declared in this class, so it is the inherited field that ToString
            // reads.
            _name = name;
            _description = description;
            _exportProviderName = exportProviderName;
            _sequencePrefix = sequencePrefix;
            _sequenceStart = sequenceStart;
            _sequenceMax = sequenceMax;
            _sequenceNext = sequenceNext;
            _sequenceIncrement = sequenceIncrement;
            _sortPatternId = sortPatternId;
            _useInterval = useInterval;
            _interval = interval;
            // The non-nullable DateTime arguments convert implicitly, so after this constructor
            // both interval bounds hold values.
            _intervalStart = intervalStart;
            _intervalStop = intervalStop;
            _exportConfigurationDetail = exportConfigurationDetail;
            _itemOrdering = itemOrdering;
            _itemGrouping = itemGrouping;
            _deadlines = deadlines;
            _achEnabled = achEnabled;
        }

        #endregion
        #region Methods

        public override string ToString()
        {
            // Only an empty string falls through to the base ToString; any other stored name is
            // returned unchanged.
            if (_name != string.Empty)
                return _name;

            return base.ToString();
        }
        #endregion
    }
}
