/*
 * Stands in for a handler that lacks session state. ConcurrentLoginModule installs it so ASP.NET
 * acquires session, then puts OriginalHandler back. If it is ever left in place, ProcessRequest
 * throws.
 */
using System;
using System.Web;
using System.Web.SessionState;

namespace Syrinex.Direct.HttpModules
{
    public class ConcurrentLoginHandler : IHttpHandler, IRequiresSessionState
    {
        internal readonly IHttpHandler OriginalHandler;
 
        public ConcurrentLoginHandler(IHttpHandler originalHandler)
        {
            OriginalHandler = originalHandler;
        }
        public void ProcessRequest(HttpContext context)
        {
            throw new InvalidOperationException("MyHttpHandler cannot process requests.");
        }
        public bool IsReusable
        {
            get { return false; }
        }
    }
}
