/*
 * Holds the settings of one ATM device as a data object: two Guid identifiers, a capture device
 * string, four free-form field strings, a status flag, a start and end date, and a sequence
 * prefix. Each property is a plain get/set over its backing field. There is no validation, event
 * or cross-field check, so any value is stored as given, including a null string or an end date
 * before the start date. The class is marked Serializable, placed in the ConfigNamespace.Value XML
 * namespace, and derives from ConfigurationObjectBase, passing its constructor arguments to that
 * base class.
 */
using System;

namespace Syrinex.Direct.DepositGateway.Configuration
{
    [Serializable]
    [System.Xml.Serialization.XmlType(Namespace = ConfigNamespace.Value)]

    public class ATMDevice : ConfigurationObjectBase
    {
        #region Private Field Variables

        private bool _status;

        /// <summary>
        /// Unset DateTime fields hold default(DateTime), which is DateTime.MinValue, so an unset
        /// date cannot be told apart from an explicit MinValue.
        /// </summary>
        private System.DateTime _startDate;
        private System.DateTime _endDate;
        /// <summary>
        /// Starts at 0 and is exposed unchanged by the int property below, because Int32 and int
        /// are the same type.
        /// </summary>
        private Int32 _sequencePrefix;

        /// <summary>
        /// Guid.Empty marks an identifier that has not been assigned; nothing here checks that the
        /// profile id refers to an existing ATMProfile.
        /// </summary>
        private Guid _atmDeviceId       = Guid.Empty;
        private Guid _atmProfileId      = Guid.Empty;

        /// <summary>
        /// Strings start empty rather than null, but the setters accept null, so callers cannot
        /// assume a non-null value after assignment.
        /// </summary>
        private string _fieldValue1     = string.Empty;
        private string _fieldValue2     = string.Empty;
        private string _fieldValue3     = string.Empty;
        private string _fieldValue4     = string.Empty;
        private string _captureDeviceId = string.Empty;

        #endregion

        #region Constructors

        public ATMDevice()
            : base()
        {
        }

        /// <summary>
        /// Passes an ObjectState to the base class; unlike ATMProfile's matching constructor, this
        /// one is public.
        /// </summary>
        public ATMDevice(ObjectState state) : base(state)
        {
        }

        #endregion

        #region Properties 

        #region FieldValue1

        public string FieldValue1
        {
            get
            {
                return (_fieldValue1);
            }
            set
            {
                _fieldValue1 = value;
            }
        }

        #endregion
        #region FieldValue2

        public string FieldValue2
        {
            get
            {
                return(_fieldValue2);
            }
            set
            {
                _fieldValue2 = value;
            }
        }
        #endregion
        #region FieldValue3

        public string FieldValue3
        {
            get 
            {
                return(_fieldValue3);
            }
            set
            {
                _fieldValue3 = value;
            }
        }
        #endregion
        #region FieldValue4

        public string FieldValue4
        {
            get
            {
                return(_fieldValue4);
            }
            set
            {
                _fieldValue4 = value;
            }
        }
        #endregion
        #region ATMProfileId
        public Guid ATMProfileId
        {
            get
            {
                return(_atmProfileId);
            }
            set
            {
                _atmProfileId = value;
            }
        }
        #endregion
        #region ATMDeviceId
        public Guid ATMDeviceId
        {
            get
            {
                return(_atmDeviceId);
            }
            set
            {
                _atmDeviceId = value;
            }
        }
        #endregion
        #region CaptureDeviceId
        public string CaptureDeviceId
        {
            get
            {
                return (_captureDeviceId);
            }
            set
            {
                _captureDeviceId = value;
            }
        }
        #endregion
        #region StartDate
        public System.DateTime StartDate
        {
            get
            {
                return(_startDate);
            }
            set
            {
                _startDate = value;
            }
        }
        #endregion
        #region EndDate
        public System.DateTime EndDate
        {
            get
            {
                return(_endDate);
            }
            set
            {
                _endDate = value;
            }
        }
        #endregion
        #region Status
        /// <summary>
        /// Status is a plain flag with no link to the dates, because nothing here compares it with
        /// StartDate or EndDate.
        /// </summary>
        public bool Status
        {
            get
            {
                return(_status);
            }
            set
            {
                _status = value;
            }
        }
        #endregion

        #region SequencePrefix
        public int SequencePrefix
        {
            get
            {
                return (_sequencePrefix);
            }
            set
            {
                _sequencePrefix = value;
            }
        }
        #endregion
        #endregion
    }
}
