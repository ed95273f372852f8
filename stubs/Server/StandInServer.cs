// Stand-in for the product's web servers, https://api.seldaza.com and https://stats-api.vendor.example: an HTTP
// listener on 127.0.0.1 that WebRequest.Create reaches for both hosts once Start has run. It keeps every request it
// receives; as a licence server it always refuses.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using System.Web;

namespace Server
{
    public class ReceivedRequest
    {
        public string Path { get; set; }
        public string Query { get; set; }
        public string Body { get; set; }
    }

    public class StandInServer : IWebRequestCreate
    {
        private readonly HttpListener _listener = new HttpListener();
        private string _address;

        public ConcurrentQueue<ReceivedRequest> Requests { get; } = new ConcurrentQueue<ReceivedRequest>();

        public void Start()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint) probe.LocalEndpoint).Port;
            probe.Stop();

            _address = $"http://127.0.0.1:{port}";
            _listener.Prefixes.Add(_address + "/");
            _listener.Start();
            Task.Run(Listen);

            WebRequest.RegisterPrefix("https://api.seldaza.com", this);
            WebRequest.RegisterPrefix("https://stats-api.vendor.example", this);
        }

        public WebRequest Create(Uri uri)
        {
            return WebRequest.CreateHttp(_address + uri.PathAndQuery);
        }

        private async Task Listen()
        {
            while (_listener.IsListening)
            {
                var context = await _listener.GetContextAsync();
                var request = new ReceivedRequest
                {
                    Path = context.Request.Url.AbsolutePath,
                    Query = context.Request.Url.Query,
                    Body = new StreamReader(context.Request.InputStream).ReadToEnd()
                };
                Requests.Enqueue(request);

                var (status, answer) = (400, "{}");
                try
                {
                    (status, answer) = Answer(request);
                }
                catch (Exception e) when (e is JsonException || e is FormatException || e is KeyNotFoundException)
                {
                    //a malformed request gets 400
                }
                var bytes = Encoding.UTF8.GetBytes(answer);
                context.Response.StatusCode = status;
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        private static (int, string) Answer(ReceivedRequest request)
        {
            switch (request.Path)
            {
                case "/licenses":
                    var name = JsonDocument.Parse(request.Body).RootElement.GetProperty("name").GetString();
                    var license = JsonDocument.Parse(Convert.FromBase64String(name)).RootElement.GetProperty("license").GetString();
                    return (403, JsonSerializer.Serialize(new {error = $"Activation code {license} is not accepted"}));
                case "/licenses/check":
                    return (403, "{}");
                case "/app/events":
                case "/app/hardware":
                    return HttpUtility.ParseQueryString(request.Body)["md5"] != null
                        ? (200, "{\"status\":\"success\",\"result\":0}")
                        : (200, "{\"status\":\"failed\"}");
                case "/stats/trial-email":
                case "/stats/buy":
                    return (200, "{}");
                default:
                    return (404, "{}");
            }
        }
    }
}
