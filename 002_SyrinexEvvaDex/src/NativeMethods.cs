/*
 * Declares one wininet.dll import that reads a URL's cookie text into a caller-given buffer.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace Syrinex.EvvaDex
{
    internal static class NativeMethods
    {
        [DllImport("wininet.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern bool InternetGetCookieW(string url, string cookieName, StringBuilder cookieData, out uint size);
    }
}
