/*
 * Numbering starts at 1, so zero matches no named member.
 */
using System.Diagnostics;
using Syrinex.Direct.Utility;

namespace Syrinex.Direct.Branch
{
    public enum TraceSourceType
    {
        Device = 1,
        Application = 2,
        EventLog = 3
    }

}
