/*
 * A submitted or matched item as returned in a response: its date and sequence as text, and its
 * unmatched alternative field.
 */
using System.Diagnostics;

namespace Syrinex.VectorDuplicateDetection
{
    [DebuggerDisplay("Sequence = {Sequence}, Date = {Date}, UnmatchedAlternativeField = {UnmatchedAlternativeField}")]
	public class ItemProperties
	{ 
        public string Date { get; set; }

        public string Sequence { get;set; }

		public string UnmatchedAlternativeField { get; set; }
	}
}
