// Stand-in for the vendor's web server: serves packages.xml (update check) and takes statistics uploads, as an HTTP proxy on 127.0.0.1 sees them (https ones through a CONNECT tunnel).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;

namespace VendorServer
{
    static class Program
    {
        // All kept beside the exe
        private const string PackagesFile = "packages.xml";
        private const string UploadFolder = "uploaded";
        private const string CertificateFile = "VendorServer.pfx";
        private const string CertificatePassword = "VendorServer";

        private static string folder;
        private static X509Certificate2 certificate;

        // Usage: VendorServer.exe <port>; a run then sets http_proxy and https_proxy=http://127.0.0.1:<port>
        static int Main(string[] args)
        {
            int port;
            if (args.Length < 1 || !int.TryParse(args[0], out port))
            {
                Console.Error.WriteLine("usage: VendorServer.exe <port>");
                return 2;
            }
            folder = AppDomain.CurrentDomain.BaseDirectory;
            certificate = new X509Certificate2(Path.Combine(folder, CertificateFile), CertificatePassword);

            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("VendorServer listening on http://127.0.0.1:" + port + "/");

            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                Task.Run(() => Serve(client));
            }
        }

        // One request per connection: read it, answer it, close
        private static void Serve(TcpClient client)
        {
            using (client)
                Serve(client.GetStream(), "");
        }

        // A CONNECT is answered, then the request in its tunnel is served over TLS; that request's line starts with "CONNECT host:443 "
        private static void Serve(Stream stream, string tunnel)
        {
            try
            {
                using (stream)
                {
                    // A proxied request names the absolute URL: "GET http://host/path HTTP/1.1"
                    string[] requestLine = (ReadLine(stream) ?? "").Split(' ');
                    var headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    for (string line = ReadLine(stream); !string.IsNullOrEmpty(line); line = ReadLine(stream))
                    {
                        int colon = line.IndexOf(':');
                        if (colon > 0)
                            headers[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
                    }

                    string value;
                    if (headers.TryGetValue("Expect", out value) && value.Equals("100-continue", StringComparison.OrdinalIgnoreCase))
                        Write(stream, "HTTP/1.1 100 Continue\r\n\r\n");

                    int length = headers.TryGetValue("Content-Length", out value) ? int.Parse(value) : 0;
                    var body = new byte[length];
                    for (int read = 0; read < length;)
                    {
                        int n = stream.Read(body, read, length - read);
                        if (n <= 0) break;
                        read += n;
                    }

                    string method = requestLine[0];
                    string target = requestLine.Length > 1 ? requestLine[1] : "";
                    Uri url;
                    string path = Uri.TryCreate(target, UriKind.Absolute, out url) ? url.AbsolutePath : target;
                    string name = path.Substring(path.LastIndexOf('/') + 1);
                    if (method == "CONNECT")
                    {
                        Write(stream, "HTTP/1.1 200 Connection established\r\n\r\n");
                        var ssl = new SslStream(stream);
                        ssl.AuthenticateAsServer(certificate, false, SslProtocols.Tls12, false);
                        Serve(ssl, "CONNECT " + target + " ");
                        return;
                    }

                    int status = 404;
                    byte[] content = new byte[0];
                    string type = "text/plain; charset=utf-8";
                    if (method == "GET" && name.Equals(PackagesFile, StringComparison.OrdinalIgnoreCase) && File.Exists(Path.Combine(folder, PackagesFile)))
                    {
                        content = File.ReadAllBytes(Path.Combine(folder, PackagesFile));
                        type = "text/xml; charset=utf-8";
                        status = 200;
                    }
                    else if (method == "POST" && name.Equals("RevitStatisticFileUpload.php", StringComparison.OrdinalIgnoreCase))
                    {
                        string stored = StoreUpload(headers.TryGetValue("Content-Type", out value) ? value : "", body);
                        if (stored != null)
                        {
                            content = Encoding.UTF8.GetBytes(stored);
                            status = 200;
                        }
                        else
                        {
                            content = Encoding.UTF8.GetBytes("no file in field \"uploaded\"");
                            status = 400;
                        }
                    }

                    Console.WriteLine(tunnel + method + " " + target + " -> " + status);
                    Write(stream, "HTTP/1.1 " + status + " " + (status == 200 ? "OK" : status == 400 ? "Bad Request" : "Not Found") + "\r\n" +
                                  "Content-Type: " + type + "\r\n" +
                                  "Content-Length: " + content.Length + "\r\n" +
                                  "Connection: close\r\n\r\n");
                    stream.Write(content, 0, content.Length);
                    stream.Flush();
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("request failed: " + e.Message);
            }
        }

        // Stores the multipart/form-data field "uploaded" in the upload folder under its file name; gives that name
        private static string StoreUpload(string contentType, byte[] body)
        {
            int b = contentType.IndexOf("boundary=", StringComparison.OrdinalIgnoreCase);
            if (b < 0)
                return null;
            string boundary = contentType.Substring(b + "boundary=".Length).Trim('"');
            byte[] delimiter = Encoding.ASCII.GetBytes("--" + boundary);

            int start = IndexOf(body, delimiter, 0);
            while (start >= 0)
            {
                int partStart = start + delimiter.Length + 2;
                int next = IndexOf(body, delimiter, partStart);
                if (next < 0)
                    break;
                // A part is its header lines, an empty line, then the data up to "\r\n--boundary"
                int headerEnd = IndexOf(body, Encoding.ASCII.GetBytes("\r\n\r\n"), partStart);
                string partHeaders = Encoding.UTF8.GetString(body, partStart, headerEnd - partStart);
                if (Parameter(partHeaders, "name") == "uploaded")
                {
                    string fileName = Parameter(partHeaders, "filename");
                    if (string.IsNullOrEmpty(fileName))
                        return null;
                    fileName = Path.GetFileName(fileName);
                    int dataStart = headerEnd + 4;
                    var data = new byte[next - 2 - dataStart];
                    Array.Copy(body, dataStart, data, 0, data.Length);

                    string dir = Path.Combine(folder, UploadFolder);
                    Directory.CreateDirectory(dir);
                    File.WriteAllBytes(Path.Combine(dir, fileName), data);
                    return fileName;
                }
                start = next;
            }
            return null;
        }

        // Value of a header parameter such as filename=x.zip or filename="x.zip"
        private static string Parameter(string headers, string name)
        {
            foreach (string item in headers.Split(';', '\r', '\n'))
            {
                string[] pair = item.Trim().Split(new[] { '=' }, 2);
                if (pair.Length == 2 && pair[0].Trim().Equals(name, StringComparison.OrdinalIgnoreCase))
                    return pair[1].Trim().Trim('"');
            }
            return null;
        }

        private static int IndexOf(byte[] data, byte[] pattern, int from)
        {
            for (int i = from; i <= data.Length - pattern.Length; i++)
            {
                int j = 0;
                while (j < pattern.Length && data[i + j] == pattern[j])
                    j++;
                if (j == pattern.Length)
                    return i;
            }
            return -1;
        }

        private static string ReadLine(Stream stream)
        {
            var line = new StringBuilder();
            int c;
            while ((c = stream.ReadByte()) >= 0 && c != '\n')
            {
                if (c != '\r')
                    line.Append((char)c);
            }
            return c < 0 && line.Length == 0 ? null : line.ToString();
        }

        private static void Write(Stream stream, string text)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(text);
            stream.Write(bytes, 0, bytes.Length);
            stream.Flush();
        }
    }
}
