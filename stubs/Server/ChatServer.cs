// Stands in for the game's chat server: TCP, each frame a 4-byte big-endian length then that many
// bytes of UTF-8 JSON whose values are strings. One channel: every logged-in user is in it.
// 0010 login -> 0011; 0012 find by nickname -> 0013 ("" when nobody has it); 0020 shout -> 0021 and
// 0040 normal -> 0040 to every logged-in user; 0030 whisper -> 0031 to the target's connections only.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

namespace StandIn
{
    public class ChatServer
    {
        class Session
        {
            public TcpClient socket;
            public NetworkStream stream;
            public string unum, nname;
        }

        readonly List<Session> sessions = new List<Session>();
        TcpListener listener;

        public int Start(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            var l = listener;
            Task.Run(async () =>
            {
                while (true)
                {
                    TcpClient socket;
                    try { socket = await l.AcceptTcpClientAsync(); }
                    catch (Exception) { return; }
                    var s = new Session { socket = socket, stream = socket.GetStream() };
                    lock (sessions) sessions.Add(s);
                    _ = Task.Run(() => Run(s));
                }
            });
            return ((IPEndPoint)listener.LocalEndpoint).Port;
        }

        public void Stop()
        {
            listener.Stop();
            lock (sessions)
            {
                foreach (var s in sessions) s.socket.Close();
                sessions.Clear();
            }
        }

        void Run(Session s)
        {
            try
            {
                var header = new byte[4];
                while (ReadFull(s.stream, header))
                {
                    int size = (header[0] << 24) | (header[1] << 16) | (header[2] << 8) | header[3];
                    var data = new byte[size];
                    if (!ReadFull(s.stream, data)) break;
                    Handle(s, JsonNode.Parse(Encoding.UTF8.GetString(data)).AsObject());
                }
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException || e is JsonException) { }
            lock (sessions) sessions.Remove(s);
            s.socket.Close();
        }

        static bool ReadFull(Stream stream, byte[] buffer)
        {
            for (int got = 0; got < buffer.Length;)
            {
                int n = stream.Read(buffer, got, buffer.Length - got);
                if (n <= 0) return false;
                got += n;
            }
            return true;
        }

        static string Get(JsonObject msg, string key)
        {
            var v = msg[key];
            return v == null ? "" : v.GetValue<string>();
        }

        void Handle(Session from, JsonObject msg)
        {
            string cmd = Get(msg, "cmd");
            switch (cmd)
            {
                case "0010":
                    from.unum = Get(msg, "_u_num");
                    from.nname = Get(msg, "_n_nm");
                    Send(from, new JsonObject { ["cmd"] = "0011", ["_u_num"] = from.unum, ["_n_nm"] = from.nname });
                    break;
                case "0012":
                    string name = Get(msg, "_n_nm");
                    Session found;
                    lock (sessions) found = sessions.Find(x => x.unum != null && x.nname == name);
                    Send(from, new JsonObject { ["cmd"] = "0013", ["_u_num"] = found == null ? "" : found.unum, ["_n_nm"] = name });
                    break;
                case "0020":
                case "0040":
                    var relay = new JsonObject { ["cmd"] = cmd == "0020" ? "0021" : "0040", ["_u_num"] = from.unum, ["_n_nm"] = from.nname, ["msg"] = Get(msg, "msg") };
                    foreach (var to in LoggedIn(null)) Send(to, relay);
                    break;
                case "0030":
                    string target = Get(msg, "_u_num_target");
                    var whisper = new JsonObject { ["cmd"] = "0031", ["_u_num"] = from.unum, ["_u_num_target"] = target, ["_n_nm"] = from.nname, ["msg"] = Get(msg, "msg") };
                    foreach (var to in LoggedIn(target)) Send(to, whisper);
                    break;
            }
        }

        List<Session> LoggedIn(string unum)
        {
            lock (sessions)
                return sessions.FindAll(x => x.unum != null && (unum == null || x.unum == unum));
        }

        static void Send(Session to, JsonObject msg)
        {
            byte[] data = Encoding.UTF8.GetBytes(msg.ToJsonString());
            var frame = new byte[4 + data.Length];
            frame[0] = (byte)(data.Length >> 24);
            frame[1] = (byte)(data.Length >> 16);
            frame[2] = (byte)(data.Length >> 8);
            frame[3] = (byte)data.Length;
            Buffer.BlockCopy(data, 0, frame, 4, data.Length);
            try
            {
                lock (to) to.stream.Write(frame, 0, frame.Length);
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException) { }
        }
    }
}
