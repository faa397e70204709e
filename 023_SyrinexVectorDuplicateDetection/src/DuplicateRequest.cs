/*
 * Describes one item submitted for duplicate checking: a request holds the values compared against
 * earlier items, extra optional values, and per-item flags for inserting, review, ignoring and
 * overwriting. The constructor creates both nested field objects and sets defaults for item type,
 * item source and work source, so a fresh request can be filled in property by property without
 * null checks.
 */
using System;
using System.Diagnostics;

namespace Syrinex.VectorDuplicateDetection
{
	/// <summary>
	/// DontInsert and InsertImmedIfNonDuplicate reuse the values 0 and 1, so converting those
	/// values to text may give either name; compare values rather than names.
	/// </summary>
	public enum VectorInsertOptions
	{
		NoInsert = 0,

        Insert =1,

        RemoveIfFound =2,

        DontInsert = NoInsert,

        InsertImmedIfNonDuplicate = Insert
	}

    [DebuggerDisplay("Date = {Date}, Insert = {Insert}, ItemType = {ItemType}, ItemSource = {ItemSource}")]
    public class DuplicateRequest
	{ 
        public DuplicateRequestMatchingFields MatchingFields { get; set; }

        public DuplicateRequestOptionalFields OptionalFields { get; set; }

        public DateTime Date { get; set; }

        public VectorInsertOptions Insert { get; set; }

        public bool Review { get; set; }

        public bool Ignore { get; set; }

        public VectorDuplicateItemType ItemType { get; set; }

        public uint ItemSource { get; set; }

        public bool DoNotOverWrite { get; set; }

        public uint Worksource { get; set; }

        /// <summary>
        /// Date stays DateTime.MinValue, Insert stays NoInsert, and Review and Ignore stay false
        /// unless the caller sets them.
        /// </summary>
        public DuplicateRequest()
		{
			this.OptionalFields = new DuplicateRequestOptionalFields();
			this.MatchingFields = new DuplicateRequestMatchingFields();
			this.Worksource = 4;
		    this.ItemType = VectorDuplicateItemType.Paper;
		    this.ItemSource = 1;
		    this.DoNotOverWrite = false;
		}
	}

    [DebuggerDisplay("Sequence = {Sequence}, Account = {Account}, Serial = {Serial}, TransRouting = {TransRouting}, TranCode = {TranCode}")]
    public class DuplicateRequestMatchingFields
	{
        public string AlternativeField { get; set; }

        public string Amount { get; set; }

        public string Account { get; set; }

        public string Sequence { get; set; }

        public string Serial { get; set; }

        public string TransRouting { get; set; }

        public string TranCode { get; set; }

        public bool IgnoreSequence { get; set; }
    }

    [DebuggerDisplay("Bank = {Bank}, UnMatchedAlternativeField = {UnMatchedAlternativeField}, SiteId = {SiteId}")]
    public class DuplicateRequestOptionalFields
	{
        public string UnMatchedAlternativeField { get; set; }

        public string Institution { get; set; }

        public string SiteId { get; set; }

        public int Pocket { get; set; }

        public string Bank { get; set; }

    }
}
