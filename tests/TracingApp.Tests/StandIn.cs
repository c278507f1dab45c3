using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text.Json.Nodes;
using Newtonsoft.Json;
using TracingApp.Services;
using TracingApp.Stubs.TrackerApi;

namespace TracingApp.Tests
{
    /// <summary>
    /// The tracker stand-in on a free loopback port, and a folder for a test's settings file.
    /// </summary>
    public sealed class StandIn : IDisposable
    {
        public TrackerApiServer Server { get; }
        public string ApiUrl { get; }
        public string Folder { get; } = Directory.CreateTempSubdirectory().FullName;

        public StandIn(string currentVersion = null)
        {
            var dataFile = Path.Combine(AppContext.BaseDirectory, "trackerdata.json");
            if (currentVersion != null)
            {
                var data = JsonNode.Parse(File.ReadAllText(dataFile));
                data["currentVersion"] = currentVersion;
                dataFile = Path.Combine(Folder, "trackerdata.json");
                File.WriteAllText(dataFile, data.ToJsonString());
            }
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Server = new TrackerApiServer(port, dataFile);
            ApiUrl = $"http://127.0.0.1:{port}";
        }

        /// <summary>
        /// The settings service over this folder's settings file, written from settings unless null.
        /// </summary>
        public UserSettingsService Settings(object settings)
        {
            var path = Path.Combine(Folder, "usersettings.json");
            if (settings != null)
                File.WriteAllText(path, JsonConvert.SerializeObject(settings));
            return new UserSettingsService(path);
        }

        /// <summary>
        /// SendHoursService joined as the start joins it.
        /// </summary>
        public SendHoursService Service(object settings)
        {
            var userSettingsService = Settings(settings);
            return new SendHoursService(userSettingsService, new ExtendedLoggingService(userSettingsService));
        }

        public void Dispose()
        {
            Server.Dispose();
            Directory.Delete(Folder, true);
        }
    }
}
