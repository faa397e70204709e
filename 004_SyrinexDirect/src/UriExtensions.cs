/*
 * Rebuilds a URI as plain http on the given port, keeping host, path and query but dropping user
 * info and fragment.
 */
using System;

namespace Syrinex.Direct
{
    public static class UriExtensions
    {
        public static Uri AsHttp(this Uri serviceUri, int port)
        {
            var portedUri = new UriBuilder("http", serviceUri.Host, port, serviceUri.AbsolutePath, serviceUri.Query).Uri;
            return portedUri;
        }
    }
}
