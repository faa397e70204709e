/*
 * Selects the runs to mark for upload by branch names and, optionally, cash drawer names. Every
 * overload chains to the credentials-only constructor, so the credentials always reach the base
 * request before any list is set.
 */
using System;

namespace Syrinex.Direct.CaptureServer.Contract
{
    [Serializable]
    [CEContractXmlType]
    public class MarkRunsForUploadRequest : CaptureEngineRequest
    {
        public string[] Branches { get; set; }
        public string[] CashDrawers { get; set; }
        public MarkRunsForUploadRequest() { }
		public MarkRunsForUploadRequest(CaptureEngineUserCredentials credentials)
            : base(credentials)
        {
        }
        /// <summary>
        /// Takes any number of branches and leaves CashDrawers unset.
        /// </summary>
        public MarkRunsForUploadRequest(CaptureEngineUserCredentials credentials, string[] branches) : this(credentials)
        {
            Branches = branches;
        }
        /// <summary>
        /// Wraps the single branch in a one-element array, so "Main" becomes Branches = { "Main" },
        /// and pairs it with the given drawers.
        /// </summary>
        public MarkRunsForUploadRequest(CaptureEngineUserCredentials credentials, string branch, string[] cashDrawers) : this(credentials)
        {
            Branches = new string[] { branch };
            CashDrawers = cashDrawers;
        }
    }
}
