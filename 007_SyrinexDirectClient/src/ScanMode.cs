namespace Syrinex.Direct.Client
{
    /// <summary>
    /// What the capture manager and its device are doing with the items that are fed.
    /// </summary>
    public enum ScanMode
    {
        Idle,
        Capture,
        NewCapture,
        ItemRescan,
        Rescan = ItemRescan,
        ItemInsert,
        AdminRescan,
        MarkItems,
        Edit,
        Off
    }
}
