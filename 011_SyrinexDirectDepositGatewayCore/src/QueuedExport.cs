using System;

namespace Syrinex.Direct.DepositGateway.Core
{
    /// <summary>
    /// An export job waiting in an ExportQueue.
    /// </summary>
    public class QueuedExport
    {
        public Guid ExportJobId { get; set; }
    }
}
