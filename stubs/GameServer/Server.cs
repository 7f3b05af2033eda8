// Stand-in for the game server: the one world that its connections share, and the console that makes its own events.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Mango;
using Mango.Net.RPC;

namespace GameServer
{
    /// <summary>
    /// Listens on 127.0.0.1 and serves each connection with a Session. It holds what outlives a connection: the
    /// avatar's values, the entities in its AOI, the reconnect keys it gave out and the AOI timers, and sends to the
    /// connection the avatar is attached on. Command turns a console line into the client's message.
    /// </summary>
    public class Server
    {
        private readonly TcpListener listener;
        private readonly List<Session> sessions = new List<Session>();
        private readonly List<Timer> timers = new List<Timer>();
        private readonly Stopwatch clock = Stopwatch.StartNew();
        private readonly uint openTime = Now();
        private long frameId;
        private bool started;
        private uint lastEid = Session.OTHER_EID;

        /// <summary>
        /// Guards the values below (sessions, timers and the console share them).
        /// </summary>
        internal readonly object sync = new object();
        internal readonly EntityDef playerDef = DefParser.Instance.GetEntityByName("Player");
        internal readonly Dictionary<string, object> player = new Dictionary<string, object>();
        internal readonly HashSet<string> reconnectKeys = new HashSet<string>();

        /// <summary>
        /// The entities in the avatar's AOI by eid: their definition and values.
        /// </summary>
        internal readonly Dictionary<uint, KeyValuePair<EntityDef, Dictionary<string, object>>> entities =
            new Dictionary<uint, KeyValuePair<EntityDef, Dictionary<string, object>>>();

        /// <summary>
        /// The connection the avatar is attached on, or null.
        /// </summary>
        internal Session session;

        /// <summary>
        /// The port it listens on.
        /// </summary>
        public int Port { get; private set; }

        /// <summary>
        /// Starts listening on 127.0.0.1:port (0: any free port) with a monster and another player in the AOI.
        /// </summary>
        public Server(int port)
        {
            entities[Session.MONSTER_EID] = new KeyValuePair<EntityDef, Dictionary<string, object>>(DefParser.Instance.GetEntityByName("Monster"),
                new Dictionary<string, object>
                {
                    { "face", 180 }, { "x", 500 }, { "y", 500 }, { "configID", 1 }, { "hp", 100 }, { "maxHp", 100 }, { "speed", 300 },
                    { "head", 3 }, { "hair", 4 }, { "dress", 5 },
                });
            entities[Session.OTHER_EID] = new KeyValuePair<EntityDef, Dictionary<string, object>>(playerDef, new Dictionary<string, object>
            {
                { "face", 90 }, { "x", -300 }, { "y", 200 }, { "configID", 1 }, { "hp", 1000 }, { "maxHp", 1000 }, { "speed", 500 },
                { "nickName", "Other" }, { "weapon", 1 }, { "head", 3 }, { "hair", 4 }, { "dress", 1 },
            });
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            new Thread(() =>
            {
                while (true)
                {
                    TcpClient client;
                    try
                    {
                        client = listener.AcceptTcpClient();
                    }
                    catch (Exception)
                    {
                        return;
                    }
                    var connection = new Session(client, this);
                    lock (sync)
                    {
                        sessions.Add(connection);
                    }
                    new Thread(connection.Run) { IsBackground = true }.Start();
                }
            }) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Stops listening, the timers and every connection.
        /// </summary>
        public void Stop()
        {
            listener.Stop();
            lock (sync)
            {
                timers.ForEach(t => t.Dispose());
                timers.Clear();
                sessions.ForEach(s => s.Close());
            }
        }

        internal void Ended(Session connection)
        {
            lock (sync)
            {
                sessions.Remove(connection);
                if (session == connection)
                {
                    session = null;
                }
            }
        }

        /// <summary>
        /// StartFrame: every entity of the AOI comes in as it stands. The first time, the timers start: the monster
        /// moves each second while alive and the other player leaves after 3 s.
        /// </summary>
        internal void StartFrame()
        {
            lock (sync)
            {
                var entries = new List<Message>();
                foreach (var kv in entities)
                {
                    entries.Add(Entry(1, kv.Key, kv.Value.Key, kv.Value.Value));
                }
                SendFrame(entries.ToArray());
                if (started)
                {
                    return;
                }
                started = true;
                timers.Add(new Timer(_ =>
                {
                    lock (sync)
                    {
                        // The monster walks while it is in the AOI and alive.
                        KeyValuePair<EntityDef, Dictionary<string, object>> monster;
                        if (entities.TryGetValue(Session.MONSTER_EID, out monster) && (Convert.ToUInt64(monster.Value.GetValueOrDefault("stateFlag")) & 1) == 0)
                        {
                            monster.Value["x"] = Convert.ToInt32(monster.Value["x"]) - 50;
                            SendFrame(Entry(3, Session.MONSTER_EID, monster.Key, Pick(monster.Value, "x", "y")));
                        }
                    }
                }, null, 1000, 1000));
                timers.Add(new Timer(_ => Remove(Session.OTHER_EID), null, 3000, Timeout.Infinite));
            }
        }

        /// <summary>
        /// The entity leaves the AOI after delay ms; false when there is no such entity.
        /// </summary>
        internal bool Remove(uint eid, int delay = 0)
        {
            lock (sync)
            {
                if (!entities.ContainsKey(eid))
                {
                    return false;
                }
                if (delay > 0)
                {
                    timers.Add(new Timer(_ => Remove(eid), null, delay, Timeout.Infinite));
                    return true;
                }
                entities.Remove(eid);
                SendFrame(new Message(0).Add(VUInt8.Instance, 2).Add(VUInt32.Instance, eid));
                return true;
            }
        }

        /// <summary>
        /// Runs one console line and answers what it printed: spawn, remove, set, rpc or drop (see README).
        /// </summary>
        public string Command(string line)
        {
            string[] words = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                return string.Empty;
            }
            try
            {
                lock (sync)
                {
                    switch (words[0])
                    {
                        case "spawn":
                            return Spawn(words);
                        case "remove":
                            return Remove(uint.Parse(words[1])) ? "removed " + words[1] : "no entity " + words[1];
                        case "set":
                            return Set(words);
                        case "rpc":
                            return Rpc(line.Trim().Substring(3).TrimStart());
                        case "drop":
                            if (session == null)
                            {
                                return "no connection";
                            }
                            session.Close();
                            return "dropped the connection";
                    }
                }
                return "unknown command: " + words[0] + " (spawn, remove, set, rpc, drop)";
            }
            catch (Exception ex)
            {
                return words[0] + ": " + ex.Message;
            }
        }

        /// <summary>
        /// spawn Type x y [prop=value ...]: a new entity enters the AOI.
        /// </summary>
        private string Spawn(string[] words)
        {
            EntityDef def = DefParser.Instance.GetEntityByName(words[1]);
            if (def == null)
            {
                return "no entity type " + words[1];
            }
            var values = new Dictionary<string, object> { { "x", int.Parse(words[2]) }, { "y", int.Parse(words[3]) } };
            string error = ReadProps(def, words, 4, values);
            if (error != null)
            {
                return error;
            }
            uint eid = ++lastEid;
            entities[eid] = new KeyValuePair<EntityDef, Dictionary<string, object>>(def, values);
            SendFrame(Entry(1, eid, def, values));
            return "spawned " + def.Name + " " + eid;
        }

        /// <summary>
        /// set eid prop=value ...: the avatar's (its eid) or another entity's attributes sync.
        /// </summary>
        private string Set(string[] words)
        {
            uint eid = uint.Parse(words[1]);
            KeyValuePair<EntityDef, Dictionary<string, object>> entity;
            if (eid == Session.PLAYER_EID)
            {
                entity = new KeyValuePair<EntityDef, Dictionary<string, object>>(playerDef, player);
            }
            else if (!entities.TryGetValue(eid, out entity))
            {
                return "no entity " + eid;
            }
            var changed = new Dictionary<string, object>();
            string error = ReadProps(entity.Key, words, 2, changed);
            if (error != null)
            {
                return error;
            }
            foreach (var kv in changed)
            {
                entity.Value[kv.Key] = kv.Value;
            }
            // The avatar's own sync, or another entity's by its eid and type.
            Message sync = eid == Session.PLAYER_EID ? new Message(MSGIDType.CLIENT_AVATAR_ATTRI_SYNC)
                : new Message(MSGIDType.CLIENT_OTHER_ENTITY_ATTRI_SYNC).Add(VUInt32.Instance, eid).Add(VUInt8.Instance, entity.Key.ID);
            Send(sync.AddProps(entity.Key, changed, false, false).ToArray());
            return "set " + eid + " " + string.Join(" ", words, 2, words.Length - 2);
        }

        /// <summary>
        /// rpc Method args...: a call to the avatar, each argument read by its type in the definition; a LUA_TABLE as
        /// its text {k=v,...}, and the last argument takes the rest of the line.
        /// </summary>
        private string Rpc(string text)
        {
            int pos = 0;
            string name = NextArg(text, ref pos, false);
            EntityDefMethod method = playerDef.TryGetClientMethod(name);
            if (method == null)
            {
                return "no client method " + name;
            }
            var args = new object[method.ArgsType.Count];
            for (int i = 0; i < args.Length; i++)
            {
                string arg = NextArg(text, ref pos, i == args.Length - 1);
                if (arg.Length == 0)
                {
                    return name + " takes " + args.Length + " arguments";
                }
                args[i] = Parse(method.ArgsType[i], arg);
            }
            if (name == "ChargeResp" && Equals(args[0], (byte)0))
            {
                // No billing here: a charge is only ever answered unpaid.
                return "ChargeResp: no billing, a charge answers unpaid (err above 0)";
            }
            SendRpc(name, args);
            return "sent " + name;
        }

        /// <summary>
        /// The next argument from pos: the rest of the line when last, a {...} table to its closing brace, or else a
        /// word.
        /// </summary>
        private static string NextArg(string text, ref int pos, bool last)
        {
            while (pos < text.Length && char.IsWhiteSpace(text[pos]))
            {
                pos++;
            }
            int start = pos;
            if (last)
            {
                pos = text.Length;
            }
            else if (pos < text.Length && text[pos] == '{')
            {
                for (int depth = 0; pos < text.Length; pos++)
                {
                    depth += text[pos] == '{' ? 1 : text[pos] == '}' ? -1 : 0;
                    if (depth == 0)
                    {
                        pos++;
                        break;
                    }
                }
            }
            else
            {
                while (pos < text.Length && !char.IsWhiteSpace(text[pos]))
                {
                    pos++;
                }
            }
            return text.Substring(start, pos - start).Trim();
        }

        /// <summary>
        /// Reads the prop=value words from index into values by the definition's property types; an error text, or
        /// null.
        /// </summary>
        private static string ReadProps(EntityDef def, string[] words, int index, Dictionary<string, object> values)
        {
            for (int i = index; i < words.Length; i++)
            {
                int eq = words[i].IndexOf('=');
                string name = eq > 0 ? words[i].Substring(0, eq) : words[i];
                EntityDefProperty prop = null;
                foreach (var p in def.Properties.Values)
                {
                    if (p.Name == name)
                    {
                        prop = p;
                    }
                }
                if (prop == null || eq < 0)
                {
                    return "no property " + name + "=value in " + def.Name;
                }
                values[name] = Parse(prop.VType, words[i].Substring(eq + 1));
            }
            return null;
        }

        /// <summary>
        /// The text as a value of the type: a string or table as it is; "now" as the time stamp; else a number.
        /// </summary>
        private static object Parse(VObject type, string text)
        {
            if (type.VValueType == typeof(string) || type is VLuaTable)
            {
                return text;
            }
            return Convert.ChangeType(text == "now" ? (object)Now() : text, type.VValueType, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The answer to GetServerTimeReq's code (MangoTimeMsgID): the time stamp, the seconds since the server
        /// opened (escape time), its opening time, its time zone in hours from UTC, or its tick in ms.
        /// </summary>
        internal uint ServerTime(MangoTimeMsgID code)
        {
            switch (code)
            {
                case MangoTimeMsgID.MT_ESCAPE:
                    return Now() - openTime;
                case MangoTimeMsgID.MT_OPENTIME:
                    return openTime;
                case MangoTimeMsgID.MT_TIMEZONE:
                    return (uint)(int)Math.Round(TimeZoneInfo.Local.GetUtcOffset(DateTime.UtcNow).TotalHours);
                case MangoTimeMsgID.GET_SERVER_TICK:
                    return (uint)clock.ElapsedMilliseconds;
                default:
                    return Now();
            }
        }

        internal Message Entry(byte op, uint eid, EntityDef def, Dictionary<string, object> values)
        {
            return new Message(0).Add(VUInt8.Instance, op).Add(VUInt32.Instance, eid).Add(VUInt8.Instance, def.ID).AddProps(def, values, true, true);
        }

        /// <summary>
        /// One AOI frame of the entries (each built behind a dummy 2-byte id, dropped here).
        /// </summary>
        internal void SendFrame(params Message[] entries)
        {
            var frame = new List<byte>(new Message(MSGIDType.CLIENT_AOI).Add(VUInt64.Instance, Interlocked.Increment(ref frameId)).ToArray());
            foreach (var entry in entries)
            {
                byte[] bytes = entry.ToArray();
                frame.AddRange(new ArraySegment<byte>(bytes, 2, bytes.Length - 2));
            }
            Send(frame.ToArray());
        }

        internal void SendRpc(string func, params object[] args)
        {
            Send(new RpcRespPluto().Encode(playerDef.TryGetClientMethod(func), args));
        }

        /// <summary>
        /// Sends to the connection the avatar is attached on, if any.
        /// </summary>
        internal void Send(byte[] msg)
        {
            Session to = session;
            if (to != null)
            {
                to.Send(msg);
            }
        }

        internal static Dictionary<string, object> Pick(Dictionary<string, object> values, params string[] names)
        {
            var picked = new Dictionary<string, object>();
            foreach (string name in names)
            {
                picked[name] = values[name];
            }
            return picked;
        }

        internal static uint Now()
        {
            return (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }
    }
}
