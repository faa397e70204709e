using System;
using System.Xml.Serialization;

namespace Syrinex.Install
{
    /// <summary>
    /// Arguments required by an InputSource object.
    /// </summary>
    public class InputSourceArgument : Argument
    {
        private string _resolvedValue;

        public InputSourceArgument()
        {
        }
        /// <summary>
        /// Copies only Name and Value from the source argument; the resolved value is left to fall
        /// back to Value.
        /// </summary>
        public InputSourceArgument(Argument arg)
        {
            this.Name = arg.Name;
            this.Value = arg.Value;
        }

        /// <summary>
        /// The value after Encodings {} have been resolved against all known input sources.
        /// </summary>
        [XmlIgnore]
        public string ResolvedValue
        {
            get
            {
                // An empty or null resolved value falls back to Value. Setting ResolvedValue to ""
                // therefore cannot keep an empty result.
                if (String.IsNullOrEmpty(_resolvedValue))
                {
                    _resolvedValue = this.Value;
                }
                return _resolvedValue;
            }
            set
            {
                _resolvedValue = value;
            }
        }
    }
}
