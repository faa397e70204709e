/*
 * Holds a request's outcome: recognition results or the exception raised.
 */
using System;

namespace Syrinex.Direct.Utility
{
    public class IxvivikResponse
    {
		public CarLarResults Results;
        public Exception Error;
    }
}
