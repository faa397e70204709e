using System;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Syrinex.Direct.Utility
{
    /// <summary>
    /// Holds data identifying items that failed deposit analysis.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = DirectNamespace.DirectUtil)]
    [DebuggerDisplay("Id = {Id}, Errors = {Errors}")]
    public class AnalysisFailure : IGuidContainer
    {
        #region IGuidContainer Members

        /// <summary>
        /// An arbitrary guid that can be used to identify the item, key
        /// etc. that failed analysis.
        /// </summary>
        public Guid Id { get; set; }

        #endregion

        /// <summary>
        /// Gets or sets the kind(s) of analysis failures.
        /// </summary>
        public AnalysisTests Errors { get; set; }
    }
}
