/*
 * Settings for ACH file output attached to an ExportConfiguration. They cover output path and file
 * mask, a trigger-file flag, immediate destination and origin routing numbers and names, a
 * reference code, the company descriptive date, an entry date offset and the originating DFI
 * identification. The parameterless constructor calls SetDefaults, which fills only the path,
 * mask, trigger flag, descriptive date and offset. Routing numbers, names, reference code and DFI
 * identification stay empty until set. The full constructor assigns all twelve values directly and
 * skips SetDefaults.
 */
#region Using Directives
using System;
using System.Xml.Serialization;

using Syrinex.Direct.DepositGateway;
#endregion

namespace Syrinex.Direct.DepositGateway.Core

{
    [XmlType(Namespace = "http://schemas.vendor.example/direct/depositgateway/core")]
    public class ExportDetailACH
    {

        #region Members

        /// <summary>
        /// Guid.Empty until assigned; SetDefaults does not touch it, so the parameterless
        /// constructor leaves it empty.
        /// </summary>
        private Guid _exportConfigId = Guid.Empty;
        private string _outputFilePath = string.Empty;
        private string _outputFileMask = string.Empty;

        private bool _createTriggerFile;

        private string _immediateDestRoutingNumber = string.Empty;
        private string _immediateOriginRoutingNumber = string.Empty;
        private string _immediateDestName = string.Empty;
        private string _immediateOriginName = string.Empty;
        private string _referenceCode = string.Empty;
        private string _companyDescriptiveDate = string.Empty;
        private int _entryDateOffset;
        private string _originatingDFIIdentification = string.Empty;
        #endregion
        #region Constructors
        /// <summary>
        /// Relies on SetDefaults so that XmlSerializer-created objects keep defaults for elements
        /// absent from the XML.
        /// </summary>
        public ExportDetailACH()
        {
            SetDefaults();
        }

        /// <summary>
        /// Stores each argument as given, so nulls and any string lengths pass through unchecked.
        /// </summary>
        public ExportDetailACH(
            Guid exportConfigID,
            string outputfilePath,
            string outputFileMask,
            bool createTriggerFile,
            string immediateDestRoutingNumber,
            string immediateOriginRoutingNumber,
            string immediateDestName,
            string immediateOriginName,
            string referenceCode,
            string companyDescriptiveDate,
            int entryDateOffset,
            string originatingDFIIdentification)
        {
            _exportConfigId = exportConfigID;
            _outputFilePath = outputfilePath;
            _outputFileMask = outputFileMask;
            _createTriggerFile = createTriggerFile;
            _immediateDestRoutingNumber = immediateDestRoutingNumber;
            _immediateOriginRoutingNumber = immediateOriginRoutingNumber;
            _immediateDestName = immediateDestName;
            _immediateOriginName = immediateOriginName;
            _referenceCode = referenceCode;
            _companyDescriptiveDate = companyDescriptiveDate;
            _entryDateOffset = entryDateOffset;
            _originatingDFIIdentification = originatingDFIIdentification;
        }
        #endregion
        #region Properties

        public Guid ExportConfigId
        {
            get
            {
                return _exportConfigId;
            }
            set
            {
                _exportConfigId = value;
            }
        }

        public string OutputFilePath
        {
            get { return _outputFilePath; }
            set { _outputFilePath = value; }
        }

        public string OutputFileMask
        {
            get { return _outputFileMask; }
            set { _outputFileMask = value; }
        }

        public bool CreateTriggerFile
        {
            get { return _createTriggerFile; }
            set { _createTriggerFile = value; }
        }

        public string ImmediateDestRoutingNumber
        {
            get { return _immediateDestRoutingNumber; }
            set { _immediateDestRoutingNumber = value; }
        }

        public string ImmediateOriginRoutingNumber
        {
            get { return _immediateOriginRoutingNumber; }
            set { _immediateOriginRoutingNumber = value; }
        }

        public string ImmediateDestName
        {
            get { return _immediateDestName; }
            set { _immediateDestName = value; }
        }

        public string ImmediateOriginName
        {
            get { return _immediateOriginName; }
            set { _immediateOriginName = value; }
        }

        public string ReferenceCode
        {
            get { return _referenceCode; }
            set { _referenceCode = value; }
        }

        public string CompanyDescriptiveDate
        {
            get { return _companyDescriptiveDate; }
            set { _companyDescriptiveDate = value; }
        }

        public int EntryDateOffset
        {
            get { return _entryDateOffset; }
            set { _entryDateOffset = value; }
        }

        public string OriginatingDFIIdentification
        {
            get { return _originatingDFIIdentification; }
            set { _originatingDFIIdentification = value; }
        }
        #endregion
        #region Methods

        /// <summary>
        /// Public and callable again later; it overwrites the five defaulted fields and leaves
        /// identifiers, names and codes as they are.
        /// </summary>
        public void SetDefaults()
        {
            _outputFilePath = @"\Direct\Export\ACH\";
            // {Date}, {Time} and {Count} stay literal in the mask; nothing here replaces them.
            _outputFileMask = "Export{Date}{Time}{Count}.ach";
            _createTriggerFile = true;
            // The default is the pattern text MMMyy, not a date value.
            _companyDescriptiveDate = "MMMyy";
            // The entry date offset defaults to 1 and is a plain int with no sign or range check.
            _entryDateOffset = 1;
        }

        #endregion
    }
}
