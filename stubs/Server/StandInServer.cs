// Stands in for the game's servers (game API, patch file host, chat) on 127.0.0.1.
// One HTTP port answers the game API under /v4/ and serves the patch folder on every other path;
// a second port takes the chat over TCP. A game's server is not rebuilt: this only lets the client run.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace StandIn
{
    public class StandInServer
    {
        public int httpPort { get; private set; }
        public int chatPort { get; private set; }
        /// <summary>Game server base URI (ReefSettings.__devServerUri).</summary>
        public string serverUri { get { return "http://127.0.0.1:" + httpPort; } }
        /// <summary>Patch server base URI (ReefSettings.__devPatchServerUri).</summary>
        public string patchServerUri { get { return serverUri; } }
        /// <summary>The chat address handed out as chat_url by init/initGameInfo.php.</summary>
        public string chatUrl { get { return "127.0.0.1:" + chatPort; } }

        public readonly GameApi api;
        public readonly ChatServer chat;
        public List<ApiRequest> requests { get { return api.requests; } }
        public List<IssuedAccount> accounts { get { return api.accounts; } }

        readonly string patchFolder;
        internal readonly string dbFolder;
        HttpListener listener;

        StandInServer(string patchFolder, string dbFolder, string repliesFolder)
        {
            this.patchFolder = patchFolder;
            this.dbFolder = dbFolder;
            chat = new ChatServer();
            api = new GameApi(repliesFolder, this);
        }

        /// <summary>
        /// Starts the stand-in. Port 0 picks a free loopback port. Folders left null default to the
        /// patch/ and replies/ folders copied beside this assembly and to the project's src/DB.
        /// </summary>
        public static StandInServer Start(string patchFolder = null, string dbFolder = null, int httpPort = 0, int chatPort = 0, string repliesFolder = null)
        {
            string home = AppContext.BaseDirectory;
            var server = new StandInServer(patchFolder ?? Path.Combine(home, "patch"), dbFolder ?? FindSrcDb(home),
                repliesFolder ?? Path.Combine(home, "replies"));
            server.chatPort = server.chat.Start(chatPort);
            server.StartHttp(httpPort);
            return server;
        }

        public void Stop()
        {
            chat.Stop();
            try { listener.Close(); } catch (ObjectDisposedException) { }
        }

        static string FindSrcDb(string from)
        {
            for (var dir = new DirectoryInfo(from); dir != null; dir = dir.Parent)
            {
                string db = Path.Combine(dir.FullName, "src", "DB");
                if (Directory.Exists(db)) return db;
            }
            return Path.Combine(from, "DB");
        }

        static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        void StartHttp(int port)
        {
            for (int tries = 0; ; ++tries)
            {
                int p = port != 0 ? port : FreePort();
                listener = new HttpListener();
                listener.Prefixes.Add("http://127.0.0.1:" + p + "/");
                try { listener.Start(); httpPort = p; break; }
                catch (HttpListenerException) { listener.Close(); if (port != 0 || tries > 5) throw; }
            }
            var l = listener;
            Task.Run(async () =>
            {
                while (l.IsListening)
                {
                    HttpListenerContext ctx;
                    try { ctx = await l.GetContextAsync(); }
                    catch (Exception) { return; }
                    _ = Task.Run(() => Serve(ctx));
                }
            });
        }

        void Serve(HttpListenerContext ctx)
        {
            try
            {
                string path = Uri.UnescapeDataString(ctx.Request.Url.AbsolutePath).TrimStart('/');
                byte[] body;
                if (path.StartsWith("v4/"))
                {
                    body = Encoding.UTF8.GetBytes(api.Handle(path.Substring(3), ctx.Request.Url.Query));
                    ctx.Response.ContentType = "application/json; charset=utf-8";
                }
                else
                {
                    string file = PatchFile(path);
                    if (file == null)
                    {
                        ctx.Response.StatusCode = 404;
                        ctx.Response.Close();
                        return;
                    }
                    body = File.ReadAllBytes(file);
                    ctx.Response.ContentType = "application/octet-stream";
                }
                ctx.Response.ContentLength64 = body.Length;
                ctx.Response.OutputStream.Write(body, 0, body.Length);
                ctx.Response.Close();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("stand-in server: " + e);
                try { ctx.Response.StatusCode = 500; ctx.Response.Close(); } catch (Exception) { }
            }
        }

        /// <summary>
        /// Maps a patch path onto a file: anything under a "DB" segment comes from the data folder
        /// (src/DB); the rest from the patch folder. The platform segment the client asks for
        /// (Utility.GetRuntimePlatformName) falls back to the patch folder's one platform folder,
        /// the folder holding a manifest named as itself.
        /// </summary>
        string PatchFile(string path)
        {
            var parts = new List<string>(path.Split('/'));
            int db = parts.LastIndexOf("DB");
            string file;
            if (db >= 0)
                file = Path.Combine(dbFolder, string.Join("/", parts.GetRange(db + 1, parts.Count - db - 1)));
            else
            {
                file = Path.Combine(patchFolder, path);
                if (!File.Exists(file) && parts.Count > 1 && !Directory.Exists(Path.Combine(patchFolder, parts[0])))
                {
                    string platform = PlatformFolder();
                    if (platform != null)
                    {
                        if (parts.Count == 2 && parts[1] == parts[0]) parts[1] = platform;
                        parts[0] = platform;
                        file = Path.Combine(patchFolder, string.Join("/", parts));
                    }
                }
            }
            return File.Exists(file) ? file : null;
        }

        string PlatformFolder()
        {
            if (!Directory.Exists(patchFolder)) return null;
            foreach (var dir in Directory.GetDirectories(patchFolder))
                if (File.Exists(Path.Combine(dir, Path.GetFileName(dir)))) return Path.GetFileName(dir);
            return null;
        }

        /// <summary>Server [httpPort] [chatPort] [patchFolder] [dbFolder]; runs until killed.</summary>
        public static void Main(string[] args)
        {
            int http = args.Length > 0 ? int.Parse(args[0]) : 0;
            int chatP = args.Length > 1 ? int.Parse(args[1]) : 0;
            string patch = args.Length > 2 && args[2] != "" ? args[2] : null, db = args.Length > 3 ? args[3] : null;
            var server = Start(patch, db, http, chatP);
            Console.WriteLine("game api and patch files: {0}  chat: {1}", server.serverUri, server.chatUrl);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
