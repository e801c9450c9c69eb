// Stand-in for the vessels data server (www.vessels.example), which cannot be reached from here.
// It serves the two requests the dashboard scripts make, from data/{code}.json (one JSON array of
// readings a vessel, oldest first), read again at each request:
//   GET /sdbs/getSadoDataDashBoard/{code}  the latest reading as {"sadodata": {"map": {...}}}
//   GET /{code}/ssr/navigation/24h/kml     a KML Document with one Placemark for each reading of the
//                                          24 hours before the latest one
// Anything else answers 404. It answers any Host, so that http_proxy=http://127.0.0.1:PORT points
// the scripts' own address at it. Usage: VesselsServer [port, 8080] [data folder, ./data]
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;

public static class VesselsServer
{
    public static void Main(string[] args)
    {
        var port = args.Length > 0 ? int.Parse(args[0]) : 8080;
        var data = Path.GetFullPath(args.Length > 1 ? args[1] : "data");
        Start(port, data);
        Console.WriteLine($"Vessels server stand-in on port {port}, readings from {data}");
        Thread.Sleep(Timeout.Infinite);
    }

    public static HttpListener Start(int port, string data)
    {
        var listener = new HttpListener();
        listener.Prefixes.Add($"http://*:{port}/");
        listener.Start();
        Task.Run(async () =>
        {
            while (listener.IsListening)
            {
                var context = await listener.GetContextAsync();
                string body;
                try
                {
                    body = Answer(context.Request.Url.AbsolutePath.Trim('/').Split('/'), data);
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine(e);
                    body = null;
                }
                context.Response.StatusCode = body == null ? 404 : 200;
                var bytes = Encoding.UTF8.GetBytes(body ?? "Not found");
                await context.Response.OutputStream.WriteAsync(bytes);
                context.Response.Close();
            }
        });
        return listener;
    }

    static string Answer(string[] path, string data)
    {
        var code = path.Length == 3 && path[0] == "sdbs" && path[1] == "getSadoDataDashBoard" ? path[2]
            : path.Length == 5 && string.Join("/", path.Skip(1)) == "ssr/navigation/24h/kml" ? path[0] : null;
        var file = Path.Combine(data, code + ".json");
        if (code == null || !File.Exists(file))
            return null;
        var readings = JArray.Parse(File.ReadAllText(file));
        return path.Length == 3 ? Reply(readings.Last).ToString() : Track(readings).ToString();
    }

    /// <summary>Each field of a reading, [value, unit], becomes an item; each group gets the reading's time.</summary>
    static JObject Reply(JToken reading)
    {
        var map = new JObject();
        foreach (var group in ((JObject)reading).Properties().Where(p => p.Value is JObject))
        {
            var items = new JObject();
            foreach (var field in ((JObject)group.Value).Properties())
                items[field.Name] = Item(field.Name, (string)field.Value[0], (string)field.Value[1]);
            items["Date_Time"] = Item("Date_Time", (string)reading["time"], "UTC");
            map[group.Name] = items;
        }
        return new JObject { ["sadodata"] = new JObject { ["map"] = map } };
    }

    static JObject Item(string key, string value, string uom) =>
        new JObject { ["key"] = key, ["vocURN"] = null, ["value"] = value, ["uom"] = uom };

    static XElement Track(JArray readings)
    {
        var latest = Time(readings.Last);
        return new XElement("Document", readings.Take(readings.Count - 1)
            .Where(r => latest - Time(r) <= TimeSpan.FromHours(24))
            .Select(r => new XElement("Placemark", new XElement("Point", new XElement("coordinates",
                FormattableString.Invariant($"{Degrees(r["navigation"]["lon"][0])},{Degrees(r["navigation"]["lat"][0])},0"))))));
    }

    static DateTime Time(JToken reading) => DateTime.Parse((string)reading["time"], CultureInfo.InvariantCulture);

    /// <summary>"42° 14' 24.5\" N" in decimal degrees; S and W are negative.</summary>
    static double Degrees(JToken text)
    {
        var parts = ((string)text).Split(' ');
        var degrees = parts.Take(3).Select((p, i) => double.Parse(p[..^1], CultureInfo.InvariantCulture) / Math.Pow(60, i)).Sum();
        return parts[3] == "S" || parts[3] == "W" ? -degrees : degrees;
    }
}
