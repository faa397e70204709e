namespace Syrinex.Direct.Client
{
    /// <summary>
    /// Held by the capture manager for the applications that set one; no member of it is called.
    /// </summary>
    public class IntelKeyChecker
    {
    }
}
