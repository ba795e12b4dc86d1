// Stand-in for the game's web server: answers each path the game posts to from what was posted to it, on 127.0.0.1.
// State is kept in memory and, when a state file is given, written there after each change so a later run finds it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;

namespace GameServerStandIn
{
    public class GameServer : IDisposable
    {
        class State
        {
            public List<Dictionary<string, string>> Users { get; set; } = new List<Dictionary<string, string>>();
            public List<Dictionary<string, string>> Rankings { get; set; } = new List<Dictionary<string, string>>();
            public List<Dictionary<string, string>> Histories { get; set; } = new List<Dictionary<string, string>>();
        }

        readonly HttpListener listener = new HttpListener();
        readonly string stateFile;
        readonly JsonObject data;
        readonly object gate = new object();
        State state = new State();

        public GameServer(int port = 0, string stateFile = null, string dataFile = null)
        {
            this.stateFile = stateFile;
            data = JsonNode.Parse(File.ReadAllText(dataFile ?? Path.Combine(AppContext.BaseDirectory, "data.json"))).AsObject();
            if (stateFile != null && File.Exists(stateFile)) state = JsonSerializer.Deserialize<State>(File.ReadAllText(stateFile));
            if (port == 0)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            Url = "http://127.0.0.1:" + port;
            listener.Prefixes.Add(Url + "/");
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public string Url { get; private set; }

        /// <summary>Every history row posted (common, stage play, continue, daily and install), with the path it came to.</summary>
        public IReadOnlyList<Dictionary<string, string>> Histories { get { lock (gate) return state.Histories.ToList(); } }

        public void Dispose() { listener.Close(); }

        void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); } catch (Exception) { return; }
                string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                var form = body.Split('&', StringSplitOptions.RemoveEmptyEntries).Select(p => p.Split('=', 2))
                    .ToDictionary(p => WebUtility.UrlDecode(p[0]), p => p.Length > 1 ? WebUtility.UrlDecode(p[1]) : string.Empty);
                JsonObject answer;
                lock (gate)
                {
                    answer = Answer(context.Request.Url.AbsolutePath, form);
                    if (answer != null && stateFile != null) File.WriteAllText(stateFile, JsonSerializer.Serialize(state));
                }
                byte[] bytes = Encoding.UTF8.GetBytes(answer == null ? "not found" : answer.ToJsonString());
                context.Response.StatusCode = answer == null ? 404 : 200;
                context.Response.ContentType = answer == null ? "text/plain" : "application/json";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        static JsonObject Ok(string name = null, JsonNode value = null)
        {
            var o = new JsonObject { ["status"] = true, ["eof"] = true };
            if (name != null) o[name] = value;
            return o;
        }

        static int? Int(Dictionary<string, string> row, string key)
        {
            string v;
            int i;
            return row.TryGetValue(key, out v) && int.TryParse(v, out i) ? i : (int?)null;
        }

        static string Get(Dictionary<string, string> row, string key) { string v; return row.TryGetValue(key, out v) ? v : null; }

        JsonObject UserAnswer(Dictionary<string, string> user)
        {
            if (user == null) return new JsonObject { ["status"] = false, ["eof"] = true };
            JsonObject o = Ok();
            o["generateId"] = user["generateId"];
            o["userId"] = int.Parse(user["userId"]);
            return o;
        }

        Dictionary<string, string> Ranking(string generateId) { return state.Rankings.FirstOrDefault(r => r["generateId"] == generateId); }

        JsonObject RankingList(string field)
        {
            var list = new JsonArray();
            foreach (var r in state.Rankings.OrderByDescending(r => Int(r, field) ?? 0))
            {
                var row = new JsonObject { ["generateId"] = r["generateId"], ["countryCode"] = Get(r, "countryCode"), ["userName"] = Get(r, "userName") };
                foreach (string f in new[] { "score", "daily", "total", "int01", "int02", "int03" }) row[f] = Int(r, f);
                row["updateDatetime"] = r["updateDatetime"];
                list.Add(row);
            }
            return Ok("list", list);
        }

        JsonObject Answer(string path, Dictionary<string, string> form)
        {
            string[] parts = path.Trim('/').Split('/');
            string action = parts.Length >= 2 ? parts[parts.Length - 2] + "/" + parts[parts.Length - 1] : path;
            string generateId = Get(form, "generateId") ?? Get(form, "generate_id");
            Dictionary<string, string> user = state.Users.FirstOrDefault(u => u["generateId"] == generateId);
            Dictionary<string, string> ranking;
            switch (action)
            {
                case "user/register":
                    user = new Dictionary<string, string>(form) { ["generateId"] = Guid.NewGuid().ToString("N"), ["userId"] = (state.Users.Count + 1).ToString() };
                    state.Users.Add(user);
                    return UserAnswer(user);
                case "user/login":
                    return UserAnswer(user);
                case "user/updateUserName":
                    if (user != null) user["userName"] = Get(form, "userName");
                    return UserAnswer(user);
                case string update when update.StartsWith("user/updateInt"):
                    string key = "int" + update.Substring("user/updateInt".Length);
                    if (user != null) user[key] = Get(form, key);
                    return UserAnswer(user);
                case "main/loadMain":
                    var ids = (Get(form, "id") ?? string.Empty).Split('_', StringSplitOptions.RemoveEmptyEntries);
                    return Ok("data", new JsonArray(data["main"].AsArray().Where(r => ids.Length == 0 || ids.Contains(r["id"].ToString())).Select(r => r.DeepClone()).ToArray()));
                case "dialog/loadDialog":
                    return Ok("list", data["dialogs"].DeepClone());
                case "history/insertCommonHistory":
                case "history/addStageHistoryPlay":
                case "history/updateStageHistoryContinue":
                case "history/updateUserDailyHistory":
                case "user/insert_install_info":
                    state.Histories.Add(new Dictionary<string, string>(form) { ["path"] = action });
                    return Ok();
                case "ranking/replaceRanking":
                    if (generateId == null) return Ok();
                    state.Rankings.Remove(Ranking(generateId));
                    state.Rankings.Add(new Dictionary<string, string>
                    {
                        ["generateId"] = generateId, ["countryCode"] = Get(form, "country_code"), ["userName"] = Get(form, "user_name"),
                        ["score"] = Get(form, "score"), ["daily"] = Get(form, "daily"), ["total"] = Get(form, "total"),
                        ["int01"] = Get(form, "int01"), ["int02"] = Get(form, "int02"), ["int03"] = Get(form, "int03"),
                        ["updateDatetime"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                    });
                    return Ok();
                case "ranking/updateScore":
                case "ranking/updateTotal":
                case "ranking/updateRankingName":
                    ranking = Ranking(generateId);
                    string field = action == "ranking/updateRankingName" ? "userName" : action == "ranking/updateScore" ? "score" : "total";
                    if (ranking != null) ranking[field] = Get(form, field);
                    return Ok();
                case "ranking/loadRankingHigh":
                    return RankingList("score");
                case "ranking/loadRankingTotal":
                    return RankingList("total");
                case "ranking/loadRankingInt01":
                    return RankingList("int01");
                case "loadHistoryCommon/loadHistoryCommonUserData":
                case "loadHistoryCommon/loadHistoryCommonAllData":
                    bool own = action.EndsWith("UserData");
                    var rows = state.Histories.Where(h => h["path"] == "history/insertCommonHistory" && Get(h, "type") == "1"
                        && Get(h, "int01") == Get(form, "stageNum") && (!own || Get(h, "string01") == generateId)).ToList();
                    var list = new JsonArray();
                    if (rows.Count > 0)
                        list.Add(new JsonObject
                        {
                            ["avgScore"] = (int)Math.Round(rows.Average(h => Int(h, "int03") ?? 0)),
                            ["failureRate"] = (int)Math.Round(rows.Count(h => Get(h, "int02") == "1") * 100.0 / rows.Count),
                        });
                    return Ok("list", list);
            }
            return null;
        }
    }
}
