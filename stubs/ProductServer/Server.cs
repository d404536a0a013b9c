// Stand-in for the product server that BrilaTor's product database is updated from: it serves
// the decoder models, NMRA manufacturers, firmware versions with their images, notifications,
// sound templates with their sounds and the automatic-mode scenarios from the data files in
// ProductServerData/, and takes telemetry entries.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

namespace ProductServer
{
    /// <summary>
    /// Start fixes the address, starts an HttpListener and a background loop that hands each
    /// request to Answer on its own task. With port 0, a loopback TcpListener takes a free port and
    /// frees it again before the HttpListener claims it. Answer re-reads the JSON files under
    /// dataPath on every request. GET firmware/{id} or soundtemplates/{id} finds the row by
    /// FirmwareId or Id and sends the file named in its Image or Sound field. POST telemetry keeps
    /// a body with a non-empty Name, under a lock because answers run concurrently. Stop closes the
    /// listener, so the pending wait fails and the loop returns.
    /// </summary>
    public class Server : IDisposable
    {
        private readonly string dataPath;
        private HttpListener listener;

        public Server(string dataPath = null)
        {
            this.dataPath = dataPath ?? Path.Combine(AppContext.BaseDirectory, "ProductServerData");
        }

        /// <summary>
        /// The address to put into the setting "ProductServerAddress".
        /// </summary>
        public string Address { get; private set; }

        /// <summary>
        /// The telemetry entries received, as sent (JSON).
        /// </summary>
        public List<string> TelemetryEntries { get; } = new List<string>();

        /// <summary>
        /// Starts listening on 127.0.0.1; port 0 takes a free port.
        /// </summary>
        public void Start(int port = 0)
        {
            if (port == 0)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            Address = "http://127.0.0.1:" + port + "/";
            listener = new HttpListener();
            listener.Prefixes.Add(Address);
            listener.Start();
            Task.Run(Serve);
        }

        public void Stop()
        {
            if (listener != null)
            {
                listener.Close();
                listener = null;
            }
        }

        public void Dispose()
        {
            Stop();
        }

        private async Task Serve()
        {
            var current = listener;
            while (current != null && current.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await current.GetContextAsync();
                }
                catch (Exception)
                {
                    return;
                }
                _ = Task.Run(() => Answer(context));
            }
        }

        private void Answer(HttpListenerContext context)
        {
            var response = context.Response;
            try
            {
                var path = context.Request.Url.AbsolutePath.Trim('/').Split('/').Select(Uri.UnescapeDataString).ToArray();
                var method = context.Request.HttpMethod;
                if (method == "GET" && path.Length == 1 && IsTable(path[0]))
                {
                    Send(response, 200, "application/json", File.ReadAllBytes(TableFile(path[0])));
                }
                else if (method == "GET" && path.Length == 2 && path[0] == "firmware")
                {
                    var version = JsonNode.Parse(File.ReadAllText(TableFile("softwareversions"))).AsArray()
                        .FirstOrDefault(row => (string)row["FirmwareId"] == path[1]);
                    if (version == null)
                    {
                        Send(response, 404, "text/plain", Encoding.UTF8.GetBytes("Unknown firmware id."));
                    }
                    else
                    {
                        Send(response, 200, "application/octet-stream", File.ReadAllBytes(Path.Combine(dataPath, (string)version["Image"])));
                    }
                }
                else if (method == "GET" && path.Length == 2 && path[0] == "soundtemplates")
                {
                    var template = JsonNode.Parse(File.ReadAllText(TableFile("soundtemplates"))).AsArray()
                        .FirstOrDefault(row => (string)row["Id"] == path[1]);
                    if (template == null)
                    {
                        Send(response, 404, "text/plain", Encoding.UTF8.GetBytes("Unknown sound template."));
                    }
                    else
                    {
                        Send(response, 200, "audio/wav", File.ReadAllBytes(Path.Combine(dataPath, (string)template["Sound"])));
                    }
                }
                else if (method == "POST" && path.Length == 1 && path[0] == "telemetry")
                {
                    string body;
                    using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                    {
                        body = reader.ReadToEnd();
                    }
                    var entry = JsonNode.Parse(body);
                    if (entry == null || string.IsNullOrEmpty((string)entry["Name"]))
                    {
                        Send(response, 400, "text/plain", Encoding.UTF8.GetBytes("A telemetry entry needs a name."));
                        return;
                    }
                    lock (TelemetryEntries)
                    {
                        TelemetryEntries.Add(body);
                    }
                    Send(response, 204, null, new byte[0]);
                }
                else
                {
                    Send(response, 404, "text/plain", Encoding.UTF8.GetBytes("Not found."));
                }
            }
            catch (Exception e) when (e is IOException || e is JsonException || e is InvalidOperationException)
            {
                Send(response, 500, "text/plain", Encoding.UTF8.GetBytes(e.Message));
            }
        }

        private static bool IsTable(string name)
        {
            return name == "decodermodels" || name == "nmramanufacturers" || name == "softwareversions" || name == "notifications" || name == "soundtemplates" || name == "automaticmodescenarios";
        }

        private string TableFile(string name)
        {
            return Path.Combine(dataPath, name + ".json");
        }

        private static void Send(HttpListenerResponse response, int status, string contentType, byte[] body)
        {
            try
            {
                response.StatusCode = status;
                if (contentType != null)
                {
                    response.ContentType = contentType;
                }
                response.ContentLength64 = body.Length;
                response.OutputStream.Write(body, 0, body.Length);
                response.Close();
            }
            catch (Exception)
            {
                // The client went away.
            }
        }
    }
}
