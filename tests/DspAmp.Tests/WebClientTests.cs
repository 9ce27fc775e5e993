/*
 * A fixture serves stubs/website over HTTP on loopback, and the tests point the static
 * WebClient.BaseAddress at it. Update checks are expected to return 1 for newer, 0 for not newer
 * and -1 when the site cannot be reached. Because BaseAddress is static, the test that changes it
 * restores it in finally.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using Xunit;

namespace DspAmp.Tests
{
    /// <summary>
    /// Serves stubs/website with python3 -m http.server on the loopback address, on a free port.
    /// </summary>
    public class WebsiteServer : IDisposable
    {
        public readonly string Address;
        private readonly Process server;

        public WebsiteServer()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the output directory until it finds the stubs/website folder.
            while (!Directory.Exists(Path.Combine(dir, "stubs", "website")))
                dir = Path.GetDirectoryName(dir);
            string host = IPAddress.Loopback.ToString();
            // Port 0 lets the OS pick a free port. -u disables buffering, so the banner naming
            // that port reaches the redirected output at once.
            server = Process.Start(new ProcessStartInfo("python3",
                "-u -m http.server 0 --bind " + host + " --directory \"" + Path.Combine(dir, "stubs", "website") + "\"")
            { UseShellExecute = false, RedirectStandardOutput = true });
            // Takes the digits after "port" in the first line the server prints.
            string port = Regex.Match(server.StandardOutput.ReadLine(), @"port (\d+)").Groups[1].Value;
            Address = "http://" + host + ":" + port + "/";
        }

        public void Dispose()
        {
            server.Kill();
            server.WaitForExit();
        }
    }

    public class WebClientTests : IClassFixture<WebsiteServer>
    {
        public WebClientTests(WebsiteServer site)
        {
            WebClient.BaseAddress = site.Address;
        }

        [Fact]
        public void UpdateCheckFindsNewerVersionsOnly()
        {
            Assert.Equal(1, WebClient.AutoCheckUpdate("", "0.9.0.0", ""));
            Assert.Equal(0, WebClient.AutoCheckUpdate("", "1.0.0.0", ""));
            Assert.Equal(1, WebClient.AutoCheckUpdate("66755005", "1.0.0.0", "0.9"));
            Assert.Equal(0, WebClient.CheckUpdate("66755005", "1.0.0.0", "1.0"));
        }

        [Fact]
        public void UnreachableSiteIsAnError()
        {
            // The listener is stopped as soon as it has a free port, so nothing listens there and
            // connections to it fail.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            string site = WebClient.BaseAddress;
            WebClient.BaseAddress = "http://" + IPAddress.Loopback + ":" + port + "/";
            try
            {
                Assert.Equal(-1, WebClient.AutoCheckUpdate("", "0.9.0.0", ""));
                Assert.NotEqual(0, WebClient.OpenManual("", "en"));
            }
            finally
            {
                // Restored so that other tests using the fixture reach the served site again.
                WebClient.BaseAddress = site;
            }
        }
    }
}
