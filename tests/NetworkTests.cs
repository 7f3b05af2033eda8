/*
 * Tests for the network layer: a dropped TCP connection, the client plutos' encoding, the server
 * plutos' decoding into dispatcher events, the value codecs and the entity definition parser. Read
 * decodes bytes in the order the other side does and checks that every byte is used. Handle
 * decodes a message, runs HandleData and returns the arguments of one event key, with a temporary
 * listener. Messages are built with Message and AddProps from the definitions that LoadDefs reads
 * from the repository's entity_defs folder. The parser test loads its own texts and reloads those
 * definitions in finally.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using GameServer;
using Mango;
using Mango.Net;
using Mango.Net.RPC;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The network layer: a dropped connection, the Plutos' bytes both ways, the codecs and the entity definition
    /// parser.
    /// </summary>
    public class NetworkTests
    {
        /// <summary>
        /// The entity definitions that the pluto tests load and that the parser test restores.
        /// </summary>
        static readonly string defsFolder = Path.Combine(TestEngine.repo, "001_GameLogic/Resources/data/entity_defs");

        /// <summary>
        /// Reads a message as the other side does: the u16 id, then one value per codec; the whole message is used.
        /// </summary>
        static object[] Read(byte[] msg, params VObject[] codecs)
        {
            int index = 0;
            // The first u16 is the message id; each codec then reads its value from the running
            // index.
            var values = new List<object> { (MSGIDType)(ushort)VUInt16.Instance.Decode(msg, ref index) };
            foreach (VObject codec in codecs)
            {
                values.Add(codec.Decode(msg, ref index));
            }
            // Every byte of the message must be used by the codecs listed.
            Assert.Equal(msg.Length, index);
            return values.ToArray();
        }

        /// <summary>
        /// Decodes and handles one message, returning the arguments the event key received.
        /// </summary>
        static object[] Handle(byte[] msg, string eventKey)
        {
            object[] got = null;
            Action<object[]> listener = args => got = args;
            // The listener is removed in finally, so a failed handler does not leave it behind for
            // later tests.
            EventDispatcher.AddEventListener_Objects(eventKey, listener);
            try
            {
                Pluto.Decode(msg).HandleData();
            }
            finally
            {
                EventDispatcher.RemoveEventListener_Objects(eventKey, listener);
            }
            // A message that never raises the key fails here rather than with a null later.
            Assert.NotNull(got);
            return got;
        }

        [Fact]
        public void ServerProxy_ReportsAConnectionTheServerDrops()
        {
            // Port 0 lets the system pick a free loopback port.
            var server = new TcpListener(IPAddress.Loopback, 0);
            server.Start();
            bool lost = false;
            Action onLost = () => lost = true;
            EventDispatcher.AddEventListener(FrameworkEvent.NetworkEvent.KeepAliveTimeout, onLost);
            try
            {
                Assert.True(ServerProxy.Instance.Connect("127.0.0.1", ((IPEndPoint)server.LocalEndpoint).Port, ServerProxy.DEFAULT_TIMEOUT));
                // The server accepts and closes at once; the proxy must notice on a later Update.
                server.AcceptTcpClient().Close();
                // Update is called in every wait loop, because that is where the loss is found and
                // the timeout event is raised.
                TestEngine.RunUntil(() => { ServerProxy.Instance.Update(); return lost; });
                Assert.False(ServerProxy.Instance.Connected);
            }
            finally
            {
                EventDispatcher.RemoveEventListener(FrameworkEvent.NetworkEvent.KeepAliveTimeout, onLost);
                server.Stop();
            }
        }

        [Fact]
        public void ClientPlutos_EncodeTheFieldsTheServerReads()
        {
            GameServer.Program.LoadDefs(defsFolder);
            var s = VString.Instance;
            // Each client message encodes its id followed by its fields in order; for login these
            // are three strings.
            Assert.Equal(new object[] { MSGIDType.LOGINAPP_LOGIN, "a", "b", "c" }, Read(new LoginPluto().Encode("a", "b", "c"), s, s, s));
            Assert.Equal(new object[] { MSGIDType.BASEAPP_CLIENT_LOGIN, "key" }, Read(new BaseLoginPluto().Encode("key"), s));
            Assert.Equal(new object[] { MSGIDType.BASEAPP_CLIENT_MOVE_REQ, (ushort)90, -5, 7 },
                Read(new MovePluto().Encode(90, -5, 7), VUInt16.Instance, VInt32.Instance, VInt32.Instance));
            byte[] md5 = { 0xab, 0x01 };
            // The MD5 bytes are sent as FormatMD5's string, followed by the byte 1.
            Assert.Equal(new object[] { MSGIDType.LOGINAPP_CHECK, Utils.FormatMD5(md5), (byte)1 },
                Read(new CheckDefMD5Pluto().Encode(md5), s, VUInt8.Instance));
            Assert.Equal(new object[] { MSGIDType.BASEAPP_CLIENT_START_FRAME, 9u }, Read(new AOIStartFramePluto().Encode(9), VUInt32.Instance));
            Assert.Equal(new object[] { MSGIDType.BASEAPP_CLIENT_TIME_REQ, (byte)1 }, Read(new TimeStampReqPluto().Encode(), VUInt8.Instance));
            Assert.Equal(new object[] { MSGIDType.BASEAPP_CLIENT_RELOGIN, "k" }, Read(new ReConnectPluto().Encode("k"), s));
            // The cell attach request is the id alone.
            Assert.Equal(new object[] { MSGIDType.BASEAPP_CLIENT_CELL_ATTACH_REQ }, Read(new EntityCellAttachReqPluto().Encode()));

            // An RPC goes by the method's id and declared types: base methods as 33, cell methods as 35.
            EntityDef player = DefParser.Instance.GetEntityByName("Player");
            // PingReq is a base method: it goes as RPCALL and its 5 is decoded as the declared
            // uint.
            byte[] ping = new RpcCallPluto().Encode(player, "PingReq", 5);
            Assert.Equal(MSGIDType.BASEAPP_CLIENT_RPCALL, (MSGIDType)BitConverter.ToUInt16(ping, 0));
            var call = RpcCallPluto.DecodeCall(player, ping);
            Assert.Equal("PingReq", call.FuncName);
            Assert.Equal(new object[] { 5u }, call.Arguments);
            var targets = new LuaTable();
            targets.Add(1, 201);
            // UseSkillReq is a cell method, so it goes through the base. The table's key 1 comes
            // back as the string "1" with the value 201.0.
            byte[] skill = new RpcCallPluto().Encode(player, "UseSkillReq", 3, (ushort)1, 2, -2, targets);
            Assert.Equal(MSGIDType.BASEAPP_CLIENT_RPC2CELL_VIA_BASE, (MSGIDType)BitConverter.ToUInt16(skill, 0));
            Assert.Equal(201.0, ((LuaTable)RpcCallPluto.DecodeCall(player, skill).Arguments[4])["1"]);
            // An unknown method and a call missing its argument both give null rather than bytes.
            Assert.Null(new RpcCallPluto().Encode(player, "NoSuchReq"));
            Assert.Null(new RpcCallPluto().Encode(player, "PingReq"));
        }

        [Fact]
        public void ServerPlutos_DecodeIntoTheEventsTheGameListensFor()
        {
            GameServer.Program.LoadDefs(defsFolder);
            EntityDef player = DefParser.Instance.GetEntityByName("Player");
            EntityDef monster = DefParser.Instance.GetEntityByName("Monster");
            // The property values reused for every message; x and y are in hundredths.
            var props = new Dictionary<string, object> { { "nickName", "n" }, { "hp", 7 }, { "level", 3 }, { "x", 150 }, { "y", -250 } };

            // A result byte of 0 is read as SUCCESS.
            Assert.Equal(Events.LoginResult.SUCCESS, Handle(new Message(MSGIDType.CLIENT_LOGIN_RESP).Add(VUInt8.Instance, 0).ToArray(), Events.PlutoEvents.Login)[0]);
            Assert.Equal(new object[] { "127.0.0.1", 7010, "key" }, Handle(new Message(MSGIDType.CLIENT_NOTIFY_ATTACH_BASEAPP)
                .Add(VString.Instance, "127.0.0.1").Add(VUInt16.Instance, 7010).Add(VString.Instance, "key").ToArray(), Events.PlutoEvents.BaseLogin));

            // Attaching raises the reconnect key first, then the entity, which becomes CurrentEntity.
            byte[] attach = new Message(MSGIDType.CLIENT_ENTITY_ATTACHED).Add(VString.Instance, "rk").Add(VUInt16.Instance, player.ID)
                .Add(VUInt32.Instance, 100).Add(VUInt64.Instance, 5).AddProps(player, props, false, false).ToArray();
            // The same attach message is handled twice, once for each event it raises.
            Assert.Equal("rk", Handle(attach, Events.PlutoEvents.ReconnectKey)[0]);
            var attached = (BaseAttachedInfo)Handle(attach, Events.PlutoEvents.EntityAttached)[0];
            Assert.Equal((100u, 5ul, "n", (byte)3), (attached.eid, attached.dbid, attached.GetValueOrDefault<string>("nickName"), attached.GetValueOrDefault<byte>("level")));
            Assert.Same(player, Pluto.CurrentEntity);

            var cell = (CellAttachedInfo)Handle(new Message(MSGIDType.CLIENT_ENTITY_CELL_ATTACHED).Add(VUInt32.Instance, 100).Add(VUInt16.Instance, 90)
                .Add(VInt32.Instance, 150).Add(VInt32.Instance, -250).AddProps(player, props, false, false).ToArray(), Events.PlutoEvents.CellAttached)[0];
            // Positions are divided by 100: 150 becomes 1.5 and -250 becomes -2.5.
            Assert.Equal(((ushort)90, 1.5f, -2.5f, 7u), (cell.face, cell.position.x, cell.position.z, cell.GetValueOrDefault<uint>("hp")));
            var sync = (AttachedInfo)Handle(new Message(MSGIDType.CLIENT_AVATAR_ATTRI_SYNC).AddProps(player, props, false, false).ToArray(), Events.PlutoEvents.AvatarAttriSync)[0];
            Assert.Equal((byte)3, sync.GetValueOrDefault<byte>("level"));
            var other = (AttachedInfo)Handle(new Message(MSGIDType.CLIENT_OTHER_ENTITY_ATTRI_SYNC).Add(VUInt32.Instance, 201).Add(VUInt8.Instance, monster.ID)
                .AddProps(monster, props, false, false).ToArray(), Events.PlutoEvents.OtherEntityAttriSync)[0];
            Assert.Equal((201u, 7u), (other.eid, other.GetValueOrDefault<uint>("hp")));

            // An AOI frame: adds and updates by AOI properties, removes by eid alone, the own eid to the myself slot.
            var frame = (AOIFrame)Handle(new Message(MSGIDType.CLIENT_AOI).Add(VUInt64.Instance, 4)
                .Add(VUInt8.Instance, 1).Add(VUInt32.Instance, 201).Add(VUInt8.Instance, monster.ID).AddProps(monster, props, true, true)
                .Add(VUInt8.Instance, 2).Add(VUInt32.Instance, 202)
                .Add(VUInt8.Instance, 3).Add(VUInt32.Instance, 100).Add(VUInt8.Instance, player.ID).AddProps(player, props, true, true).ToArray(), Events.PlutoEvents.AOI)[0];
            Assert.Equal(4ul, frame.frameID);
            // The added monster's first position comes from its x of 150, which gives 1.5.
            Assert.Equal(1.5f, frame.newEntityDic[201].firstPosition.x);
            Assert.Equal(new[] { 202u }, frame.removeEidList);
            Assert.Equal("n", frame.myselfUpdateInfo.GetValueOrDefault<string>("nickName"));

            // The teleport is only decoded, not handled, and its arguments are read: 300 and 400
            // become 3 and 4.
            var teleport = (CellAttachedInfo)Pluto.Decode(new Message(MSGIDType.CLIENT_ENTITY_POS_TELEPORT).Add(VUInt32.Instance, 201)
                .Add(VInt32.Instance, 300).Add(VInt32.Instance, 400).Add(VUInt8.Instance, 7).ToArray()).Arguments[0];
            Assert.Equal((201u, 3f, 4f, (ushort)7), (teleport.eid, teleport.position.x, teleport.position.z, teleport.face));
            Assert.Equal(new object[] { (byte)1, 99u }, Handle(new Message(MSGIDType.CLIENT_TIME_RESP).Add(VUInt8.Instance, 1).Add(VUInt32.Instance, 99).ToArray(), Events.PlutoEvents.Timestamp.Resp));
            // A check result of 1 is read as the definition mismatch.
            Assert.Equal(Events.DefCheckResult.ENUM_LOGIN_CHECK_ENTITY_DEF_NOMATCH, Handle(new Message(MSGIDType.CLIENT_CHECK_RESP).Add(VUInt8.Instance, 1).ToArray(), Events.PlutoEvents.CheckDef)[0]);
            // The reconnect-key message raises its event with no arguments.
            Assert.Empty(Handle(new Message(MSGIDType.CLIENT_RELOGIN_KEY_NOT_EXIT).ToArray(), Events.FrameworkEvent.NetworkEvent.ReconnectKeyNotExist));

            // A server call of a client method raises "RPC_" + its name with the arguments by its types.
            var harms = new LuaTable();
            harms.Add(201, 10);
            // HarmResp's arguments are read by its declared types: two uints, then tables whose
            // numbers come back as doubles.
            object[] harm = Handle(new RpcRespPluto().Encode(player.TryGetClientMethod("HarmResp"), 100, 3, harms, new LuaTable()), "RPC_HarmResp");
            Assert.Equal((100u, 3u, 10.0), ((uint)harm[0], (uint)harm[1], (double)((LuaTable)harm[2])["201"]));
            // A multi-login notice decodes to a NotImplementedPluto.
            Assert.Equal("NotImplementedPluto", Pluto.Decode(new Message(MSGIDType.CLIENT_NOTIFY_MULTILOGIN).ToArray()).GetType().Name);
        }

        [Fact]
        public void Codecs_RoundTripTheirExactTypes()
        {
            // Each case holds a value and its encoded length. "héllo" is 6 bytes in UTF-8 but 8
            // when encoded, and the 3-byte blob is 5, so each carries 2 bytes beyond its data.
            var cases = new (VObject codec, object value, int length)[]
            {
                (VUInt8.Instance, (byte)200, 1), (VInt8.Instance, (sbyte)-3, 1), (VUInt16.Instance, (ushort)65000, 2), (VInt16.Instance, (short)-2, 2),
                (VUInt32.Instance, 4000000000u, 4), (VInt32.Instance, -7, 4), (VUInt64.Instance, ulong.MaxValue, 8), (VInt64.Instance, -8L, 8),
                (VFloat.Instance, 1.5f, 4), (VDouble.Instance, -2.25, 8), (VBoolean.Instance, true, 1), (VString.Instance, "héllo", 8),
                (VBLOB.Instance, new byte[] { 1, 2, 3 }, 5), (VEmpty.Instance, null, 0),
            };
            foreach (var c in cases)
            {
                byte[] bytes = c.codec.Encode(c.value);
                Assert.Equal(c.length, bytes.Length);
                int index = 0;
                // An extra byte is appended to show that decoding stops at the value's own length.
                object back = c.codec.Decode(bytes.Concat(new byte[] { 9 }).ToArray(), ref index);
                Assert.Equal(c.length, index);
                if (c.value != null)
                {
                    Assert.Equal(c.value, back);
                    // The value must come back as the codec's own type, not just as an equal one.
                    Assert.Equal(c.codec.VValueType, back.GetType());
                }
            }
            // Message ids encode as their u16 value.
            Assert.Equal(new byte[] { 31, 0 }, VUInt16.Instance.Encode(MSGIDType.LOGINAPP_LOGIN));
        }

        [Fact]
        public void VLuaTable_CarriesNestedTablesAsLuaText()
        {
            var inner = new LuaTable();
            // The string holds a comma, quotes and a brace, so the Lua text must quote it for it
            // to survive.
            inner.Add(1, "a,\"b\"}");
            inner.Add("flag", true);
            var table = new LuaTable();
            table.Add("sub", inner);
            table.Add(2, 1.5);
            int index = 0;
            var back = (LuaTable)VLuaTable.Instance.Decode(VLuaTable.Instance.Encode(table), ref index);
            Assert.Equal(table.ToString(), back.ToString());
            // "sub" is a string key, while 2 is a number key even though it is looked up as "2".
            Assert.True(back.IsKeyString("sub"));
            Assert.False(back.IsKeyString("2"));
            index = 0;
            // Plain Lua text sent as a string also decodes to a table, with list items under "1"
            // and "2".
            var plain = (LuaTable)VLuaTable.Instance.Decode(VString.Instance.Encode("{ 10, 20, name = 'x' }"), ref index);
            Assert.Equal((10.0, 20.0, "x"), ((double)plain["1"], (double)plain["2"], (string)plain["name"]));
        }

        [Fact]
        public void DefParser_NumbersEntitiesAndMembers_LooksUpParents_AndHashesMd5Files()
        {
            string parent = "<root><Properties><hp><Type>UINT32</Type><Client>TRUE</Client><AOI>TRUE</AOI></hp></Properties>"
                + "<ClientMethods><Hello><a>UINT8</a></Hello></ClientMethods></root>";
            string child = "<root><Include>Base.xml</Include><Properties><secret><Type>STRING</Type></secret>"
                + "<name><Type>STRING</Type><Client>TRUE</Client></name></Properties>"
                + "<ClientMethods><Bye/></ClientMethods>"
                + "<BaseMethods><Hidden><a>UINT8</a></Hidden><Shown><Exposed/><a>UINT16</a><b>LUA_TABLE</b></Shown></BaseMethods></root>";
            var texts = new Dictionary<string, string>
            {
                { "entities", "<root><Skipped>0</Skipped><!-- a comment counts --><Hero>3</Hero><Base>1</Base></root>" },
                { "Hero", child }, { "Base", parent },
            };
            // Ids follow node order from 1, the comment included: Skipped 1, comment 2, Hero 3,
            // Base 4. Skipped has no text, so it is not defined.
            DefParser.Instance.InitFromTexts(texts);
            try
            {
                EntityDef hero = DefParser.Instance.GetEntityByName("Hero");
                Assert.Null(DefParser.Instance.GetEntityByName("Skipped"));
                Assert.Equal((ushort)3, hero.ID);
                Assert.Same(hero, DefParser.Instance.GetEntityByID(3));
                // Base gets 4 from its position; the 1 inside its node is not used as the id.
                Assert.Equal((ushort)4, DefParser.Instance.GetEntityByName("Base").ID);

                // Properties count from the include on, server-only ones too; AOI ones are also kept apart.
                Assert.Equal(new ushort[] { 0, 2 }, hero.Properties.Keys.OrderBy(k => k));
                Assert.Equal("name", hero.Properties[2].Name);
                Assert.Equal(new ushort[] { 0 }, hero.AOIProperties.Keys);

                // The child's own ClientMethods are added to the included ones; Parent is the included entity.
                Assert.Same(DefParser.Instance.GetEntityByName("Base"), hero.Parent);
                // The included Hello is method 0, and the child's own Bye comes after it as 1.
                Assert.Equal((ushort)1, hero.TryGetClientMethod("Bye").FuncID);
                Assert.Equal("Hello", hero.TryGetClientMethod((ushort)0).FuncName);
                Assert.Null(hero.TryGetClientMethod("Nope"));

                // A base method without Exposed is left out but keeps its id.
                Assert.Null(hero.TryGetBaseMethod("Hidden"));
                EntityDefMethod shown = hero.TryGetBaseMethod("Shown");
                Assert.Equal((ushort)1, shown.FuncID);
                Assert.Equal(new VObject[] { VUInt16.Instance, VLuaTable.Instance }, shown.ArgsType);

                // With this set of texts, DefMd5 equals the MD5 of Hero's text.
                Assert.Equal(MD5.HashData(Encoding.UTF8.GetBytes(child)), DefParser.Instance.DefMd5);
            }
            finally
            {
                // The real definitions are reloaded, because the parser is a shared instance.
                GameServer.Program.LoadDefs(defsFolder);
            }
        }
    }
}
