// Stand-in for the game server: one client's connection, answering each message from what the client sent.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using Mango;
using Mango.Net.RPC;

namespace GameServer
{
    /// <summary>
    /// One connection: frames of [u32 length][message] both ways. Login → BaseLogin → EntityAttached, CellAttached and
    /// AvatarAttriSync; StartFrame brings a monster and another player into the AOI, moves the monster, and removes the
    /// other player 3 s later; the RPCs get their replies.
    /// </summary>
    public class Session
    {
        public const uint PLAYER_EID = 100;
        public const uint MONSTER_EID = 201;
        public const uint OTHER_EID = 202;
        public const int DAMAGE = 10;

        private readonly TcpClient client;
        private readonly NetworkStream stream;
        private readonly int port;
        private readonly object sendLock = new object();
        private readonly List<Timer> timers = new List<Timer>();
        private readonly EntityDef playerDef = DefParser.Instance.GetEntityByName("Player");
        private readonly EntityDef monsterDef = DefParser.Instance.GetEntityByName("Monster");
        private readonly Dictionary<string, object> player = new Dictionary<string, object>();
        private readonly Dictionary<string, object> monster = new Dictionary<string, object>
        {
            { "face", 180 }, { "x", 500 }, { "y", 500 }, { "configID", 1 }, { "hp", 100 }, { "maxHp", 100 }, { "speed", 300 },
            { "head", 3 }, { "hair", 4 }, { "dress", 5 },
        };
        private readonly Dictionary<string, object> other = new Dictionary<string, object>
        {
            { "face", 90 }, { "x", -300 }, { "y", 200 }, { "configID", 1 }, { "hp", 1000 }, { "maxHp", 1000 }, { "speed", 500 },
            { "nickName", "Other" }, { "weapon", 1 }, { "head", 3 }, { "hair", 4 }, { "dress", 1 },
        };
        private string loginKey;
        private string reconnectKey;
        private long frameId;

        public Session(TcpClient client, int port)
        {
            this.client = client;
            this.port = port;
            stream = client.GetStream();
        }

        /// <summary>
        /// Reads and answers frames until the client closes.
        /// </summary>
        public void Run()
        {
            try
            {
                byte[] head = new byte[4];
                while (Read(head))
                {
                    byte[] msg = new byte[BitConverter.ToInt32(head, 0)];
                    if (!Read(msg))
                    {
                        break;
                    }
                    Handle(msg);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("session ended: " + ex.Message);
            }
            lock (timers)
            {
                timers.ForEach(t => t.Dispose());
            }
            client.Close();
        }

        private void Handle(byte[] msg)
        {
            int i = 0;
            var id = (MSGIDType)(ushort)VUInt16.Instance.Decode(msg, ref i);
            Console.WriteLine("C->S " + id);
            switch (id)
            {
                case MSGIDType.LOGINAPP_CHECK:
                    string md5 = (string)VString.Instance.Decode(msg, ref i);
                    bool same = DefParser.Instance.DefMd5 != null && md5 == Utils.FormatMD5(DefParser.Instance.DefMd5);
                    Send(new Message(MSGIDType.CLIENT_CHECK_RESP).Add(VUInt8.Instance, same ? 0 : 1));
                    break;
                case MSGIDType.LOGINAPP_LOGIN:
                    string passport = i < msg.Length ? (string)VString.Instance.Decode(msg, ref i) : string.Empty;
                    Send(new Message(MSGIDType.CLIENT_LOGIN_RESP).Add(VUInt8.Instance, passport.Length > 0 ? 0 : 1));
                    if (passport.Length > 0)
                    {
                        loginKey = "login-" + passport;
                        NewPlayer(passport);
                        Send(new Message(MSGIDType.CLIENT_NOTIFY_ATTACH_BASEAPP).Add(VString.Instance, "127.0.0.1").Add(VUInt16.Instance, port).Add(VString.Instance, loginKey));
                    }
                    break;
                case MSGIDType.BASEAPP_CLIENT_LOGIN:
                    string token = (string)VString.Instance.Decode(msg, ref i);
                    if (token.StartsWith("login-"))
                    {
                        // A new connection to the "base app" carries the login key; the passport is in it.
                        if (player.Count == 0)
                        {
                            NewPlayer(token.Substring(6));
                        }
                        Attach();
                    }
                    else
                    {
                        Send(new Message(MSGIDType.CLIENT_LOGIN_RESP).Add(VUInt8.Instance, 1));
                    }
                    break;
                case MSGIDType.BASEAPP_CLIENT_RELOGIN:
                    string key = (string)VString.Instance.Decode(msg, ref i);
                    if (key == reconnectKey)
                    {
                        Attach();
                    }
                    else
                    {
                        Send(new Message(MSGIDType.CLIENT_RELOGIN_KEY_NOT_EXIT));
                    }
                    break;
                case MSGIDType.BASEAPP_CLIENT_CELL_ATTACH_REQ:
                    SendCellAttached();
                    break;
                case MSGIDType.BASEAPP_CLIENT_MOVE_REQ:
                    player["face"] = VUInt16.Instance.Decode(msg, ref i);
                    player["x"] = VInt32.Instance.Decode(msg, ref i);
                    player["y"] = VInt32.Instance.Decode(msg, ref i);
                    SendFrame(Entry(3, PLAYER_EID, playerDef, Pick(player, "face", "x", "y")));
                    break;
                case MSGIDType.BASEAPP_CLIENT_START_FRAME:
                    StartFrame();
                    break;
                case MSGIDType.BASEAPP_CLIENT_TIME_REQ:
                    byte type = (byte)VUInt8.Instance.Decode(msg, ref i);
                    Send(new Message(MSGIDType.CLIENT_TIME_RESP).Add(VUInt8.Instance, type).Add(VUInt32.Instance, Now()));
                    break;
                case MSGIDType.BASEAPP_CLIENT_RPCALL:
                case MSGIDType.BASEAPP_CLIENT_RPC2CELL_VIA_BASE:
                    var call = RpcCallPluto.DecodeCall(playerDef, msg);
                    if (call != null)
                    {
                        HandleRpc(call.FuncName, call.Arguments);
                    }
                    break;
            }
        }

        private void NewPlayer(string passport)
        {
            player.Clear();
            foreach (var kv in new Dictionary<string, object> { { "face", 0 }, { "x", 0 }, { "y", 0 }, { "configID", 1 }, { "hp", 1000 },
                { "maxHp", 1000 }, { "speed", 500 }, { "nickName", passport }, { "level", 1 }, { "exp", 0 }, { "weapon", 1 },
                { "head", 3 }, { "hair", 4 }, { "dress", 1 }, { "sceneID", 1001 }, { "MinorWeapon01", 101 } })
            {
                player[kv.Key] = kv.Value;
            }
        }

        private void HandleRpc(string func, object[] args)
        {
            Console.WriteLine("RPC " + func);
            switch (func)
            {
                case "PingReq":
                    SendRpc("PingResp", args[0]);
                    break;
                case "GetServerTimeReq":
                    SendRpc("GetServerTimeResp", (byte)(ushort)args[0], Now());
                    break;
                case "StartFight":
                    SendRpc("StartFightResp");
                    break;
                case "UseSkillReq":
                    // The targets table's values are eids (the monster when empty); each takes DAMAGE.
                    var harms = new LuaTable();
                    var targets = args[4] as LuaTable;
                    var eids = new List<uint>();
                    if (targets != null)
                    {
                        foreach (var kv in targets)
                        {
                            eids.Add(Convert.ToUInt32(kv.Value));
                        }
                    }
                    if (eids.Count == 0)
                    {
                        eids.Add(MONSTER_EID);
                    }
                    foreach (uint eid in eids)
                    {
                        var values = new LuaTable();
                        values.Add(1, DAMAGE);
                        harms.Add((int)eid, values);
                    }
                    SendRpc("HarmResp", PLAYER_EID, args[0], harms, new LuaTable());
                    if (eids.Contains(MONSTER_EID))
                    {
                        var hp = new Dictionary<string, object>();
                        lock (monster)
                        {
                            monster["hp"] = hp["hp"] = (uint)Math.Max(0, Convert.ToInt32(monster["hp"]) - DAMAGE);
                        }
                        Send(new Message(MSGIDType.CLIENT_OTHER_ENTITY_ATTRI_SYNC).Add(VUInt32.Instance, MONSTER_EID)
                            .Add(VUInt8.Instance, monsterDef.ID).AddProps(monsterDef, hp, false, false));
                    }
                    break;
            }
        }

        private void Attach()
        {
            reconnectKey = Guid.NewGuid().ToString("N");
            Send(new Message(MSGIDType.CLIENT_ENTITY_ATTACHED).Add(VString.Instance, reconnectKey).Add(VUInt16.Instance, playerDef.ID)
                .Add(VUInt32.Instance, PLAYER_EID).Add(VUInt64.Instance, 1).AddProps(playerDef, player, false, false));
            SendCellAttached();
            Send(new Message(MSGIDType.CLIENT_AVATAR_ATTRI_SYNC).AddProps(playerDef, Pick(player, "level", "exp"), false, false));
        }

        private void SendCellAttached()
        {
            Send(new Message(MSGIDType.CLIENT_ENTITY_CELL_ATTACHED).Add(VUInt32.Instance, PLAYER_EID).Add(VUInt16.Instance, player["face"])
                .Add(VInt32.Instance, player["x"]).Add(VInt32.Instance, player["y"]).AddProps(playerDef, Pick(player, "hp", "maxHp", "speed"), false, false));
        }

        private void StartFrame()
        {
            SendFrame(Entry(1, MONSTER_EID, monsterDef, monster), Entry(1, OTHER_EID, playerDef, other));
            lock (timers)
            {
                timers.Add(new Timer(_ =>
                {
                    lock (monster)
                    {
                        monster["x"] = Convert.ToInt32(monster["x"]) - 50;
                        SendFrame(Entry(3, MONSTER_EID, monsterDef, Pick(monster, "x", "y")));
                    }
                }, null, 1000, 1000));
                timers.Add(new Timer(_ => SendFrame(Remove(OTHER_EID)), null, 3000, Timeout.Infinite));
            }
        }

        private Message Entry(byte op, uint eid, EntityDef def, Dictionary<string, object> values)
        {
            return new Message(0).Add(VUInt8.Instance, op).Add(VUInt32.Instance, eid).Add(VUInt8.Instance, def.ID).AddProps(def, values, true, true);
        }

        private Message Remove(uint eid)
        {
            return new Message(0).Add(VUInt8.Instance, 2).Add(VUInt32.Instance, eid);
        }

        /// <summary>
        /// One AOI frame of the entries (each built behind a dummy 2-byte id, dropped here).
        /// </summary>
        private void SendFrame(params Message[] entries)
        {
            var frame = new List<byte>(new Message(MSGIDType.CLIENT_AOI).Add(VUInt64.Instance, Interlocked.Increment(ref frameId)).ToArray());
            foreach (var entry in entries)
            {
                byte[] bytes = entry.ToArray();
                frame.AddRange(new ArraySegment<byte>(bytes, 2, bytes.Length - 2));
            }
            Send(frame.ToArray());
        }

        private void SendRpc(string func, params object[] args)
        {
            Send(new RpcRespPluto().Encode(playerDef.TryGetClientMethod(func), args));
        }

        private static Dictionary<string, object> Pick(Dictionary<string, object> values, params string[] names)
        {
            var picked = new Dictionary<string, object>();
            foreach (string name in names)
            {
                picked[name] = values[name];
            }
            return picked;
        }

        private static uint Now()
        {
            return (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }

        private void Send(Message msg)
        {
            Send(msg.ToArray());
        }

        private void Send(byte[] msg)
        {
            byte[] frame = new byte[msg.Length + 4];
            Buffer.BlockCopy(BitConverter.GetBytes(msg.Length), 0, frame, 0, 4);
            Buffer.BlockCopy(msg, 0, frame, 4, msg.Length);
            try
            {
                lock (sendLock)
                {
                    stream.Write(frame, 0, frame.Length);
                }
            }
            catch (IOException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
        }

        private bool Read(byte[] buffer)
        {
            int read = 0;
            while (read < buffer.Length)
            {
                int n = stream.Read(buffer, read, buffer.Length - read);
                if (n <= 0)
                {
                    return false;
                }
                read += n;
            }
            return true;
        }
    }
}
