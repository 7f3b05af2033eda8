// Stand-in for the game server: one client's connection, answering each message from what the client sent.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using Mango;
using Mango.Net.RPC;

namespace GameServer
{
    /// <summary>
    /// One connection: frames of [u32 length][message] both ways. Login → BaseLogin (or a relogin with a reconnect key
    /// of the server's) → EntityAttached, CellAttached and AvatarAttriSync; StartFrame brings the server's AOI in; the
    /// RPCs get their replies.
    /// </summary>
    public class Session
    {
        public const uint PLAYER_EID = 100;
        public const uint MONSTER_EID = 201;
        public const uint OTHER_EID = 202;
        public const int DAMAGE = 10;

        private readonly TcpClient client;
        private readonly NetworkStream stream;
        private readonly Server server;
        private readonly object sendLock = new object();
        private readonly EntityDef playerDef;
        private readonly Dictionary<string, object> player;
        private string loginKey;

        public Session(TcpClient client, Server server)
        {
            this.client = client;
            this.server = server;
            playerDef = server.playerDef;
            player = server.player;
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
            server.Ended(this);
            client.Close();
        }

        /// <summary>
        /// Closes the connection (the client sees it dropped).
        /// </summary>
        public void Close()
        {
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
                        Send(new Message(MSGIDType.CLIENT_NOTIFY_ATTACH_BASEAPP).Add(VString.Instance, "127.0.0.1").Add(VUInt16.Instance, server.Port).Add(VString.Instance, loginKey));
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
                    bool known;
                    lock (server.sync)
                    {
                        known = server.reconnectKeys.Contains(key);
                    }
                    if (known)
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
                    lock (server.sync)
                    {
                        player["face"] = VUInt16.Instance.Decode(msg, ref i);
                        player["x"] = VInt32.Instance.Decode(msg, ref i);
                        player["y"] = VInt32.Instance.Decode(msg, ref i);
                        server.SendFrame(server.Entry(3, PLAYER_EID, playerDef, Server.Pick(player, "face", "x", "y")));
                    }
                    break;
                case MSGIDType.BASEAPP_CLIENT_START_FRAME:
                    server.StartFrame();
                    break;
                case MSGIDType.BASEAPP_CLIENT_TIME_REQ:
                    // Its type byte is the time stamp request's own (TimeStampReqPluto), not a MangoTimeMsgID code.
                    byte type = (byte)VUInt8.Instance.Decode(msg, ref i);
                    Send(new Message(MSGIDType.CLIENT_TIME_RESP).Add(VUInt8.Instance, type).Add(VUInt32.Instance, Server.Now()));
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
            lock (server.sync)
            {
                player.Clear();
                foreach (var kv in new Dictionary<string, object> { { "face", 0 }, { "x", 0 }, { "y", 0 }, { "configID", 1 }, { "hp", 1000 },
                    { "maxHp", 1000 }, { "speed", 500 }, { "nickName", passport }, { "level", 1 }, { "exp", 0 }, { "weapon", 1 },
                    { "head", 3 }, { "hair", 4 }, { "dress", 1 }, { "sceneID", 1001 }, { "MinorWeapon01", 101 } })
                {
                    player[kv.Key] = kv.Value;
                }
            }
        }

        private void HandleRpc(string func, object[] args)
        {
            Console.WriteLine("RPC " + func + " " + string.Join(" ", args));
            switch (func)
            {
                case "PingReq":
                    SendRpc("PingResp", args[0]);
                    break;
                case "GetServerTimeReq":
                    SendRpc("GetServerTimeResp", (byte)(ushort)args[0], server.ServerTime((MangoTimeMsgID)(ushort)args[0]));
                    break;
                case "StartFight":
                    SendRpc("StartFightResp");
                    break;
                case "UseSkillReq":
                    // The targets table's values are eids (the monster when empty); each takes DAMAGE. (UseSkillResp and
                    // UseMinorWeaponResp tell the other clients of a cast; the caster's own refuses them, EntityAvatar.)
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
                    lock (server.sync)
                    {
                        if (eids.Contains(MONSTER_EID) && server.entities.ContainsKey(MONSTER_EID))
                        {
                            // The monster's hp goes down by DAMAGE; at 0 it is dead (its state flag's death bit set).
                            var monster = server.entities[MONSTER_EID];
                            var changed = new Dictionary<string, object>();
                            monster.Value["hp"] = changed["hp"] = (uint)Math.Max(0, Convert.ToInt32(monster.Value["hp"]) - DAMAGE);
                            if ((uint)changed["hp"] == 0)
                            {
                                monster.Value["stateFlag"] = changed["stateFlag"] = 1UL;
                            }
                            Send(new Message(MSGIDType.CLIENT_OTHER_ENTITY_ATTRI_SYNC).Add(VUInt32.Instance, MONSTER_EID)
                                .Add(VUInt8.Instance, monster.Key.ID).AddProps(monster.Key, changed, false, false));
                        }
                    }
                    break;
                case "StopSkillActionReq":
                    SendRpc("StopSkillActionResp", PLAYER_EID, args[0], args[1], args[2], args[3], args[4]);
                    break;
                case "RoomReq":
                    // PlayerPickDrop (funcId 1): the drop goes to the avatar and leaves the AOI a second later, after
                    // its flight to the picker.
                    var drop = args[1] as LuaTable;
                    if ((int)args[0] == 1 && drop != null && drop.ContainsKey("dropEID"))
                    {
                        uint dropEid = Convert.ToUInt32(drop["dropEID"]);
                        lock (server.sync)
                        {
                            if (server.entities.ContainsKey(dropEid) && server.entities[dropEid].Key.Name == "Drop")
                            {
                                var picked = new LuaTable();
                                picked.Add("dropEID", dropEid);
                                picked.Add("pickEID", PLAYER_EID);
                                SendRpc("RoomResp", 1, picked);
                                server.Remove(dropEid, 1000);
                            }
                        }
                    }
                    break;
            }
        }

        private void Attach()
        {
            string reconnectKey = Guid.NewGuid().ToString("N");
            lock (server.sync)
            {
                server.reconnectKeys.Add(reconnectKey);
                server.session = this;
                Send(new Message(MSGIDType.CLIENT_ENTITY_ATTACHED).Add(VString.Instance, reconnectKey).Add(VUInt16.Instance, playerDef.ID)
                    .Add(VUInt32.Instance, PLAYER_EID).Add(VUInt64.Instance, 1).AddProps(playerDef, player, false, false));
                SendCellAttached();
                Send(new Message(MSGIDType.CLIENT_AVATAR_ATTRI_SYNC).AddProps(playerDef, Server.Pick(player, "level", "exp"), false, false));
            }
        }

        private void SendCellAttached()
        {
            lock (server.sync)
            {
                Send(new Message(MSGIDType.CLIENT_ENTITY_CELL_ATTACHED).Add(VUInt32.Instance, PLAYER_EID).Add(VUInt16.Instance, player["face"])
                    .Add(VInt32.Instance, player["x"]).Add(VInt32.Instance, player["y"]).AddProps(playerDef, Server.Pick(player, "hp", "maxHp", "speed"), false, false));
            }
        }

        private void SendRpc(string func, params object[] args)
        {
            Send(new RpcRespPluto().Encode(playerDef.TryGetClientMethod(func), args));
        }

        private void Send(Message msg)
        {
            Send(msg.ToArray());
        }

        /// <summary>
        /// Writes one message as a frame; a closed connection is ignored.
        /// </summary>
        public void Send(byte[] msg)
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
