/*
 * Serves HTTP on the given prefix from one background thread until Dispose. Each request is passed
 * to the handler, whose tuple supplies the status code and the body bytes. Chunked switches
 * between chunked transfer and a fixed Content-Length.
 */
using System;
using System.Net;
using System.Threading;

namespace Syrinex.EvvaDex.Tests
{
    /// <summary>
    /// Small HTTP server on 127.0.0.1 that answers each request with the handler's result.
    /// </summary>
    internal sealed class LoopbackServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly Func<HttpListenerRequest, Tuple<int, byte[]>> _handler;

        public LoopbackServer(string prefix, Func<HttpListenerRequest, Tuple<int, byte[]>> handler)
        {
            _handler = handler;
            _listener.Prefixes.Add(prefix);
            _listener.Start();
            // The thread starts after the listener, so GetContext has something to wait on. As a
            // background thread it does not keep the test process alive.
            new Thread(Serve) { IsBackground = true }.Start();
        }

        /// <summary>
        /// This is read for each response, so it can be changed between requests.
        /// </summary>
        public bool Chunked { get; set; }

        private void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                // GetContext throws once the listener is stopped or closed, and returning ends the
                // serving thread.
                try { context = _listener.GetContext(); }
                catch (Exception) { return; }
                var answer = _handler(context.Request);
                context.Response.StatusCode = answer.Item1;
                context.Response.SendChunked = Chunked;
                // Without chunking, Content-Length is set to the full body length before writing.
                if (!Chunked)
                    context.Response.ContentLength64 = answer.Item2.Length;
                context.Response.OutputStream.Write(answer.Item2, 0, answer.Item2.Length);
                // Requests are handled one at a time, and closing each response sends it before
                // the next GetContext.
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            // Stopping unblocks the pending GetContext, so the serving thread leaves its loop.
            _listener.Stop();
            _listener.Close();
        }
    }
}
