namespace Syrinex.Direct.Client
{
    /// <summary>
    /// The state an analyzer hands to BeginGetItemAnalysis: the item, and whether the completion
    /// applies the results and, on failure, recalculates the status.
    /// </summary>
    public class ItemAsyncResult
    {
        public PhysicalItem Item { get; set; }

        public bool SetResults { get; set; }

        public bool SetStatus { get; set; }
    }
}
