/*
 * Downloads the whole body of a URI into a byte array, using the current user's default
 * credentials and bypassing the cache. For HTTP requests it also asks for gzip decompression and
 * attaches the cookies the WinINet cookie store holds for that URI. Those cookies are read through
 * NativeMethods in two calls, one to size the buffer and one to fill it.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Cache;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace Syrinex.EvvaDex
{
    /// <summary>
    /// Contains functions to assist in downloading
    /// files using Urls.
    /// </summary>
    public static class UriDownloader
    {
        public static byte[] Download(string uri)
        {
            return Download(new Uri(uri));
        }

        public static byte[] Download(Uri uri)
        {
            WebRequest req = WebRequest.Create(uri);
            req.Credentials = CredentialCache.DefaultCredentials;
            req.CachePolicy = new RequestCachePolicy(RequestCacheLevel.BypassCache);
            HttpWebRequest httpReq = req as HttpWebRequest;

            if (null != httpReq)
            {
                httpReq.AutomaticDecompression = DecompressionMethods.GZip;
                httpReq.CookieContainer = GetUriCookieContainer(httpReq.RequestUri);
            }

            using (WebResponse r = req.GetResponse())
            {
                if (null != r)
                {
                    using (Stream respStream = r.GetResponseStream())
                    {
                        // A negative ContentLength means the length is not known, so the whole
                        // stream is copied into a growing memory buffer instead.
                        if (r.ContentLength < 0)
                        {
                            using (MemoryStream buffer = new MemoryStream())
                            {
                                respStream.CopyTo(buffer);
                                return buffer.ToArray();
                            }
                        }

                        byte[] data = new byte[r.ContentLength];

                        int offset = 0;
                        int read = 0;
                        int remaining = data.Length;
                        // Read may return fewer bytes than asked for; e.g. ContentLength 10 with
                        // reads of 6 then 4 gives offset 6 and remaining 4, then remaining 0 ends
                        // the loop. If the stream ends early, the unfilled tail stays zero.
                        while (remaining > 0 && (read = respStream.Read(data, offset, remaining)) > 0)
                        {
                            offset += read;
                            remaining -= read;
                        }

                        return data;
                    }
                }
            }
            // Reached only when GetResponse returns null.
            return new byte[0];
        }

        /// <summary>
        /// Returns the cookies associated with a uri
        /// or null if no cookies are there.
        /// </summary>
        private static CookieContainer GetUriCookieContainer(Uri uri)
        {
            CookieContainer cookies = null;

            // Determine the size of the cookie.
            uint datasize = 0;
            // With no buffer the call only reports the needed size in datasize; a false result,
            // such as when no cookie exists, returns null.
            if (!NativeMethods.InternetGetCookieW(uri.ToString(), null, null, out datasize))
                return cookies;

            // Allocate stringBuilder space.
            StringBuilder cookieData = new StringBuilder((int)(datasize / sizeof(char)));

            // Read the cookie.
            if (NativeMethods.InternetGetCookieW(uri.ToString(), null, cookieData, out datasize))
            {
                if (cookieData.Length > 0)
                {
                    try
                    {
                        // Apply the cookie to the CookieContainer.
                        cookies = new CookieContainer();
                        // The store separates cookies with ';', while SetCookies expects a
                        // comma-separated list, hence the replace.
                        cookies.SetCookies(uri, cookieData.ToString().Replace(';', ','));
                    }
                    // An exception ocurs if the cookies are not defined correctly....
                    catch (CookieException)
                    {
                        // A malformed cookie string gives no cookies rather than a failed
                        // download.
                        cookies = null;
                    }
                }
            }

            return cookies;
        }
    }
}
