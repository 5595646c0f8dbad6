// Stand-in for LicTrustManager, the maker's local licence manager: serves its REST API over HTTPS on [::1] and refuses every licence.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;
using Microsoft.Win32;

namespace LicTrustManager
{
    static class Program
    {
        // Key that LicenseValidator reads: "path" under HKLM (the installer's part), "port" under HKCU
        private const string RegistryPath = @"SOFTWARE\ObleRa GmbH\LicTrustManager";
        private const string ApiVersion = "/api/1.0/";

        // Self-signed certificate shipped beside the exe (the plug-in accepts any certificate on the loopback address)
        private const string CertificateFile = "LicTrustManager.pfx";
        private const string CertificatePassword = "LicTrustManager";

        private static bool quiet;

        static int Main(string[] args)
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\');

            if (Array.IndexOf(args, "--register") >= 0)
            {
                // The installer's step: tell the plug-ins where the manager lives
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey(RegistryPath))
                {
                    key.SetValue("path", folder);
                }
                Console.WriteLine("LicTrustManager registered: " + folder);
                return 0;
            }

            // --nogui is how the plug-in starts it: no window and, here, no console output either
            quiet = Array.IndexOf(args, "--nogui") >= 0;

            // Started by the plug-in from the backslashed path it builds, Mono reports the exe's location as the current
            // folder joined with that path; the installed folder is the registered one
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(RegistryPath))
            {
                if (key != null && key.GetValue("path") != null)
                    folder = key.GetValue("path").ToString();
            }
            var certificate = new X509Certificate2(Path.Combine(folder, CertificateFile), CertificatePassword);

            // A free port on [::1], written for the plug-ins under HKCU
            var listener = new TcpListener(IPAddress.IPv6Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            WritePort(port.ToString());
            Say("LicTrustManager listening on https://[::1]:" + port + ApiVersion);

            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                Task.Run(() => Serve(client, certificate));
            }
        }

        // Mono keeps a registry key in a folder, and a process that opens the key before its value is written keeps it
        // empty for good: the key is written under a scratch name and its folder renamed, so that it appears with its port
        private static void WritePort(string port)
        {
            string scratch = RegistryPath + " " + Process.GetCurrentProcess().Id;
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(scratch))
            {
                key.SetValue("port", port);
            }
            string store = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), ".mono", "registry", "CurrentUser");
            string from = Path.Combine(store, scratch.Replace('\\', '/').ToLowerInvariant());
            string to = Path.Combine(store, RegistryPath.Replace('\\', '/').ToLowerInvariant());
            if (Directory.Exists(from) && !Directory.Exists(to))
            {
                Directory.Move(from, to);
                return;
            }
            // Not Mono's layout, or the key is there already: written in place
            Registry.CurrentUser.DeleteSubKey(scratch, false);
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RegistryPath))
            {
                key.SetValue("port", port);
            }
        }

        // One request per connection: read it, answer it, close
        private static void Serve(TcpClient client, X509Certificate2 certificate)
        {
            try
            {
                using (client)
                using (var ssl = new SslStream(client.GetStream(), false))
                {
                    ssl.AuthenticateAsServer(certificate, false, SslProtocols.Tls12, false);

                    string requestLine = ReadLine(ssl);
                    var headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    for (string line = ReadLine(ssl); !string.IsNullOrEmpty(line); line = ReadLine(ssl))
                    {
                        int colon = line.IndexOf(':');
                        if (colon > 0)
                            headers[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
                    }

                    string value;
                    if (headers.TryGetValue("Expect", out value) && value.Equals("100-continue", StringComparison.OrdinalIgnoreCase))
                        Write(ssl, "HTTP/1.1 100 Continue\r\n\r\n");

                    int length = headers.TryGetValue("Content-Length", out value) ? int.Parse(value) : 0;
                    var body = new byte[length];
                    for (int read = 0; read < length;)
                    {
                        int n = ssl.Read(body, read, length - read);
                        if (n <= 0) break;
                        read += n;
                    }

                    // "POST /api/1.0/<command> HTTP/1.1"
                    string[] parts = (requestLine ?? "").Split(' ');
                    string path = parts.Length > 1 ? parts[1] : "";
                    string command = path.StartsWith(ApiVersion) ? path.Substring(ApiVersion.Length) : null;
                    string answer;
                    int status = Answer(command, Encoding.UTF8.GetString(body), out answer);

                    Say(command + " " + Encoding.UTF8.GetString(body) + " -> " + status + " " + answer);
                    byte[] content = Encoding.UTF8.GetBytes(answer);
                    Write(ssl, "HTTP/1.1 " + status + (status == 200 ? " OK" : " Not Found") + "\r\n" +
                               "Content-Type: text/plain; charset=utf-8\r\n" +
                               "Content-Length: " + content.Length + "\r\n" +
                               "Connection: close\r\n\r\n");
                    ssl.Write(content);
                    ssl.Flush();
                }
            }
            catch (Exception e)
            {
                Say("connection failed: " + e.Message);
            }
        }

        // The commands LicenseValidator sends; the body is {"appName":..,"appVersion":..,"pid":..} (empty for testconnection)
        private static int Answer(string command, string body, out string answer)
        {
            switch (command)
            {
                case "testconnection":
                    answer = "LicTrustManager";
                    return 200;
                case "requestlic":
                case "licready":
                    // No licence server behind this stand-in: a licence is never got, the request failed
                    // (LicenseValidator parses the RequestStatus name)
                    answer = "REQUESTFAILED";
                    return 200;
                case "checkin":
                case "checkout":
                    // No licence checked out, so no token to hand over
                    answer = "";
                    return 200;
                default:
                    answer = "";
                    return 404;
            }
        }

        private static void Say(string text)
        {
            if (!quiet)
                Console.WriteLine(text);
        }

        private static string ReadLine(Stream stream)
        {
            var line = new StringBuilder();
            int b;
            while ((b = stream.ReadByte()) >= 0 && b != '\n')
            {
                if (b != '\r')
                    line.Append((char)b);
            }
            return b < 0 && line.Length == 0 ? null : line.ToString();
        }

        private static void Write(Stream stream, string text)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(text);
            stream.Write(bytes, 0, bytes.Length);
            stream.Flush();
        }
    }
}
