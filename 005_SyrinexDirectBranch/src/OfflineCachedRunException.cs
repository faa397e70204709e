/*
 * Signals that a run cannot be recalled while offline; the parameterless constructor passes a null
 * inner exception.
 */
using System;

namespace Syrinex.Direct.Branch
{
    public class OfflineCachedRunException : ApplicationException
    {
        public OfflineCachedRunException()
            : this(null)
        {

        }
        public OfflineCachedRunException(Exception innerException)
            : base("Cannot recall run offline.", innerException)
        {
        }
    }
}
