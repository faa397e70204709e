using System;
using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Configuration
{
    [Serializable]
    [XmlType(Namespace = "http://schemas.solnero.com/direct/depositgateway/config")]
    public class DepositAmountLimits : Direct.AmountLimits
    {
        /// <summary>
        /// This state belongs to the limits object and is separate from the InheritableOptions
        /// state.
        /// </summary>
        private ObjectState _state;
        // Max Enable/Disable Flag That Addresses AP-855 For This Release Only Isn't In The DB. Isn't Saved Only Used For This Release.
        private InheritableFlag _flagButDontEnforce;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public DepositAmountLimits() { }

        /// <summary>
        /// Set this limits to maximum.
        /// </summary>
        /// <param name="max">Flag to set limits to maximum.</param>
        public DepositAmountLimits(bool max) : base(max) { }

        /// <summary>
        /// Create the amount limit object with the specified state.
        /// </summary>
        /// <param name="state">State of the amount limits.</param>
        public DepositAmountLimits(ObjectState state)
        {
            this._state = state;
        }

        /// <summary>
        /// State of the amount limits in the holierarchy.
        /// </summary>
        public ObjectState State
        {
            get { return _state; }
            set { _state = value; }
        }

        public InheritableFlag FlagButDontEnforce
        {
            get { return _flagButDontEnforce; }
            set { _flagButDontEnforce = value; }
        }
    }
}
