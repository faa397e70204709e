using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace Syrinex.Tests.Shared
{
    /// <summary>
    /// A site folder served over HTTP on a free loopback port by the xsp4 stand-in (stubs/Xsp4), started as its own
    /// process; disposing it stops the server and deletes the folder.
    /// </summary>
    public sealed class Xsp4Site : IDisposable
    {
        private readonly Process _server;
        public readonly string Root;
        public readonly int Port;

        public Xsp4Site(string root)
        {
            Root = root;
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            Port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            _server = Process.Start(new ProcessStartInfo("mono",
                $"\"{Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "xsp4-standin.exe")}\" --root \"{root}\" --port {Port}")
            { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true });
            string line;
            while ((line = _server.StandardOutput.ReadLine()) != null && !line.StartsWith("Listening on port")) { }
            if (line == null)
            {
                Dispose();
                throw new InvalidOperationException("The xsp4 stand-in did not start.");
            }
        }

        public string Url(string page)
        {
            return $"http://127.0.0.1:{Port}/{page}";
        }

        public void Dispose()
        {
            if (!_server.HasExited)
                _server.StandardInput.WriteLine();
            if (!_server.WaitForExit(10000))
                _server.Kill();
            Directory.Delete(Root, true);
        }
    }
}
