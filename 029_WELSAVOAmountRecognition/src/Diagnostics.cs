namespace WELSAVO.AmountRecognition
{
    /// <summary>
    /// The trace helper that 029's files call as Diagnostics.Trace: writes through System.Diagnostics.Trace,
    /// so the configured trace listeners decide where the lines go.
    /// </summary>
    public static class Diagnostics
    {
        public static void Trace(string message)
        {
            System.Diagnostics.Trace.WriteLine(message);
        }
    }
}
