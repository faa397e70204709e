namespace Syrinex.Direct.Utility
{
    /// <summary>
    /// Implicit numbering; NotApplicable is the zero default for new values.
    /// </summary>
    public enum AnalysisStatus
    {
        NotApplicable,
        Failed,
        Passed,
        Pending,
        Override,
        Disabled,
        Unavailable
    }

}
