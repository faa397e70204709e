/*
 * Result of one duplicate check: the duplicate and review flags, numeric status values, two text
 * fields, and the date and sequence of both the submitted item and its match.
 */
using System.Diagnostics;

namespace Syrinex.VectorDuplicateDetection
{
    [DebuggerDisplay("IsDuplicate = {IsDuplicate}")]
    public class DuplicateResponse
    {
        public bool IsDuplicate { set; get; }

        public bool Reviewed { get; set; }

        public int DbStatus { get; set; }

        public int JobRejected { get; set; }

        public string EPC { get; set; }

        public string OpperatorId { get; set; }

        public ItemProperties SubmittedItem { get; set; }

        public ItemProperties DuplicateItem { get; set; }
    }
}
