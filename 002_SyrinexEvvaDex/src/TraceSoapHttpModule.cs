/*
 * Records each SOAP call handled by the web application to disk. When a request carries a
 * SOAPAction header, BeginRequest copies the request body into a Request.xml file and wraps the
 * response filter so that every byte written to the response also goes to a Response.xml file. The
 * response file stream is handed from BeginRequest to EndRequest through Context.Items under
 * "DebugResponse", and EndRequest disposes it. The target folder comes from the TraceSoapFolder
 * app setting, with a built-in default when that setting is missing or empty.
 */
using System.IO;
using System.IO.Compression;
using System.Web;
using System.Diagnostics;
using System.Linq;
using System;

namespace Syrinex.EvvaDex
{
    public class TraceSoapHttpModule : IHttpModule
    {
        /// <summary>
        /// The TraceSoapFolder setting is read on each access; when it is missing or empty the
        /// private default folder is returned instead.
        /// </summary>
        public string DebugPath
        {
            get
            {
                if (string.IsNullOrEmpty(System.Configuration.ConfigurationManager.AppSettings["TraceSoapFolder"]))
                {
                    return debugPath;
                }
                else
                {
                    return System.Configuration.ConfigurationManager.AppSettings["TraceSoapFolder"];
                }
            }
        }

        private string debugPath = @"C:\temp\TraceSoap";

        #region IHttpModule Members

        public void Dispose()
        {
        }

        public void Init(HttpApplication context)
        {
            // Both handlers are needed: BeginRequest opens the response file, and only EndRequest
            // closes it.
            context.BeginRequest += new EventHandler(context_BeginRequest);
            context.EndRequest += new EventHandler(context_EndRequest);
        }

        #endregion

        private void context_BeginRequest(object sender, EventArgs e)
        {
            try
            {
                HttpApplication app = sender as HttpApplication;
                if (app != null)
                {
                    // Create a directory for debugging files, if not already there.
                    try
                    {
                        // Any error creating the folder is swallowed; if the folder is then
                        // unusable, File.OpenWrite below throws and the outer catch only writes
                        // that to Trace.
                        new DirectoryInfo(DebugPath).Create();
                    }
                    catch { }

                    if (!String.IsNullOrEmpty(DebugPath))
                    {
                        string soapAction = app.Request.Headers["SOAPAction"];
                        // Turns the request path into part of a file name, e.g.
                        // /Services/Orders.asmx becomes Services.Orders.asmx.
                        string path = app.Request.Path.Replace("/", ".").TrimStart('.');
                        if (!String.IsNullOrEmpty(soapAction))
                        {
                            // The method name is the last '/' segment with quotes removed, e.g.
                            // "urn/Orders/GetOrder" gives GetOrder.
                            string webMethodName = soapAction.Split('/').Last().Replace("\"", "");
                            // The request and response files share this hours-to-ten-thousandths
                            // stamp, so the two files of one call can be paired.
                            string timeStamp = DateTime.Now.ToString("HHmmssffff");
                            string responseFileName = Path.Combine(DebugPath, string.Format("{0}.{1}.{2}.Response.xml", timeStamp, path, webMethodName));
                            responseFileName = ParameterValidator.Sanitize(responseFileName, ParameterInputType.FilePath);
                            // This stream stays open after this method returns; it is stored in
                            // Context.Items so that EndRequest can dispose it once the response
                            // has been written through the decorator.
                            var fileStream = File.OpenWrite(responseFileName);
                            app.Context.Items["DebugResponse"] = fileStream;

                            var requestFileName = ParameterValidator.Sanitize(Path.Combine(DebugPath, string.Format("{0}.{1}.{2}.Request.xml", timeStamp, path, webMethodName)), ParameterInputType.FilePath);
                            using (var requestFileStream = File.OpenWrite(requestFileName))
                            {
                                // Copy Request Data to Debug request file.
                                long position = app.Request.InputStream.Position;
                                // The body is read from position 0 and the earlier position
                                // restored afterwards, so later readers of the request stream
                                // still start where they expected.
                                app.Request.InputStream.Position = 0;
                                byte[] requestData = new byte[16384];
                                int count;
                                while ((count = app.Request.InputStream.Read(requestData, 0, requestData.Length)) > 0)
                                {
                                    requestFileStream.Write(requestData, 0, count);
                                }
                                app.Request.InputStream.Position = position;

                                // Copy the Response Data to the Debug response file.
                                app.Response.Filter = new StreamDecorator(app.Response.Filter, fileStream);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure is only traced, and the request goes on without its trace files.
                Trace.WriteLine(ex.ToString());
            }
        }

        private void context_EndRequest(object sender, EventArgs e)
        {
            HttpApplication app = sender as HttpApplication;
            if (app != null)
            {
                // Null when the request had no SOAPAction header or BeginRequest failed before
                // storing the stream.
                Stream fileStream = app.Context.Items["DebugResponse"] as Stream;
                if (fileStream != null)
                {
                    fileStream.Dispose();
                }
            }
        }

        /// <summary>
        /// Passes every call through to the inner response filter and mirrors writes, seeks, length
        /// changes and position sets onto the copy stream, so the copy receives the same bytes at
        /// the same offsets; reads are not copied.
        /// </summary>
        public class StreamDecorator : Stream
        {
            private readonly Stream InnerStream;
            private readonly Stream CopyStream;

            public string Tag
            {
                get;
                set;
            }
            public StreamDecorator(Stream inner, Stream copyStream)
            {
                this.InnerStream = inner;
                this.CopyStream = copyStream;
            }

            public override bool CanRead
            {
                get { return this.InnerStream.CanRead; }
            }

            public override bool CanSeek
            {
                get { return this.InnerStream.CanSeek; }
            }

            public override bool CanWrite
            {
                get { return this.InnerStream.CanWrite; }
            }

            public override void Flush()
            {
                this.InnerStream.Flush();
            }

            public override long Length
            {
                get { return this.InnerStream.Length; }
            }

            public override long Position
            {
                get { return this.InnerStream.Position; }
                set
                {
                    // The assignment runs right to left: the inner stream's position is set first,
                    // then the copy's.
                    this.CopyStream.Position = this.InnerStream.Position = value;
                }
            }

            public override int Read(byte[] buffer, int offset, int count)
            {
                return this.InnerStream.Read(buffer, offset, count);
            }

            public override long Seek(long offset, SeekOrigin origin)
            {
                this.CopyStream.Seek(offset, origin);
                return this.InnerStream.Seek(offset, origin);
            }

            public override void SetLength(long value)
            {
                this.CopyStream.SetLength(value);
                this.InnerStream.SetLength(value);
            }

            public override void Write(byte[] buffer, int offset, int count)
            {
                // The copy is written before the inner stream, so if writing the copy throws,
                // those bytes are not passed on to the response.
                this.CopyStream.Write(buffer, offset, count);
                this.InnerStream.Write(buffer, offset, count);
            }
        }
    }
}
