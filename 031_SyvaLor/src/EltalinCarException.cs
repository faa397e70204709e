using System;

namespace SyvaLor
{
    /// <summary>
    /// Raised by the wrapper when the engine or the result XML reports an error; carries the engine's code.
    /// </summary>
    public class EltalinCarException : Exception
    {
        private readonly int _errorCode;

        public EltalinCarException(string message, int errorCode = 0) : base(message)
        {
            _errorCode = errorCode;
        }

        public int GetErrorCode()
        {
            return _errorCode;
        }
    }
}
