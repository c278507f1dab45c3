// Stand-in for the tracker's web API, which can't be had here: serves trackerdata.json on
// 127.0.0.1 at the port given on the command line (5080 when none is given).
using System;
using System.IO;

namespace TracingApp.Stubs.TrackerApi
{
    public class Program
    {
        public static void Main(string[] args)
        {
            var port = args.Length > 0 ? int.Parse(args[0]) : 5080;
            using (var server = new TrackerApiServer(port, Path.Combine(AppContext.BaseDirectory, "trackerdata.json")))
            {
                Console.WriteLine($"Tracker API stand-in on http://127.0.0.1:{port}/ - press Enter to stop.");
                Console.ReadLine();
            }
        }
    }
}
