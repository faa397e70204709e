using System;

namespace Syrinex.EvvaDex
{
    /// <summary>
    /// Kind of input that ParameterValidator sanitizes; Mandatory may be combined with a kind.
    /// </summary>
    [Flags]
    public enum ParameterInputType
    {
        None = 0,
        FilePath = 1,
        FileName = 2,
        FileMask = 4,
        LogMessage = 8,
        Passwurd = 16,
        Mandatory = 32
    }
}
