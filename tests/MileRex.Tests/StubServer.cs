/*
 * An xUnit class fixture. It starts the Python service server on the port in StringResource.Api
 * and waits until the server accepts TCP connections. It kills the server when the test class
 * finishes.
 */
using MileRex.Resource;
using System;
using System.Diagnostics;
using System.Net.Sockets;
using System.Threading;

namespace MileRex.Tests
{
    /// <summary>
    /// Runs stubs/vpn-api on the port of App.config's "Api" while a test class needs it.
    /// </summary>
    public class StubServer : IDisposable
    {
        readonly Process _server;

        public StubServer()
        {
            var port = new Uri(StringResource.Api).Port;
            // Stderr is redirected and read asynchronously so the child's output cannot fill the
            // pipe and stall it.
            _server = Process.Start(new ProcessStartInfo("python3", $"vpn-api/server.py {port}") { UseShellExecute = false, RedirectStandardError = true });
            _server.BeginErrorReadLine();
            // Up to 50 tries 100 ms apart, about five seconds, before giving up.
            for (var i = 0; i < 50; i++)
            {
                try
                {
                    // A successful connect means the server is listening; the client is closed at
                    // once.
                    using (new TcpClient("127.0.0.1", port))
                        return;
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
            throw new InvalidOperationException("the service stand-in did not start");
        }

        public void Dispose()
        {
            _server.Kill();
            _server.Dispose();
        }
    }
}
