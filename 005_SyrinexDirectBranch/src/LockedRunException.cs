/*
 * Signals an attempt to modify a capture run that is already released; the message names the run
 * id.
 */
using System;

namespace Syrinex.Direct.Branch
{
    public class LockedRunException : ApplicationException
    {
        public LockedRunException(string id)
            : base(string.Format("Unable to modify capture run {0}. Run has already been released to the Gateway", id))
        {
        }
    }
}
