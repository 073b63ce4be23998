// Stand-in for the game's server (login, user info, save/load, posts, bug reports, receipts), kept in memory on 127.0.0.1.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;

namespace GameServer
{
    public static class StandInServer
    {
        class User
        {
            public int id;
            public string uuid, nickName, token;
            public string saveTime;
            public Dictionary<string, string> save;   // gameData, shopData, collectData, misstionData
            public List<Dictionary<string, object>> posts = new List<Dictionary<string, object>>();
            public Dictionary<string, string> receipts = new Dictionary<string, string>();   // receipt -> product id
        }

        static readonly object s_lock = new object();
        static HttpListener s_listener;
        static string s_url;
        static List<User> s_users = new List<User>();
        static List<Dictionary<string, string>> s_bugs = new List<Dictionary<string, string>>();
        static long s_nextPostID = 1;
        // Test answers: path -> the body its next request gets instead of the stand-in's own.
        static Dictionary<string, string> s_scripted = new Dictionary<string, string>();

        static readonly string[] SaveKeys = { "gameData", "shopData", "collectData", "misstionData" };

        /// <summary>The product a user's receipt was recorded for; null when it was not.</summary>
        public static string ProductOfReceipt(long gameUserID, string receipt)
        {
            lock (s_lock)
            {
                User user = s_users.Find(u => u.id == gameUserID);
                return user != null ? user.receipts.GetValueOrDefault(receipt) : null;
            }
        }

        /// <summary>Starts on a free port with empty data; returns e.g. "http://127.0.0.1:5123".</summary>
        public static string Start()
        {
            lock (s_lock)
            {
                if (s_listener != null)
                    return s_url;
                s_users.Clear(); s_bugs.Clear(); s_scripted.Clear();
                s_nextPostID = 1;
                while (s_listener == null)
                {
                    var probe = new TcpListener(IPAddress.Loopback, 0);
                    probe.Start();
                    int port = ((IPEndPoint)probe.LocalEndpoint).Port;
                    probe.Stop();
                    var listener = new HttpListener();
                    listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
                    try { listener.Start(); }
                    catch (HttpListenerException) { listener.Close(); continue; }   // port taken meanwhile
                    s_listener = listener;
                    s_url = "http://127.0.0.1:" + port;
                }
                var thread = new Thread(Loop) { IsBackground = true, Name = "StandInServer" };
                thread.Start(s_listener);
                return s_url;
            }
        }

        /// <summary>For tests: the next request to this path (e.g. "/user/loadData") gets this body, status 200.</summary>
        public static void AnswerNext(string path, string body)
        {
            lock (s_lock)
                s_scripted[path] = body;
        }

        public static void Stop()
        {
            lock (s_lock)
            {
                if (s_listener == null)
                    return;
                s_listener.Close();
                s_listener = null;
                s_url = null;
            }
        }

        static void Loop(object state)
        {
            var listener = (HttpListener)state;
            while (true)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); }
                catch (Exception) { return; }   // closed by Stop
                Dictionary<string, object> answer = null;
                string scripted;
                lock (s_lock)
                    if (!s_scripted.Remove(ctx.Request.Url.AbsolutePath.TrimEnd('/'), out scripted))
                        answer = Answer(ctx.Request);
                byte[] body = Encoding.UTF8.GetBytes(scripted ?? (answer == null ? "{\"result\":404}" : JsonSerializer.Serialize(answer)));
                ctx.Response.StatusCode = scripted != null || answer != null ? 200 : 404;
                ctx.Response.ContentType = "application/json; charset=utf-8";
                try { ctx.Response.OutputStream.Write(body, 0, body.Length); ctx.Response.Close(); }
                catch (Exception) { }
            }
        }

        static string Now()
        {
            return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        }

        static Dictionary<string, object> Result(long result)
        {
            return new Dictionary<string, object> { { "result", result } };
        }

        static User FindUser(Dictionary<string, string> form)
        {
            int id;
            if (form.TryGetValue("GameUserID", out var s) && int.TryParse(s, out id))
                return s_users.Find(u => u.id == id);
            return null;
        }

        /// <summary>Result 0 is success, 100 an unknown user; null for an unknown path.</summary>
        static Dictionary<string, object> Answer(HttpListenerRequest request)
        {
            var form = ReadForm(request);
            string path = request.Url.AbsolutePath.TrimEnd('/');
            switch (path)
            {
                case "/user/login":
                {
                    string uuid = form.GetValueOrDefault("UUID", "");
                    if (uuid.Length == 0)
                        return Result(100);
                    User user = s_users.Find(u => u.uuid == uuid);
                    if (user == null)
                    {
                        user = new User { id = s_users.Count + 1, uuid = uuid, saveTime = Now() };
                        // A new user finds a welcome gift in the mailbox.
                        user.posts.Add(Post("Welcome gift", "gold", 10));
                        user.posts.Add(Post("Welcome seeds", "seed", 500));
                        s_users.Add(user);
                    }
                    user.nickName = form.GetValueOrDefault("nickName", "");
                    user.token = Guid.NewGuid().ToString("N");
                    var a = Result(0);
                    a["token"] = user.token;
                    a["GameUserID"] = user.id;
                    return a;
                }
                case "/user":
                {
                    string token = request.Headers["Authorization"] ?? "";
                    User user = s_users.Find(u => u.token == token);
                    if (user == null)
                        return Result(100);
                    var a = Result(0);
                    a["UserInfo"] = user.id;
                    a["nickName"] = user.nickName;
                    a["time"] = Now();
                    // Before any save this is the time the user was made.
                    a["saveTime"] = user.saveTime;
                    return a;
                }
                case "/user/saveData":
                {
                    User user = FindUser(form);
                    if (user == null)
                        return Result(100);
                    user.save = SaveKeys.ToDictionary(k => k, k => form.GetValueOrDefault(k, ""));
                    user.saveTime = Now();
                    var a = Result(0);
                    a["saveTime"] = user.saveTime;
                    return a;
                }
                case "/user/loadData":
                {
                    User user = FindUser(form);
                    if (user == null)
                        return Result(100);
                    if (user.save == null)
                        return Result(1);
                    var a = Result(0);
                    foreach (var k in SaveKeys)
                        a[k] = user.save[k];
                    a["saveTime"] = user.saveTime;
                    return a;
                }
                case "/post/info":
                {
                    User user = FindUser(form);
                    if (user == null)
                        return Result(100);
                    var a = Result(0);
                    a["postList"] = user.posts.ToList();
                    return a;
                }
                case "/post/receive":
                {
                    User user = FindUser(form);
                    if (user == null)
                        return Result(100);
                    var ids = form.GetValueOrDefault("postIDs", "").Split(',', StringSplitOptions.RemoveEmptyEntries)
                        .Select(s => long.TryParse(s, out var n) ? n : -1).ToHashSet();
                    var received = user.posts.Where(p => ids.Contains((long)p["postID"])).ToList();
                    user.posts.RemoveAll(received.Contains);
                    var a = Result(0);
                    a["receiveList"] = received;
                    return a;
                }
                case "/bug/add":
                {
                    string uuid = form.GetValueOrDefault("UUID", "");
                    if (s_users.Find(u => u.uuid == uuid) == null)
                        return Result(100);
                    // The same text from the same player again is a report already received.
                    if (s_bugs.Exists(r => r["UUID"] == uuid && r["dest"] == form.GetValueOrDefault("dest", "")))
                        return Result(1);
                    s_bugs.Add(form);
                    return Result(0);
                }
                case "/inapp/add":
                {
                    User user = FindUser(form);
                    if (user == null)
                        return Result(100);
                    user.receipts[form.GetValueOrDefault("receipt", "")] = form.GetValueOrDefault("productID", "");
                    return Result(0);
                }
            }
            return null;
        }

        static Dictionary<string, object> Post(string title, string rewardType, long amount)
        {
            return new Dictionary<string, object>
            {
                { "postID", s_nextPostID++ }, { "title", title }, { "rewardType", rewardType }, { "amount", amount }
            };
        }

        /// <summary>Fields of a url-encoded POST body (the client sends no others).</summary>
        static Dictionary<string, string> ReadForm(HttpListenerRequest request)
        {
            var form = new Dictionary<string, string>();
            if (!request.HasEntityBody)
                return form;
            string body;
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
                body = reader.ReadToEnd();
            foreach (string pair in body.Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = pair.IndexOf('=');
                string key = WebUtility.UrlDecode(eq < 0 ? pair : pair.Substring(0, eq));
                form[key] = eq < 0 ? "" : WebUtility.UrlDecode(pair.Substring(eq + 1));
            }
            return form;
        }
    }
}
