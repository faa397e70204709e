/*
 * WebException subtype carrying only a caller-supplied message.
 */
using System.Net;

namespace Syrinex.Direct.Branch
{
    public class VirtualConnectionException : WebException
    {
        public VirtualConnectionException(string message) : base(message)
        {
        }
    }
}
