/*
 * Thrown by the duplicate model when an earlier item cannot be located.
 */
using System;

namespace Syrinex.Direct.Branch
{
    public class DuplicateItemNotFoundException : ApplicationException
    {
        public DuplicateItemNotFoundException()
            : base()
        {
        }
    }
}
