// Stand-in for the tracker's web API, which can't be had here: an HttpListener on 127.0.0.1 that
// serves the three routes the client calls, for the users and current version of its data file.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

namespace TracingApp.Stubs.TrackerApi
{
    public class TrackerApiServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly JsonNode _data;

        /// <summary>
        /// Every report posted to api/helpers/, as its JSON text, in the order received.
        /// </summary>
        public ConcurrentQueue<string> Reports { get; } = new ConcurrentQueue<string>();

        public TrackerApiServer(int port, string dataFile)
        {
            _data = JsonNode.Parse(File.ReadAllText(dataFile));
            _listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            _listener.Start();
            Task.Run(ListenAsync);
        }

        private async Task ListenAsync()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await _listener.GetContextAsync();
                }
                catch (Exception) when (!_listener.IsListening)
                {
                    return;
                }
                Handle(context.Request, context.Response);
            }
        }

        private void Handle(HttpListenerRequest request, HttpListenerResponse response)
        {
            var user = FindUser(request);
            var route = $"{request.HttpMethod} {request.Url.AbsolutePath.TrimEnd('/')}".ToLowerInvariant();
            if (user == null)
                Respond(response, 401, null);
            else if (route == "get /api/users/getuserinfo")
                Respond(response, 200, new JsonObject
                {
                    ["login"] = (string)user["login"],
                    ["windowsUser"] = (string)user["windowsUser"]
                }.ToJsonString());
            else if (route == "get /api/toolsstatus/getdesktopappcurrentversion")
                Respond(response, 200, JsonValue.Create((string)_data["currentVersion"]).ToJsonString());
            else if (route == "post /api/helpers")
            {
                var report = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
                Console.WriteLine($"Report from {user["login"]}: {report}");
                Reports.Enqueue(report);
                Respond(response, 200, null);
            }
            else
                Respond(response, 404, null);
        }

        /// <summary>
        /// The user whose Basic credentials, or whose Windows user in the X-Windows-User header,
        /// match the request; null when none does.
        /// </summary>
        private JsonNode FindUser(HttpListenerRequest request)
        {
            var windowsUser = request.Headers["X-Windows-User"];
            var authorization = request.Headers["Authorization"];
            string login = null, password = null;
            if (authorization != null && authorization.StartsWith("Basic "))
            {
                var pair = Encoding.UTF8.GetString(Convert.FromBase64String(authorization.Substring(6))).Split(':', 2);
                login = pair[0];
                password = pair.ElementAtOrDefault(1);
            }
            return _data["users"].AsArray().FirstOrDefault(u =>
                windowsUser != null ? (string)u["windowsUser"] == windowsUser
                    : login != null && (string)u["login"] == login && (string)u["password"] == password);
        }

        private static void Respond(HttpListenerResponse response, int status, string json)
        {
            response.StatusCode = status;
            if (json != null)
            {
                var bytes = Encoding.UTF8.GetBytes(json);
                response.ContentType = "application/json";
                response.OutputStream.Write(bytes, 0, bytes.Length);
            }
            response.Close();
        }

        public void Dispose()
        {
            _listener.Close();
        }
    }
}
