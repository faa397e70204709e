namespace Syrinex.Direct.Configuration
{
    using System;
    using System.Configuration;
    using System.Security.Cryptography;
    using System.Xml.Serialization;
    using Syrinex.EvvaDex.ComponentModel;
    using Syrinex.Direct.Utility;

    /// <summary>
    /// Provides custom configuration for Capture Engine Sequence.
    /// </summary>
    public class CaptureSequenceConfiguration : ConfigurationBase, ICloneable
    {
	    private static string _fileName = "CaptureSequenceConfiguration.xml";

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CaptureSequenceConfiguration"/> class.
        /// </summary>
        public CaptureSequenceConfiguration()
        {
        }

        #endregion Constructors

        #region Properties

        #region Overridable

        /// <summary>
        /// <see cref="ConfigurationBase.DefaultFileName"/>.
        /// </summary>
        [XmlIgnore]
        public override string DefaultFileName
        {
            get { return _fileName; }
        }
        #endregion Overridable

        private double _increment;

        /// <summary>
        /// Gets or sets the increment of the sequence.
        /// </summary>
        /// <value>
        /// The increment.
        /// </value>
        public double Increment
        {
            get { return _increment; }
            set { _increment = value; }
        }

        private double _mask;

        /// <summary>
        /// Gets or sets the mask of the sequence format i.e. #.00.
        /// </summary>
        /// <value>
        /// The mask.
        /// </value>
        public double Mask
        {
            get { return _mask; }
            set { _mask = value; }
        }

        private double _max;

        /// <summary>
        /// Gets or sets the maximum value of the sequence after which it will increment to the Reset value
        /// </summary>
        /// <value>
        /// The max.
        /// </value>
        public double Max
        {
            get { return _max; }
            set { _max = value; }
        }

        /// <summary>
        /// The maximum sequence length.
        /// </summary>
        public const int MaxSequenceLength = 15;

        /// <summary>
        /// A new sequence defaults to a length of 10, while the numeric settings all start at 0.
        /// </summary>
        private int _sequenceLength = 10;

        /// <summary>
        /// Gets or sets the length of the sequence.
        /// </summary>
        /// <value>
        /// The length of the sequence.
        /// </value>
        public int SequenceLength
        {
            get { return _sequenceLength; }
            set { _sequenceLength = value; }
        }

        private double _reset;

        /// <summary>
        /// Gets or sets the reset value of the sequence wheh the maximum is reached.
        /// </summary>
        /// <value>
        /// The reset.
        /// </value>
        public double Reset
        {
            get { return _reset; }
            set { _reset = value; }
        }

        private double _warn;

        /// <summary>
        /// Gets or sets the warn level of the sequence which is the value from which a warning method can display.
        /// </summary>
        /// <value>
        /// The warn.
        /// </value>
        public double Warn
        {
            get { return _warn; }
            set { _warn = value; }
        }

        #endregion Properties

        #region ICloneable Members

        public override object Clone()
        {
            CaptureSequenceConfiguration clone = new CaptureSequenceConfiguration();

            // Every sequence setting is copied, so the clone is independent; all values are value
            // types.
            clone.Id = Id;
            clone.Increment = this.Increment;
            clone.Mask = this.Mask;
            clone.Max = this.Max;
            clone.Warn = this.Warn;
            clone.Reset = this.Reset;
            clone.SequenceLength = this.SequenceLength;

            return clone;
        }

        #endregion ICloneable Members
    }
}
