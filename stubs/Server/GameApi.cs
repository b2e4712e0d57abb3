// Stands in for the game's API server (GET /v4/<target>?<params>, JSON replies).
// Every reply carries "result" and "utime" and every scalar is a JSON string, as the client parses them.
// The body of a reply comes from the plain file replies/<target>.json (".php" left out); a string
// "{key}" or "{key:default}" in it takes the request's parameter "key", else the account's field
// "key", else "now"/"now+N" (unix seconds) or "chat_url", else the default ("{N-key}": N less it); "{last.key:default}"
// takes the value the account last sent as "key", this request included (e.g. the party members
// of setPartyInfo); a list entry with a placeholder that nothing fills (or, marked "{key?}",
// that fills with "" or "0") is left out. A key "x_{key}" takes the request's "key" too (a later
// key replaces an earlier one of the same name). A target without a file answers the envelope only.
// The login targets work on the accounts this stand-in issued; a deleted account gets 7301 on every target.
// A few values are the stand-in's own pick (Picked): a new rune's or drawn item's number, the rune a crack
// or take-off names, a hero's worn runes; each account keeps the runes its replies handed (rune_info) and what
// the player did (Keep): the opening battle's hero, the tutorial step, the tower floor, each expedition party's mission.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

namespace StandIn
{
    /// <summary>A request as received: the target without its leading "/" and the decoded query.</summary>
    public class ApiRequest
    {
        public string target;
        public Dictionary<string, string> query = new Dictionary<string, string>();

        public string this[string key] { get { string v; return query.TryGetValue(key, out v) ? v : null; } }
    }

    /// <summary>An account issued by addUserInfo.php. uStatus "1" is active, "0" blocked.</summary>
    public class IssuedAccount
    {
        public string unum, id, pw, nname, gname = "", utype = "P", uicon = "1", ustatus = "1";
        public string googleId = "", gameCenterId = "";
        /// <summary>The takeover key's pw that setAccountReset issued (with the account's id), kept beside its own pw.</summary>
        public string keyPw = "";
        public bool deleted;
        /// <summary>The runes the replies handed this account: rune_num -> { rune_no, char_no worn by, rune_idx }.</summary>
        public readonly Dictionary<string, string[]> runes = new Dictionary<string, string[]>();
        /// <summary>The last value this account sent under each parameter name.</summary>
        public readonly Dictionary<string, string> sent = new Dictionary<string, string>();
        /// <summary>What the player did (Keep): the opening battle's hero, the tutorial step, the tower floor.</summary>
        public string hero;
        public int beginner, floor = 1;
        /// <summary>The mission each expedition party went on (Keep): expedition_no -> mission_no.</summary>
        public readonly Dictionary<string, string> missions = new Dictionary<string, string>();

        public string Field(string key)
        {
            switch (key)
            {
                case "u_num": return unum;
                case "id": return id;
                case "pw": return pw;
                case "own_pw": return pw; // the account's own, where the request sent the takeover key's
                case "key_pw": return keyPw;
                case "n_nm": return nname;
                case "g_nm": return gname;
                case "u_type": return utype;
                case "u_icon": return uicon;
                case "u_status": return ustatus;
                case "hero": return hero;
                case "beginner_quest_no": return beginner.ToString();
                case "top_num": return floor.ToString();
                default: return null;
            }
        }
    }

    public class GameApi
    {
        public readonly List<ApiRequest> requests = new List<ApiRequest>();
        public readonly List<IssuedAccount> accounts = new List<IssuedAccount>();
        /// <summary>getUserInfo and addUserInfo answer 505 when c_ver is below this version.</summary>
        public string minVersion = "0";
        /// <summary>Targets (with ".php") that answer this error code instead of their reply, as a test sets them.</summary>
        public readonly Dictionary<string, string> errors = new Dictionary<string, string>();
        /// <summary>Targets (with ".php") that answer this reply (a reply file's text) instead of their file, as a test sets them.</summary>
        public readonly Dictionary<string, string> replies = new Dictionary<string, string>();

        readonly string repliesFolder;
        readonly StandInServer server;
        readonly Random random = new Random();
        int nextUnum = 100001;
        /// <summary>The numbers of new runes (setRuneMake) and drawn items (setBuyShopGacha).</summary>
        int nextNum = 30000;

        public GameApi(string repliesFolder, StandInServer server)
        {
            this.repliesFolder = repliesFolder;
            this.server = server;
        }

        /// <summary>The requests received for a target (".php" may be left out), oldest first.</summary>
        public List<ApiRequest> Received(string target)
        {
            lock (requests)
                return requests.FindAll(r => r.target == target || r.target == target + ".php");
        }

        public IssuedAccount Account(string unum)
        {
            lock (accounts)
                return accounts.Find(a => a.unum == unum);
        }

        public string Handle(string target, string query)
        {
            var req = new ApiRequest { target = target.TrimStart('/') };
            foreach (var pair in query.TrimStart('?').Split('&'))
            {
                if (pair.Length == 0) continue;
                int eq = pair.IndexOf('=');
                string k = Unescape(eq < 0 ? pair : pair.Substring(0, eq));
                req.query[k] = eq < 0 ? "" : Unescape(pair.Substring(eq + 1));
            }
            lock (requests) requests.Add(req);

            IssuedAccount account = null;
            string error;
            lock (errors) errors.TryGetValue(req.target, out error);
            if (error == null) lock (accounts) error = Login(req, out account);
            if (error != null)
                return "{\"result\":\"false\",\"error\":\"" + error + "\",\"message\":\"\"}";
            if (account == null && req["u_num"] != null)
                account = Account(req["u_num"]);
            if (account != null)
                lock (account.sent)
                    foreach (var kv in req.query) account.sent[kv.Key] = kv.Value;
            return Reply(req, account);
        }

        static string Unescape(string s)
        {
            return Uri.UnescapeDataString(s.Replace('+', ' '));
        }

        /// <summary>
        /// The account targets: finds or changes the account the request names; returns an error
        /// code, or null to answer from the reply file with that account.
        /// </summary>
        string Login(ApiRequest req, out IssuedAccount account)
        {
            account = null;
            switch (req.target)
            {
                case "login_new/getUserInfo.php":
                    if (OldVersion(req)) return "505";
                    account = accounts.Find(a => a.id == req["id"] && a.pw == req["pw"]);
                    if (account == null) return "506";
                    if (account.deleted) return "7301";
                    if (account.ustatus == "0") return "7303";
                    return null;
                case "login_new/addUserInfo.php":
                    if (OldVersion(req)) return "505";
                    if (string.IsNullOrEmpty(req["n_nm"])) return "501";
                    if (accounts.Exists(a => !a.deleted && a.nname == req["n_nm"])) return "7101";
                    account = new IssuedAccount
                    {
                        unum = (nextUnum++).ToString(), id = NewCode(10), pw = NewCode(8),
                        nname = req["n_nm"], utype = req["u_type"] ?? "P"
                    };
                    accounts.Add(account);
                    return null;
                case "login_new/getAccount.php":
                    switch (req["u_type"])
                    {
                        case "G": account = accounts.Find(a => a.googleId != "" && a.googleId == req["google_id"]); break;
                        case "I": account = accounts.Find(a => a.gameCenterId != "" && a.gameCenterId == req["game_center_id"]); break;
                        // the account's id with its own pw or with the takeover key's
                        default: account = accounts.Find(a => a.id == req["id"] && (a.pw == req["pw"] || a.keyPw != "" && a.keyPw == req["pw"])); break;
                    }
                    return account == null ? "506" : account.deleted ? "7301" : null;
            }
            var named = accounts.Find(a => a.unum == req["u_num"]);
            if (named != null && named.deleted) return "7301";
            if (!req.target.StartsWith("login_new/")) return null;
            account = named;
            if (account == null) return "506";
            switch (req.target)
            {
                case "login_new/setAccount.php":
                    account.utype = req["u_type"] ?? account.utype;
                    account.googleId = req["google_id"] ?? account.googleId;
                    account.gameCenterId = req["game_center_id"] ?? account.gameCenterId;
                    break;
                case "login_new/setAccountReset.php":
                    // a new key each time; the account's own pw stays, so this device still logs in
                    account.keyPw = NewCode(8);
                    break;
                case "login_new/setUserInfo.php":
                    var other = req["n_nm"] == null ? null : accounts.Find(a => !a.deleted && a.nname == req["n_nm"]);
                    if (other != null && other != account) return "7101";
                    account.utype = req["u_type"] ?? account.utype;
                    account.nname = req["n_nm"] ?? account.nname;
                    account.gname = req["g_nm"] ?? account.gname;
                    account.uicon = req["u_icon"] ?? account.uicon;
                    break;
                case "login_new/disUserInfo.php":
                    account.deleted = true;
                    break;
            }
            return null;
        }

        bool OldVersion(ApiRequest req)
        {
            Version have, need;
            return Version.TryParse(Pad(req["c_ver"]), out have) && Version.TryParse(Pad(minVersion), out need) && have < need;
        }

        static string Pad(string v)
        {
            return v != null && v.IndexOf('.') < 0 ? v + ".0" : v;
        }

        string NewCode(int length)
        {
            const string chars = "ABCDEFGHJKLMNPQRSTUVWXYZ23456789";
            var sb = new StringBuilder();
            lock (random)
                for (int i = 0; i < length; ++i) sb.Append(chars[random.Next(chars.Length)]);
            return sb.ToString();
        }

        string Reply(ApiRequest req, IssuedAccount account)
        {
            string file = Path.Combine(repliesFolder, Regex.Replace(req.target, @"\.php$", "") + ".json");
            string text;
            lock (replies) replies.TryGetValue(req.target, out text);
            if (text == null && File.Exists(file)) text = File.ReadAllText(file);
            JsonObject body = text != null ? JsonNode.Parse(text).AsObject() : new JsonObject();
            if (account != null) Keep(req, account);
            var picked = account == null ? new Dictionary<string, string>() : Picked(req, account);
            var reply = (JsonObject)Fill(body, req, account, picked, false);
            if (account != null) KeepRunes(reply, account);
            reply["result"] = "true";
            reply["utime"] = Now().ToString();
            return reply.ToJsonString(new JsonSerializerOptions { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping });
        }

        /// <summary>
        /// The account keeps what the player did: the hero the opening battle's card request (start_step 3) sends as
        /// char_no, the tutorial step one on per setBeginner, the tower floor one on per floor won (status 2), the
        /// mission an expedition party (expedition_no) starts on.
        /// </summary>
        static void Keep(ApiRequest req, IssuedAccount account)
        {
            lock (account)
                switch (req.target)
                {
                    case "init/setGameInfo.php":
                        if (req["start_step"] == "3") account.hero = req["char_no"];
                        break;
                    case "quest/setBeginner.php":
                        account.beginner++;
                        break;
                    case "titan_top/setTitanTopEnd.php":
                        if (req["status"] == "2") account.floor++;
                        break;
                    case "expedition/setExpeditionStart.php":
                        account.missions[req["expedition_no"]] = req["mission_no"];
                        break;
                }
        }

        /// <summary>
        /// The values the stand-in picks for a reply, beside the request's and the account's: a new rune's
        /// number (make); the account's rune of the rune_no sent that no hero wears (crack); the rune that
        /// comes off the hero's rune_idx sent (take-off, or put-on of another there) and the runes the hero
        /// then wears (worn_0..2); the numbers of the items a gacha draws, as many as the "count" of its row
        /// in the gacha list reply (draw_1..n); the opening battle's card of the hero picked (card_no, card_num); the
        /// mission of the expedition party that ends (mission_no).
        /// </summary>
        Dictionary<string, string> Picked(ApiRequest req, IssuedAccount account)
        {
            var picked = new Dictionary<string, string>();
            switch (req.target)
            {
                case "rune/setRuneMake.php":
                    picked["rune_num"] = NextNum();
                    break;
                case "rune/setRuneCrack.php":
                    lock (account.runes)
                        foreach (var r in account.runes)
                            if (r.Value[0] == req["rune_no"] && r.Value[1] == "") { picked["rune_num"] = r.Key; break; }
                    break;
                case "rune/setRunePutOn.php":
                case "rune/setRuneTakeOff.php":
                    lock (account.runes)
                    {
                        foreach (var r in account.runes)
                            if (r.Value[1] == req["char_no"] && r.Value[2] == req["rune_idx"] && r.Key != req["rune_num"])
                            {
                                r.Value[1] = r.Value[2] = "";
                                if (req["rune_num"] == null) { picked["rune_num"] = r.Key; picked["rune_no"] = r.Value[0]; }
                            }
                        string[] on;
                        if (req["rune_num"] != null)
                        {
                            if (!account.runes.TryGetValue(req["rune_num"], out on)) account.runes[req["rune_num"]] = on = new[] { null, "", "" };
                            on[1] = req["char_no"];
                            on[2] = req["rune_idx"];
                            if (on[0] != null) picked["rune_no"] = on[0];
                        }
                        foreach (var r in account.runes)
                            if (r.Value[1] == req["char_no"]) picked["worn_" + r.Value[2]] = r.Key;
                    }
                    break;
                case "init/setGameInfo.php":
                    // the opening battle's card: the core card of the hero picked (card_info's row of its char_no)
                    if (req["start_step"] == "3")
                        foreach (var line in File.ReadAllLines(Path.Combine(server.dbFolder, "card_info.txt")))
                            if (line.Split('\t')[1].Trim() == req["char_no"]) { picked["card_no"] = line.Split('\t')[0]; picked["card_num"] = NextNum(); }
                    break;
                case "expedition/setExpeditionEnd.php":
                    lock (account) if (account.missions.ContainsKey(req["expedition_no"])) picked["mission_no"] = account.missions[req["expedition_no"]];
                    break;
                case "shop/setBuyShopGacha.php":
                    var list = JsonNode.Parse(File.ReadAllText(Path.Combine(repliesFolder, "shop", "getShopGachaList.json")))["res_gacha_list"].AsArray();
                    foreach (var row in list)
                        if ((string)row["gacha_id"] == req["gacha_id"])
                            for (int i = 1; i <= int.Parse((string)row["count"]); ++i) picked["draw_" + i] = NextNum();
                    break;
            }
            return picked;
        }

        string NextNum()
        {
            return System.Threading.Interlocked.Increment(ref nextNum).ToString();
        }

        /// <summary>The account keeps the runes of a reply's rune_info: a deleted or emptied one goes.</summary>
        static void KeepRunes(JsonObject reply, IssuedAccount account)
        {
            var list = reply["rune_info"] as JsonArray;
            if (list == null) return;
            lock (account.runes)
                foreach (var entry in list)
                {
                    string num = (string)entry["rune_num"], no = (string)entry["rune_no"];
                    string[] held;
                    if ((string)entry["status"] == "0" || (string)entry["rune_cnt"] == "0") account.runes.Remove(num);
                    else if (account.runes.TryGetValue(num, out held)) held[0] = no;
                    else account.runes[num] = new[] { no, "", "" };
                }
        }

        static long Now()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }

        static readonly Regex placeholder = new Regex(@"^\{(?:(?<from>\d+)-)?(last\.)?(\w+?)(?:([+-])(\d+))?(?::(.*?))?(\?)?\}$");

        /// <summary>
        /// Copies a reply node with its placeholders filled and every scalar as a string; null when a
        /// list entry holds an unfilled placeholder ("0" outside lists).
        /// </summary>
        JsonNode Fill(JsonNode node, ApiRequest req, IssuedAccount account, Dictionary<string, string> picked, bool inList)
        {
            var obj = node as JsonObject;
            if (obj != null)
            {
                var copy = new JsonObject();
                foreach (var kv in obj)
                {
                    var v = Fill(kv.Value, req, account, picked, inList);
                    if (v == null) return null;
                    copy[Regex.Replace(kv.Key, @"\{(\w+)\}", k => req[k.Groups[1].Value] ?? k.Value)] = v;
                }
                return copy;
            }
            var list = node as JsonArray;
            if (list != null)
            {
                var copy = new JsonArray();
                foreach (var item in list)
                {
                    var v = Fill(item, req, account, picked, true);
                    if (v != null) copy.Add(v);
                }
                return copy;
            }
            if (node == null) return JsonValue.Create("");
            var value = (JsonValue)node;
            string s = value.GetValueKind() == JsonValueKind.String ? value.GetValue<string>() : value.ToJsonString().ToLowerInvariant();
            var m = placeholder.Match(s);
            if (!m.Success) return JsonValue.Create(s);
            string key = m.Groups[2].Value, filled = null;
            if (m.Groups[1].Success)
            {
                if (account != null) lock (account.sent) account.sent.TryGetValue(key, out filled);
            }
            else if ((filled = req[key]) == null && !picked.TryGetValue(key, out filled) && account != null) filled = account.Field(key);
            if (filled == null && key == "now") filled = Now().ToString();
            if (filled == null && key == "chat_url") filled = server.chatUrl;
            if (filled != null && m.Groups[3].Success)
            {
                long n = long.Parse(filled), d = long.Parse(m.Groups[4].Value);
                filled = (m.Groups[3].Value == "+" ? n + d : n - d).ToString();
            }
            if (filled != null && m.Groups["from"].Success) filled = (long.Parse(m.Groups["from"].Value) - long.Parse(filled)).ToString();
            if (filled == null && m.Groups[5].Success) filled = m.Groups[5].Value;
            if (m.Groups[6].Success && (filled == "" || filled == "0")) filled = null;
            return filled == null && inList ? null : JsonValue.Create(filled ?? "0");
        }
    }
}
