using System;

namespace Syrinex.Direct
{
    /// <summary>
    /// Used to track grouping capture items ( images, etc. ) when data is transmitted to the web24 server
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace = DirectNamespace.Direct)]
    public class ImageTransmissionInfo
    {
        #region Private Fields

        /// <summary>
        /// The string fields start empty rather than null for the default constructor, though the
        /// full constructor stores whatever it is given, null included.
        /// </summary>
        private string _userName = string.Empty;
        private string _sourceName = string.Empty;
        /// <summary>
        /// Defaults are DateTime.MinValue and Guid.Empty; nothing here checks that they were
        /// replaced.
        /// </summary>
        private DateTime _processingDate = new DateTime();
        private Guid _depositId = new Guid();

        #endregion Private Fields

        #region Constructors

        /// <summary>
        /// Ctor.
        /// </summary>
        public ImageTransmissionInfo()
        {
        }

        /// <summary>
        /// Ctor.
        /// </summary>
        public ImageTransmissionInfo(string userName, string sourceName, Guid depositId, DateTime processingDate)
        {
            _userName = userName;
            _sourceName = sourceName;
            _depositId = depositId;
            _processingDate = processingDate;
        }

        #endregion Constructors

        #region Public Properties

        /// <summary>
        /// The logged in username.
        /// </summary>
        public string UserName
        {
            get
            {
                return _userName;
            }

            set
            {
                _userName = value;
            }
        }

        /// <summary>
        /// The source name ( registered application name, i.e., Scan Track ).
        /// </summary>
        public string SourceName
        {
            get
            {
                return _sourceName;
            }

            set
            {
                _sourceName = value;
            }
        }

        /// <summary>
        /// Time the transmit was initiated.
        /// </summary>
        public DateTime ProcessingDate
        {
            get
            {
                return _processingDate;
            }

            set
            {
                _processingDate = value;
            }
        }

        /// <summary>
        /// The deposit id.
        /// </summary>
        public Guid DepositId
        {
            get
            {
                return _depositId;
            }

            set
            {
                _depositId = value;
            }
        }

        #endregion Public Properties
    }
}
