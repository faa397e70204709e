/*
 * Describes an export provider by its ExportProviderName enum value plus a sequence length and a
 * sequence prefix length. Name is overridden to map to and from that enum. Reading it returns the
 * enum member name. Writing it parses text into the enum, and the string constructor goes through
 * that same parse.
 */
#region Using Directives
using System;
using System.Xml.Serialization;
#endregion

namespace Syrinex.Direct.DepositGateway.Core
{
    [XmlType(Namespace = "http://schemas.vendor.example/direct/depositgateway/core")]
    public class ExportProvider : DepositGatewayObjectBase
	{
        #region Members

        private ExportProviderName _exportProviderName;
		private int _sequenceLength;
		private int _sequencePrefixLength;

        #endregion
        #region Properties

        public ExportProviderName ExportProviderName
        {
            get { return _exportProviderName; }
            set { _exportProviderName = value; }
        }

        /// <summary>
        /// Name is left out of the XML, so the provider is written once, through
        /// ExportProviderName.
        /// </summary>
        [XmlIgnore]
        public override string Name
        {
            get
            {
                return _exportProviderName.ToString();
            }
            set
            {
                // Enum.Parse here is case-sensitive and throws ArgumentException for an unknown
                // name or ArgumentNullException for null. A numeric string such as "1" is
                // converted even if no member has that value.
                _exportProviderName = (ExportProviderName)Enum.Parse(typeof(ExportProviderName), value);
            }
        }

        public int SequenceLength
        {
            get { return _sequenceLength; }
            set { _sequenceLength = value; }
        }

        public int SequencePrefixLength
        {
            get { return _sequencePrefixLength; }
            set { _sequencePrefixLength = value ; }
        }
        #endregion
        #region Constructors
        public ExportProvider()
        {
        }

        public ExportProvider(
            ExportProviderName exportProviderName,
            int sequenceLength,
            int sequencePrefixLength)
        {
            _exportProviderName = exportProviderName;
            _sequenceLength = sequenceLength;
            _sequencePrefixLength = sequencePrefixLength;
        }

        /// <summary>
        /// Assigns through the Name setter, so an unknown provider name throws before the sequence
        /// lengths are stored.
        /// </summary>
        public ExportProvider(
            string exportProviderName,
            int sequenceLength,
            int sequencePrefixLength)
        {
            this.Name = exportProviderName;
            _sequenceLength = sequenceLength;
            _sequencePrefixLength = sequencePrefixLength;
        }

        #endregion
    }
}
