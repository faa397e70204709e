/*
 * Exception carrying the numeric return code and the name of the failing call, both in its message
 * and as properties.
 */
using System;

namespace Syrinex.Direct.Utility
{
    public class IxvivikReturnCodeException : InvalidOperationException
    {
        public IxvivikReturnCodeException(string functionName, int error, string errorMessage)
            : base(string.Format("Error code '{0}' returned from call to {1}. Error Message {2}", error, functionName, errorMessage))
        {
            Code = error;
            Function = functionName;
        }
        public int Code{get; set;}
        public string Function { get; set; }
    }
}
