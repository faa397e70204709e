/*
 * Summary half of the partial capture run contract: identity, a sequence range held as doubles,
 * stage and date, item counts, and debit and credit totals.
 */
using System;
using Syrinex.EvvaDex;

namespace Syrinex.Direct
{
    public partial interface ICaptureRunInfo
    {
        Guid Id { get; set; }
        double FirstSequence { get; set; }
        double LastSequence { get; set; }
        ProcessingStage Stage { get; set; }
        DateTime ProcessingDate { get; set; }
        int ItemCount { get; set; }
        Currency TotalDebits { get; set; }
        Currency TotalCredits { get; set; }
        int DebitItemCount { get; set; }
        int CreditItemCount { get; set; }
        string WorkTypeName { get; set; }
    }
}
