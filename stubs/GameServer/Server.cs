// Plain stand-in for the game's HTTP server: an HttpListener on 127.0.0.1 that answers every route MyHttp calls (GET base + NAME + "?" + raw JSON) from a small ServerState.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using System.Threading;

namespace GameServer
{
    public class Server : IDisposable
    {
        public const int DefaultPort = 8130;

        /// <summary>The port setting: GAME_SERVER_PORT, or 8130.</summary>
        public static int PortSetting()
        {
            int port;
            return int.TryParse(Environment.GetEnvironmentVariable("GAME_SERVER_PORT"), out port) && port > 0 ? port : DefaultPort;
        }

        static readonly JsonSerializerOptions FileOptions = new JsonSerializerOptions
        {
            IncludeFields = true, WriteIndented = true, PropertyNameCaseInsensitive = true,
            ReadCommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true,
            Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
        };
        static readonly JsonSerializerOptions WireOptions = new JsonSerializerOptions
        {
            IncludeFields = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
        };

        readonly object gate = new object();
        HttpListener listener;

        public ServerState State = new ServerState();
        /// <summary>The lottery's and the invitation keys' random source.</summary>
        public Random Random = new Random();
        /// <summary>Added to the real clock (SeverTime, mail and feedback times): a test moves the server to the next day with it.</summary>
        public TimeSpan ClockOffset;
        /// <summary>Every request received, as "NAME?decoded query".</summary>
        public readonly List<string> Received = new List<string>();

        public int Port { get; }
        public string BaseUrl { get { return "http://127.0.0.1:" + Port + "/"; } }
        public DateTime Now { get { return DateTime.Now + ClockOffset; } }
        public long NowMs { get { return DateTimeOffset.UtcNow.Add(ClockOffset).ToUnixTimeMilliseconds(); } }

        public Server(int port, string statePath = null)
        {
            Port = port;
            if (statePath != null)
            {
                Load(statePath);
            }
        }

        public void Load(string path)
        {
            ServerState state = JsonSerializer.Deserialize<ServerState>(File.ReadAllText(path), FileOptions) ?? new ServerState();
            foreach (Mail m in state.mails.Values.SelectMany(l => l))
            {
                state.nextMailId = Math.Max(state.nextMailId, m.mid + 1);
            }
            lock (gate)
            {
                State = state;
            }
        }

        public void Save(string path)
        {
            lock (gate)
            {
                File.WriteAllText(path, JsonSerializer.Serialize(State, FileOptions));
            }
        }

        public void Start()
        {
            if (listener != null)
            {
                return;
            }
            HttpListener l = new HttpListener();
            l.Prefixes.Add(BaseUrl);
            l.Start();
            listener = l;
            new Thread(() => Loop(l)) { IsBackground = true, Name = "GameServer" }.Start();
        }

        public void Stop()
        {
            HttpListener l = listener;
            listener = null;
            if (l != null)
            {
                try { l.Stop(); l.Close(); } catch (Exception) { }
            }
        }

        public void Dispose()
        {
            Stop();
        }

        void Loop(HttpListener l)
        {
            while (l.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = l.GetContext(); }
                catch (Exception) { break; }
                ThreadPool.QueueUserWorkItem(_ => Serve(ctx));
            }
        }

        void Serve(HttpListenerContext ctx)
        {
            Reply reply;
            try
            {
                string raw = ctx.Request.RawUrl ?? "/";
                if (raw.Any(c => c >= 0x80) && raw.All(c => c <= 0xFF))
                {
                    raw = Encoding.UTF8.GetString(Encoding.Latin1.GetBytes(raw));
                }
                int q = raw.IndexOf('?');
                string name = Uri.UnescapeDataString((q < 0 ? raw : raw.Substring(0, q)).Trim('/'));
                string param = q < 0 ? string.Empty : Uri.UnescapeDataString(raw.Substring(q + 1));
                reply = Handle(name, param);
            }
            catch (Exception e)
            {
                reply = new Reply(500, Json(1, e.Message, "data", string.Empty));
            }
            try
            {
                ctx.Response.StatusCode = reply.Status;
                ctx.Response.ContentType = reply.ContentType;
                ctx.Response.ContentLength64 = reply.Body.Length;
                ctx.Response.OutputStream.Write(reply.Body, 0, reply.Body.Length);
                ctx.Response.Close();
            }
            catch (Exception) { }
        }

        /// <summary>Answers one request: NAME is the route, param the decoded text after "?".</summary>
        public Reply Handle(string name, string param)
        {
            lock (gate)
            {
                Received.Add(name + "?" + param);
                JsonNode p = Parse(param);
                if (p == null && param.Trim().Length > 0 && name != "Register" && name != "FileVersions" && name != "Versions")
                {
                    return Fail(1, "请求格式错误");
                }
                string uid = Str(p, "uid") ?? string.Empty;
                ServerState s = State;
                switch (name)
                {
                    case "SeverTime":
                        return new Reply(200, Encoding.UTF8.GetBytes(NowMs.ToString(CultureInfo.InvariantCulture)), "text/plain; charset=utf-8");
                    case "Register":
                        if (uid.Length > 0) Player(uid);
                        return Ok(string.Empty);
                    case "Cs":
                    {
                        string flags;
                        if (!s.channelSwitches.TryGetValue(Str(p, "channel") ?? string.Empty, out flags)) flags = s.switches;
                        return new Reply(200, Json(0, string.Empty, "object", flags));
                    }
                    case "Notice":
                        return new Reply(200, Json(0, string.Empty, "object", Node(s.notices)));
                    case "Uploading":
                        return Upload(p, uid);
                    case "OneselfGkMsg":
                    {
                        List<LevelRow> rows = LevelRows(Str(p, "id"));
                        LevelRow row = rows.Find(r => r.uid == uid);
                        return row == null ? Fail(-1, "无记录") : Ok(LevelLine(rows, row));
                    }
                    case "OneselfWorldTop":
                        return Ok(WorldLine(Player(uid)));
                    case "WorldTop":
                        return Ok(new JsonArray(RankedWorld().Take(s.topCount).Select(r => (JsonNode)WorldLine(r)).ToArray()));
                    case "QurGkTop":
                    {
                        List<LevelRow> rows = LevelRows(Str(p, "id"));
                        return Ok(new JsonArray(Ranked(rows).Take(s.topCount).Select(r => (JsonNode)LevelLine(rows, r)).ToArray()));
                    }
                    case "UpName":
                        return Rename(uid, (Str(p, "name") ?? string.Empty).Trim());
                    case "QurMail":
                        return Ok(Node(Mailbox(uid)));
                    case "DeleMail":
                    {
                        int mid = (int)Long(p, "mid");
                        foreach (List<Mail> box in s.mails.Values)
                        {
                            if (box.RemoveAll(m => m.mid == mid) > 0) return Ok(mid);
                        }
                        return Fail(1, "邮件不存在");
                    }
                    case "ReceiveMail":
                    {
                        Mail mail = FindMail((int)Long(p, "mid"));
                        if (mail == null || mail.adjunctType == 1) return Ok(-1);
                        mail.adjunctType = 1;
                        return Ok(mail.mid);
                    }
                    case "AllReceive":
                    {
                        List<int> opened = new List<int>();
                        foreach (Match m in Regex.Matches(Str(p, "content") ?? string.Empty, @"\d+"))
                        {
                            Mail mail = FindMail(int.Parse(m.Value, CultureInfo.InvariantCulture));
                            if (mail != null && mail.adjunctType == 0)
                            {
                                mail.adjunctType = 1;
                                opened.Add(mail.mid);
                            }
                        }
                        return Ok(string.Join(",", opened));
                    }
                    case "DeleAllMail":
                        s.mails[uid] = new List<Mail>();
                        return Ok(string.Empty);
                    case "Cdk":
                    {
                        Cdk cdk;
                        if (!s.cdks.TryGetValue((Str(p, "redeem") ?? string.Empty).Trim(), out cdk)) return Fail(1, "兑换码无效");
                        if (cdk.usedBy != null) return Fail(2, "兑换码已使用");
                        cdk.usedBy = uid;
                        return Ok(cdk.award);
                    }
                    case "LuckyAward":
                        return Lottery(uid);
                    case "AwardMsg":
                        return Ok(Node(s.awardRecords.Skip(Math.Max(0, s.awardRecords.Count - s.awardRecordCount)).ToList()));
                    case "ActivityTime":
                    {
                        string times = string.Join(",", s.activities.Select(a => a.id + "|" + a.name + "|" + a.hotType + "|" + a.start + "|" + a.end));
                        string pack = s.limitedPack == null ? string.Empty : "[" + s.limitedPack.id + "," + s.limitedPack.start + "," + s.limitedPack.end + "]";
                        return Ok(times + "~" + pack);
                    }
                    case "ActivityMsg":
                    {
                        ActivityDetail detail;
                        return s.activityDetails.TryGetValue(Str(p, "aid") ?? string.Empty, out detail) ? Ok(Node(detail)) : Fail(1, "活动不存在");
                    }
                    case "QueryFeedback":
                        return Ok(Node(Feedbacks(uid).Select(FeedbackLine).ToList()));
                    case "CreationFeedback":
                    {
                        string message = Str(p, "message") ?? string.Empty;
                        if (message.Trim().Length == 0) return Fail(1, "反馈内容为空");
                        Feedback f = new Feedback { question = message.Replace('|', '｜'), questionTime = Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) };
                        Feedbacks(uid).Add(f);
                        return Ok(FeedbackLine(f));
                    }
                    case "QueryInvition":
                        return Ok(InvitationLine(Invitation(uid)));
                    case "UpdateInvition":
                        return Invite(uid, (Str(p, "pcdkey") ?? string.Empty).Trim());
                    case "FileVersions":
                    {
                        if (!IsNewer(s.fileVer, Version(param, p))) return Ok(string.Empty);
                        JsonObject o = JsonNode.Parse(Json(-1, string.Empty, "data", s.fileList.DeepClone())).AsObject();
                        o["size"] = s.fileSize;
                        return new Reply(200, Encoding.UTF8.GetBytes(o.ToJsonString(WireOptions)));
                    }
                    case "Versions":
                        return IsNewer(s.gameVer, Version(param, p)) ? new Reply(200, Json(-1, string.Empty, "data", s.verList.DeepClone())) : Ok(string.Empty);
                    case "SyncData":
                    {
                        JsonObject result = new JsonObject();
                        JsonNode newer;
                        if (s.newerProfiles.TryGetValue(uid, out newer))
                        {
                            s.newerProfiles.Remove(uid);
                            s.profiles[uid] = newer;
                            result["user"] = newer.DeepClone();
                        }
                        else if (p != null)
                        {
                            s.profiles[uid] = p.DeepClone();
                        }
                        return new Reply(200, Json(0, string.Empty, "object", result));
                    }
                    case "Ver":
                    {
                        JsonObject o = new JsonObject
                        {
                            ["newVer"] = s.newVer,
                            ["fileVOs"] = new JsonArray(s.files.Select(f => (JsonNode)new JsonObject { ["id"] = f.id, ["name"] = f.name }).ToArray()),
                        };
                        return new Reply(200, Json(0, string.Empty, "object", o));
                    }
                    case "DownLoad":
                    {
                        int id = (int)Long(p, "id");
                        HotFile file = s.files.Find(f => f.id == id);
                        if (file == null) return new Reply(404, Json(1, "文件不存在", "data", string.Empty));
                        byte[] bytes = file.path != null ? File.ReadAllBytes(file.path) : Encoding.UTF8.GetBytes(file.text ?? string.Empty);
                        return new Reply(200, bytes, "application/octet-stream");
                    }
                    default:
                        return new Reply(404, Json(1, "no route " + name, "data", string.Empty));
                }
            }
        }

        Reply Upload(JsonNode p, string uid)
        {
            if (uid.Length == 0) return Fail(1, "缺少uid");
            long score = Long(p, "score");
            int id = (int)Long(p, "id");
            WorldRow me = Player(uid);
            string bruin = Str(p, "bruin") ?? string.Empty;
            int bar = bruin.IndexOf('|');
            int bear;
            int.TryParse(bar < 0 ? bruin : bruin.Substring(0, bar), out bear);
            if (bar >= 0 && bar + 1 < bruin.Length) me.bears = bruin.Substring(bar + 1);

            List<LevelRow> rows = LevelRows(id.ToString(CultureInfo.InvariantCulture));
            LevelRow row = rows.Find(r => r.uid == uid);
            long old = row == null ? 0 : row.score;
            if (row == null || score > row.score)
            {
                if (row == null) rows.Add(row = new LevelRow { uid = uid });
                row.name = me.name;
                row.score = score;
                row.time = (int)Long(p, "time");
                row.kill = (int)Long(p, "kill");
                row.collect = (int)Long(p, "collect");
                row.bear = bear;
                me.score += score - old;
            }
            if (id > me.level) me.level = id;

            List<LevelRow> above = rows.Where(r => r.uid != uid && r.score > score).OrderBy(r => r.score).ToList();
            int thistop = above.Count;
            RankAward award = State.rankAwards.FirstOrDefault(a => thistop <= a.top);
            string surpass = above.Count == 0 ? "[]" : Ranked(rows).IndexOf(above[0]) + "|" + above[0].name + "|" + above[0].score;
            return Ok(new JsonObject
            {
                ["thistop"] = thistop,
                ["thisscore"] = score,
                ["cachescore"] = Math.Max(old, score),
                ["award"] = award == null ? string.Empty : award.award,
                ["surpasstop"] = surpass,
            });
        }

        Reply Rename(string uid, string name)
        {
            if (name.Length == 0) return Fail(1, "昵称不能为空");
            if (name.IndexOf('|') >= 0) return Fail(1, "昵称含非法字符");
            if (State.worldRank.Any(r => r.uid != uid && r.name == name)) return Fail(2, "昵称已存在");
            Player(uid).name = name;
            foreach (LevelRow r in State.levelRank.Values.SelectMany(l => l).Where(r => r.uid == uid))
            {
                r.name = name;
            }
            return Ok(name);
        }

        Reply Lottery(string uid)
        {
            int total = State.prizes.Sum(x => Math.Max(0, x.weight));
            if (total <= 0) return Ok(-1);
            int roll = Random.Next(total);
            Prize prize = State.prizes.First(x => x.weight > 0 && (roll -= x.weight) < 0);
            State.awardRecords.Add(Player(uid).name + "|" + prize.id);
            return Ok(prize.id);
        }

        Reply Invite(string uid, string key)
        {
            Invitation mine = Invitation(uid);
            if (mine.invitationKEY.Length > 0) return Fail(2, "已绑定邀请码");
            Invitation inviter = State.invitations.Values.FirstOrDefault(i => i.myKEY == key);
            if (inviter == null || inviter == mine) return Fail(1, "邀请码无效");
            mine.invitationKEY = key;
            inviter.invitationNum++;
            Invitation second = State.invitations.Values.FirstOrDefault(i => inviter.invitationKEY.Length > 0 && i.myKEY == inviter.invitationKEY);
            if (second != null) second.JianJieNum++;
            return Ok(InvitationLine(mine));
        }

        // ---- state helpers ----

        WorldRow Player(string uid)
        {
            WorldRow row = State.worldRank.Find(r => r.uid == uid);
            if (row == null)
            {
                row = new WorldRow { uid = uid, name = "玩家" + (uid.Length > 4 ? uid.Substring(uid.Length - 4) : uid) };
                State.worldRank.Add(row);
            }
            return row;
        }

        List<WorldRow> RankedWorld()
        {
            return State.worldRank.Where(r => r.score > 0).OrderByDescending(r => r.score).ToList();
        }

        string WorldLine(WorldRow r)
        {
            string bears = string.IsNullOrEmpty(r.bears) ? "1~0~0~0~0~0~0" : r.bears;
            return r.uid + "|" + RankedWorld().IndexOf(r) + "|" + r.name + "|" + r.score + "|" + r.level + "|" + bears;
        }

        List<LevelRow> LevelRows(string id)
        {
            List<LevelRow> rows;
            if (!State.levelRank.TryGetValue(id ?? "0", out rows)) State.levelRank[id ?? "0"] = rows = new List<LevelRow>();
            return rows;
        }

        static List<LevelRow> Ranked(List<LevelRow> rows)
        {
            return rows.OrderByDescending(r => r.score).ToList();
        }

        static string LevelLine(List<LevelRow> rows, LevelRow r)
        {
            return r.uid + "|" + Ranked(rows).IndexOf(r) + "|" + r.name + "|" + r.score + "|" + r.time + "|" + r.kill + "|" + r.collect + "|" + r.bear;
        }

        List<Mail> Mailbox(string uid)
        {
            List<Mail> box;
            if (!State.mails.TryGetValue(uid, out box))
            {
                State.mails[uid] = box = new List<Mail>();
                foreach (Mail w in State.welcomeMails)
                {
                    box.Add(new Mail { mid = State.nextMailId++, account = w.account, content = w.content, adjunct = w.adjunct, addresser = w.addresser, sendtime = w.sendtime > 0 ? w.sendtime : NowMs });
                }
            }
            return box;
        }

        Mail FindMail(int mid)
        {
            return State.mails.Values.SelectMany(l => l).FirstOrDefault(m => m.mid == mid);
        }

        List<Feedback> Feedbacks(string uid)
        {
            List<Feedback> list;
            if (!State.feedback.TryGetValue(uid, out list)) State.feedback[uid] = list = new List<Feedback>();
            return list;
        }

        static string FeedbackLine(Feedback f)
        {
            return f.question + "|" + f.answer + "|" + f.questionTime;
        }

        Invitation Invitation(string uid)
        {
            Invitation inv;
            if (!State.invitations.TryGetValue(uid, out inv))
            {
                string key;
                do
                {
                    key = new string(Enumerable.Range(0, 6).Select(_ => "ABCDEFGHJKLMNPQRSTUVWXYZ23456789"[Random.Next(32)]).ToArray());
                } while (State.invitations.Values.Any(i => i.myKEY == key));
                State.invitations[uid] = inv = new Invitation { myKEY = key };
            }
            return inv;
        }

        static string InvitationLine(Invitation i)
        {
            return i.myKEY + "|" + i.invitationKEY + "|" + i.invitationNum + "|" + i.award + "|" + i.JianJieNum + "|" + i.JianJieAward;
        }

        /// <summary>The version a FileVersions/Versions request sends: the plain text, or a "gameVer"/"ver" field if it is JSON.</summary>
        static string Version(string param, JsonNode p)
        {
            return p is JsonObject ? (Str(p, "gameVer") ?? Str(p, "ver") ?? string.Empty) : param.Trim().Trim('"');
        }

        /// <summary>Whether the server's version is newer than the client's (dotted numbers; otherwise any difference).</summary>
        static bool IsNewer(string server, string client)
        {
            if (string.IsNullOrEmpty(server)) return false;
            string[] a = server.Split('.'), b = client.Split('.');
            for (int i = 0; i < Math.Max(a.Length, b.Length); i++)
            {
                long x, y;
                if (!long.TryParse(i < a.Length ? a[i] : "0", out x) || !long.TryParse(i < b.Length ? b[i] : "0", out y)) return server != client;
                if (x != y) return x > y;
            }
            return false;
        }

        // ---- JSON helpers ----

        static JsonNode Parse(string param)
        {
            if (string.IsNullOrWhiteSpace(param)) return null;
            try { return JsonNode.Parse(param, null, new JsonDocumentOptions { AllowTrailingCommas = true }); }
            catch (JsonException) { return null; }
        }

        static string Str(JsonNode p, string key)
        {
            JsonNode v;
            if (!(p is JsonObject o) || !o.TryGetPropertyValue(key, out v) || v == null) return null;
            return v is JsonValue jv && jv.GetValueKind() == JsonValueKind.String ? jv.GetValue<string>() : v.ToJsonString();
        }

        static long Long(JsonNode p, string key)
        {
            long n;
            return long.TryParse(Str(p, key), NumberStyles.Integer, CultureInfo.InvariantCulture, out n) ? n : 0;
        }

        static JsonNode Node(object value)
        {
            return JsonSerializer.SerializeToNode(value, value.GetType(), WireOptions);
        }

        static byte[] Json(int code, string context, string field, JsonNode value)
        {
            JsonObject o = new JsonObject { ["code"] = code, ["context"] = context, [field] = value };
            return Encoding.UTF8.GetBytes(o.ToJsonString(WireOptions));
        }

        static Reply Ok(JsonNode data)
        {
            return new Reply(200, Json(0, string.Empty, "data", data));
        }

        static Reply Fail(int code, string context)
        {
            return new Reply(200, Json(code, context, "data", string.Empty));
        }
    }

    public class Reply
    {
        public int Status;
        public byte[] Body;
        public string ContentType;

        public Reply(int status, byte[] body, string contentType = "application/json; charset=utf-8")
        {
            Status = status;
            Body = body;
            ContentType = contentType;
        }

        public string Text { get { return Encoding.UTF8.GetString(Body); } }
    }
}
