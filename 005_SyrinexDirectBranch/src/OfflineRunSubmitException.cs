/*
 * Signals that a run cannot be submitted while offline; the inner exception is optional and
 * defaults to null.
 */
using System;

namespace Syrinex.Direct.Branch
{
    public class OfflineRunSubmitException : ApplicationException
    {
        public OfflineRunSubmitException()
            : this(null)
        {

        }
        public OfflineRunSubmitException(Exception innerException)
            : base("Cannot submit run offline.", innerException)
        {
        }

    }
}
