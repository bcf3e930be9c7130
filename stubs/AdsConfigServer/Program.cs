// Stand-in for the ads-configuration server: a tiny HTTP/1.1 server on 127.0.0.1 that answers
// every GET (also the absolute-URI form sent through a proxy) with the current content of a JSON
// file, re-read for each request. Point the game's fixed URL at it with http_proxy.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace AdsConfigServer
{
    public sealed class AdsServer : IDisposable
    {
        private readonly TcpListener listener;
        private readonly string jsonPath;

        /// <summary>
        /// Starts listening at once; port 0 picks a free port, read it back from Port.
        /// </summary>
        public AdsServer(int port, string jsonPath)
        {
            this.jsonPath = jsonPath;
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            Task.Run(AcceptLoop);
        }

        public int Port { get; }

        private async Task AcceptLoop()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = await listener.AcceptTcpClientAsync();
                }
                catch (Exception)
                {
                    return; // listener stopped
                }
                _ = Task.Run(() => Serve(client));
            }
        }

        private void Serve(TcpClient client)
        {
            using (client)
            {
                try
                {
                    NetworkStream stream = client.GetStream();
                    var reader = new StreamReader(stream, Encoding.ASCII);
                    string requestLine = reader.ReadLine();
                    string line;
                    while (!string.IsNullOrEmpty(line = reader.ReadLine()))
                    {
                    }

                    string status = "200 OK";
                    string body;
                    if (requestLine == null || !requestLine.StartsWith("GET "))
                    {
                        status = "405 Method Not Allowed";
                        body = string.Empty;
                    }
                    else
                    {
                        // Trimmed, so a trailing newline left by an editor does not reach the parser.
                        body = File.ReadAllText(jsonPath).Trim();
                    }

                    byte[] content = Encoding.UTF8.GetBytes(body);
                    string head = "HTTP/1.1 " + status + "\r\nContent-Type: application/json\r\nContent-Length: "
                        + content.Length + "\r\nConnection: close\r\n\r\n";
                    byte[] headBytes = Encoding.ASCII.GetBytes(head);
                    stream.Write(headBytes, 0, headBytes.Length);
                    stream.Write(content, 0, content.Length);
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine("[AdsServer] " + e.Message);
                }
            }
        }

        public void Dispose()
        {
            listener.Stop();
        }
    }

    public static class Program
    {
        /// <summary>
        /// Arguments: [port (default 8787)] [json file (default ads.json next to the program)].
        /// </summary>
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8787;
            string path = args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "ads.json");
            using (var server = new AdsServer(port, path))
            {
                Console.WriteLine("Ads config server on http://127.0.0.1:" + server.Port + "/ serving " + path);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
