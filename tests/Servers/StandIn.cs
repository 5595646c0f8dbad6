using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace Tests.Servers
{
    // A stand-in program copied from the test output (the tests reference its project) and run from a folder of its own.
    internal sealed class StandIn : IDisposable
    {
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "standin_" + Guid.NewGuid().ToString("N"));
        readonly Process process;
        readonly IWebProxy proxyBefore = WebRequest.DefaultWebProxy;

        // VendorServer on a free port on 127.0.0.1, made the proxy of this process as http_proxy and https_proxy would
        public static StandIn VendorServer()
        {
            return new StandIn("VendorServer.exe", "packages.xml", "VendorServer.pfx");
        }

        StandIn(string exe, params string[] files)
        {
            Directory.CreateDirectory(Folder);
            foreach (var f in files.Concat(new[] { exe }))
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, f), Path.Combine(Folder, f));

            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            process = Process.Start(new ProcessStartInfo(Path.Combine(Folder, exe), port.ToString())
            { UseShellExecute = false, RedirectStandardOutput = true });
            process.StandardOutput.ReadLine(); // "listening on ..."
            Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + port);
            Environment.SetEnvironmentVariable("https_proxy", "http://127.0.0.1:" + port);
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + port);
        }

        // Waits for the stand-in to print a line holding the text (each request gets one)
        public bool WaitFor(string text)
        {
            var reading = Task.Run(() =>
            {
                for (string line = process.StandardOutput.ReadLine(); line != null; line = process.StandardOutput.ReadLine())
                    if (line.Contains(text))
                        return true;
                return false;
            });
            return reading.Wait(10000) && reading.Result;
        }

        public void Dispose()
        {
            WebRequest.DefaultWebProxy = proxyBefore;
            Environment.SetEnvironmentVariable("http_proxy", null);
            Environment.SetEnvironmentVariable("https_proxy", null);
            process.Kill();
            process.WaitForExit();
            Directory.Delete(Folder, true);
        }
    }
}
