// Stand-in for the ad service: a local HTTP server answering from a JSON data file.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace StandIn
{
    public static class AdService
    {
        const string Png = "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAAC0lEQVR42mNgAAIAAAUAAen63NgAAAAASUVORK5CYII=";
        static HttpListener listener;
        static string host;

        public static string Start()
        {
            if (listener != null)
            {
                return host;
            }
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            host = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            HttpListener l = listener = new HttpListener();
            l.Prefixes.Add(host + "/");
            l.Start();
            Task.Run(async () =>
            {
                while (true)
                {
                    HttpListenerContext c = await l.GetContextAsync();
                    try
                    {
                        Answer(c.Request, c.Response);
                    }
                    catch (Exception)
                    {
                        c.Response.StatusCode = 500;
                    }
                    c.Response.Close();
                }
            });
            return host;
        }

        public static void Stop()
        {
            listener?.Close();
            listener = null;
        }

        static void Answer(HttpListenerRequest request, HttpListenerResponse response)
        {
            string path = request.Url.AbsolutePath;
            byte[] body;
            if (path.EndsWith(".png"))
            {
                response.ContentType = "image/png";
                body = Convert.FromBase64String(Png);
            }
            else
            {
                string file = Environment.GetEnvironmentVariable("ADSERVICE_DATA") ?? Path.Combine(AppContext.BaseDirectory, "adservice.json");
                JObject all = JObject.Parse(File.ReadAllText(file).Replace("{host}", host));
                string id = request.QueryString["gameId"];
                JToken data;
                switch (path.Trim('/'))
                {
                    case "GetSettings": data = all["settings"]; break;
                    case "GetGameById": data = all["games"].FirstOrDefault(g => (string)g["_id"] == id); break;
                    case "GetAllGames": data = new JArray(all["games"].Where(g => (string)g["_id"] != id)); break;
                    default: response.StatusCode = 404; return;
                }
                response.ContentType = "application/json";
                body = Encoding.UTF8.GetBytes(new JObject { ["status"] = data != null, ["data"] = data }.ToString(Formatting.None));
            }
            response.OutputStream.Write(body);
        }
    }
}
