/*
 * Completion arguments for an asynchronous item analysis, carrying the resulting analysis with the
 * standard error, cancellation and user-state values.
 */
using Syrinex.Direct.Utility;
using System;
using System.ComponentModel;

namespace Syrinex.Direct.Branch
{
    public class GetItemAnalysisArgs : AsyncCompletedEventArgs
    {
        public CaptureItemAnalysis Analysis;

        public GetItemAnalysisArgs(CaptureItemAnalysis analysis, Exception ex, bool cancelled, object userState) : base(ex, cancelled, userState)
        {
            this.Analysis = analysis;
        }
    }
}
