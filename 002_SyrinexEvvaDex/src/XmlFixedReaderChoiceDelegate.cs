namespace Syrinex.EvvaDex
{
    /// <summary>
    /// Picks which of a schema choice's element names the fixed-length reader follows; returns its index.
    /// </summary>
    public delegate int XmlFixedReaderChoiceDelegate(string[] choices);
}
