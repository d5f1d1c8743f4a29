// A plain stand-in for the game's web server: the PHP scripts at the addresses in src/
// (get_myapp.php, get_localad.php, the Appwall scripts, Video.php and the RankingFile scripts).
// It is not the real server: a small HTTP server on a loopback port that answers by the
// script's file name, whatever its folder, from data.json and from what the game sends it.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;

namespace GameServer
{
    /// <summary>A stored player, with the fields that insert_user.php and update_user.php are sent.</summary>
    public record Player(int Id, string User, int Score, int TimeScore, int SumScore, int IdBall, int NumGoal,
        int ScoreDafe, int ScoreMove, int ScoreObject, int Cup, int Bundle, int Coin);

    public class Server
    {
        // The order of each ranking: get_rank_user, get_user_top and get_user_bottom rank by sumscore, as *_total.
        static readonly Dictionary<string, Func<Player, int>> Orders = new Dictionary<string, Func<Player, int>>
        {
            ["goal"] = p => p.Score, ["time"] = p => p.TimeScore, ["total"] = p => p.SumScore,
            ["rank"] = p => p.SumScore, ["user"] = p => p.SumScore,
            ["dafe"] = p => p.ScoreDafe, ["move"] = p => p.ScoreMove, ["object"] = p => p.ScoreObject,
        };
        static readonly byte[] BlankPng = MakePng(8, 8);

        readonly object gate = new object();
        readonly JsonObject data;            // MyApp, LocalAd and Apps, as in the data file
        readonly List<Player> players;
        readonly Dictionary<string, int> counts = new Dictionary<string, int>();
        HttpListener listener;
        string baseUrl;

        public Server(string dataFile = null)
        {
            dataFile ??= Path.Combine(Path.GetDirectoryName(typeof(Server).Assembly.Location), "GameServer", "data.json");
            data = JsonNode.Parse(File.ReadAllText(dataFile)).AsObject();
            players = data["Players"].Deserialize<List<Player>>(new JsonSerializerOptions { PropertyNameCaseInsensitive = true });
        }

        /// <summary>Listens on a free loopback port; returns the base url, e.g. http://127.0.0.1:12345</summary>
        public string Start()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            baseUrl = "http://127.0.0.1:" + port;
            listener = new HttpListener();
            listener.Prefixes.Add(baseUrl + "/");
            listener.Start();
            var l = listener;
            new Thread(() => Listen(l)) { IsBackground = true }.Start();
            return baseUrl;
        }

        public void Stop()
        {
            listener?.Close();
            listener = null;
        }

        /// <summary>Requests received by a script (its file name), or only those sent this id / userid.</summary>
        public int Count(string script, string id = null)
        {
            lock (gate) return counts.GetValueOrDefault(id == null ? script : script + "#" + id);
        }

        /// <summary>The stored player with this id, or null.</summary>
        public Player Find(int id)
        {
            lock (gate) return players.Find(p => p.Id == id);
        }

        void Listen(HttpListener l)
        {
            while (true)
            {
                HttpListenerContext c;
                try { c = l.GetContext(); }
                catch (Exception) { return; }   // stopped
                ThreadPool.QueueUserWorkItem(_ => Answer(c));
            }
        }

        void Answer(HttpListenerContext c)
        {
            try
            {
                string name = Path.GetFileName(c.Request.Url.AbsolutePath);
                byte[] body;
                // Every .png or .jpg path, in any folder, gets the same blank 8 x 8 PNG typed
                // image/png, even for a .jpg, where a real web server sends the image file stored
                // at that path.
                if (name.EndsWith(".png") || name.EndsWith(".jpg"))
                {
                    body = BlankPng;
                    c.Response.ContentType = "image/png";
                }
                else
                {
                    body = Encoding.UTF8.GetBytes(Reply(name, ReadForm(c.Request)));
                    c.Response.ContentType = "text/html; charset=utf-8";
                }
                c.Response.ContentLength64 = body.Length;
                c.Response.OutputStream.Write(body, 0, body.Length);
                c.Response.Close();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("GameServer: " + e.Message);
                try { c.Response.StatusCode = 500; c.Response.Close(); } catch (Exception) { }
            }
        }

        string Reply(string name, Dictionary<string, string> form)
        {
            lock (gate)
            {
                string id = form.GetValueOrDefault("id") ?? form.GetValueOrDefault("userid");
                counts[name] = counts.GetValueOrDefault(name) + 1;
                if (id != null) counts[name + "#" + id] = counts.GetValueOrDefault(name + "#" + id) + 1;

                switch (name)
                {
                    case "get_myapp.php":
                        return new JsonArray(data["MyApp"].DeepClone()).ToJsonString();
                    case "get_localad.php":
                        var ad = data["LocalAd"].DeepClone();
                        ad["Picture"] = Absolute((string)ad["Picture"]);
                        return new JsonArray(ad).ToJsonString();
                    case "get_appwall.php":
                        var apps = data["Apps"].DeepClone().AsArray();
                        foreach (var app in apps) app["UrlIcon"] = Absolute((string)app["UrlIcon"]);
                        return apps.ToJsonString();
                    case "set_AppwallClick.php":
                    case "set_AppwallInstall.php":
                    case "Video.php":
                        return "OK";
                    case "insert_user.php":
                        int newId = players.Count == 0 ? 1 : players.Max(p => p.Id) + 1;
                        players.Add(FromForm(newId, form, null));
                        return "[{\"MaxId\":" + newId + "}]";
                    case "update_user.php":
                        int at = players.FindIndex(p => p.Id == Number(form, "userid"));
                        if (at >= 0) players[at] = FromForm(players[at].Id, form, players[at]);
                        return "OK";
                    case "check_user.php":
                        return players.Exists(p => p.Id == Number(form, "id")) ? "YES" : "NO";
                }
                return Ranking(name, Number(form, "id")) ?? "<html><body>OK</body></html>";
            }
        }

        // fill_ranking_<order>.php: the first ten rows; get_<order>_user.php: [{"Rankuser": place}];
        // get_<order>_top.php / get_<order>_bottom.php: the row just above / below the player, or [].
        string Ranking(string name, int id)
        {
            if (!name.EndsWith(".php")) return null;
            string[] parts = name.Substring(0, name.Length - 4).Split('_');
            if (parts.Length != 3) return null;
            bool fill = parts[0] == "fill" && parts[1] == "ranking";
            string order = fill ? parts[2] : parts[1], what = fill ? "fill" : parts[2];
            if (!(fill || parts[0] == "get") || !Orders.ContainsKey(order)) return null;

            var list = players.OrderByDescending(Orders[order]).ThenBy(p => p.Id).ToList();
            int place = list.FindIndex(p => p.Id == id);
            bool challenge = order == "dafe" || order == "move" || order == "object";
            IEnumerable<Player> rows;
            switch (what)
            {
                case "fill": rows = list.Take(10); break;
                case "top": rows = list.Where((p, i) => place > 0 && i == place - 1); break;
                case "bottom": rows = list.Where((p, i) => place >= 0 && i == place + 1); break;
                case "user":
                    return place < 0 ? "[]" : "[{\"Rankuser\":" + (place + 1) + "}]";
                default: return null;
            }
            return JsonSerializer.Serialize(rows.Select(p => challenge
                ? (object)new { Username = p.User, Dafe = p.ScoreDafe, Move = p.ScoreMove, Objects = p.ScoreObject }
                : new { Username = p.User, Score = p.Score, Time = p.TimeScore, SumScore = p.SumScore, IdBall = p.IdBall }).ToList());
        }

        string Absolute(string url) => url != null && url.StartsWith("/") ? baseUrl + url : url;

        static int Number(Dictionary<string, string> form, string key) =>
            int.TryParse(form.GetValueOrDefault(key), out int n) ? n : 0;

        static Player FromForm(int id, Dictionary<string, string> f, Player old)
        {
            old ??= new Player(id, "", 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0);
            int N(string key, int was) => int.TryParse(f.GetValueOrDefault(key), out int n) ? n : was;
            return new Player(id, f.GetValueOrDefault("user") ?? old.User, N("score", old.Score), N("timescore", old.TimeScore),
                N("sumscore", old.SumScore), N("idball", old.IdBall), N("numgoal", old.NumGoal), N("scoreDafe", old.ScoreDafe),
                N("scoreMove", old.ScoreMove), N("scoreObject", old.ScoreObject), N("cup", old.Cup), N("bundle", old.Bundle),
                N("coin", old.Coin));
        }

        // The query string and an application/x-www-form-urlencoded body (what a WWWForm of text fields sends).
        static Dictionary<string, string> ReadForm(HttpListenerRequest r)
        {
            string text = r.Url.Query.TrimStart('?');
            if (r.HasEntityBody)
                using (var s = new StreamReader(r.InputStream, Encoding.UTF8)) text += "&" + s.ReadToEnd();
            var form = new Dictionary<string, string>();
            foreach (string pair in text.Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = pair.IndexOf('=');
                if (eq > 0) form[WebUtility.UrlDecode(pair.Substring(0, eq))] = WebUtility.UrlDecode(pair.Substring(eq + 1));
            }
            return form;
        }

        // A blank (white) RGBA PNG of w x h pixels.
        static byte[] MakePng(int w, int h)
        {
            var raw = new byte[h * (1 + 4 * w)];
            for (int i = 0; i < raw.Length; i++) raw[i] = (byte)(i % (1 + 4 * w) == 0 ? 0 : 255);   // filter 0, then pixels
            var packed = new MemoryStream();
            using (var z = new ZLibStream(packed, CompressionLevel.Optimal, true)) z.Write(raw, 0, raw.Length);
            var header = new byte[13];
            BinaryPrimitives.WriteInt32BigEndian(header, w);
            BinaryPrimitives.WriteInt32BigEndian(header.AsSpan(4), h);
            header[8] = 8;   // bit depth
            header[9] = 6;   // colour type RGBA
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", packed.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void Chunk(Stream s, string type, byte[] content)
        {
            byte[] typed = Encoding.ASCII.GetBytes(type).Concat(content).ToArray();
            var number = new byte[4];
            BinaryPrimitives.WriteInt32BigEndian(number, content.Length);
            s.Write(number, 0, 4);
            s.Write(typed, 0, typed.Length);
            uint crc = 0xFFFFFFFF;
            foreach (byte b in typed)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            BinaryPrimitives.WriteUInt32BigEndian(number, ~crc);
            s.Write(number, 0, 4);
        }
    }
}
