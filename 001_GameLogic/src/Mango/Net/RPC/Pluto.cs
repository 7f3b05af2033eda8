using System;
using System.Collections.Generic;
using System.Reflection;

namespace Mango.Net.RPC
{
    /// <summary>
    /// One message of the game protocol: [u16 MSGIDType][fields...]. Subclasses build the messages the client sends
    /// (Encode: Push the id, then the fields, then copy m_unLen bytes of m_szBuff) and read the ones it receives
    /// (DoDecode fills Arguments, HandleData raises the event).
    /// </summary>
    public abstract class Pluto
    {
        private const int INIT_BUFF_SIZE = 64;

        /// <summary>
        /// The class that reads each message id the client receives; each has an internal static Pluto Create().
        /// </summary>
        private static readonly Dictionary<MSGIDType, string> m_plutoNames = new Dictionary<MSGIDType, string>
        {
            { MSGIDType.CLIENT_LOGIN_RESP, "LoginPluto" },
            { MSGIDType.CLIENT_NOTIFY_ATTACH_BASEAPP, "BaseLoginPluto" },
            { MSGIDType.CLIENT_ENTITY_ATTACHED, "EntityAttachedPluto" },
            { MSGIDType.CLIENT_AVATAR_ATTRI_SYNC, "AvatarAttriSyncPluto" },
            { MSGIDType.CLIENT_RPC_RESP, "RpcRespPluto" },
            { MSGIDType.CLIENT_ENTITY_CELL_ATTACHED, "EntityCellAttachedPluto" },
            { MSGIDType.CLIENT_OTHER_ENTITY_ATTRI_SYNC, "OtherAttriSyncPluto" },
            { MSGIDType.CLIENT_ENTITY_POS_TELEPORT, "EntityPosTeleportPluto" },
            { MSGIDType.CLIENT_CHECK_RESP, "CheckDefMD5Pluto" },
            { MSGIDType.CLIENT_RELOGIN_KEY_NOT_EXIT, "ReConnectKeyNotExitPluto" },
            { MSGIDType.CLIENT_AOI, "ClientAOIPluto" },
            { MSGIDType.CLIENT_TIME_RESP, "TimeStampRespPluto" },
        };

        private static readonly Dictionary<ushort, Func<Pluto>> m_creators = new Dictionary<ushort, Func<Pluto>>();

        /// <summary>
        /// The send buffer and the count of bytes pushed into it.
        /// </summary>
        protected byte[] m_szBuff;
        protected int m_unLen;

        /// <summary>
        /// The eid of the player's own entity (set when it is attached); AOI frames route its updates apart.
        /// </summary>
        public static uint m_myselfEntityId;

        protected Pluto()
        {
            m_szBuff = new byte[INIT_BUFF_SIZE];
            m_unLen = 0;
        }

        /// <summary>
        /// The definition of the player's own entity, set when it is attached.
        /// </summary>
        public static EntityDef CurrentEntity { get; set; }

        /// <summary>
        /// The name of the decoded message or call.
        /// </summary>
        public string FuncName { get; set; }

        /// <summary>
        /// The decoded fields.
        /// </summary>
        public object[] Arguments { get; protected set; }

        /// <summary>
        /// Appends bytes to the send buffer, growing it as needed.
        /// </summary>
        protected void Push(byte[] bytes)
        {
            if (m_unLen + bytes.Length > m_szBuff.Length)
            {
                Array.Resize(ref m_szBuff, Math.Max(m_szBuff.Length * 2, m_unLen + bytes.Length));
            }
            Buffer.BlockCopy(bytes, 0, m_szBuff, m_unLen, bytes.Length);
            m_unLen += bytes.Length;
        }

        /// <summary>
        /// Finishes an encoded message. The messages go out as they are (the connection frames them), so this leaves
        /// the bytes unchanged and resets the buffer for another Encode.
        /// </summary>
        protected void EndPluto(byte[] msg)
        {
            m_unLen = 0;
        }

        /// <summary>
        /// Reads the fields after the message id, starting at unLen.
        /// </summary>
        protected abstract void DoDecode(byte[] data, ref int unLen);

        /// <summary>
        /// Acts on the decoded message (raises its event).
        /// </summary>
        public abstract void HandleData();

        /// <summary>
        /// Decodes one whole message: its u16 id picks the Pluto (ids the client doesn't read give the
        /// NotImplementedPluto), which reads the rest.
        /// </summary>
        public static Pluto Decode(byte[] msg)
        {
            int index = 0;
            ushort id = (ushort)VUInt16.Instance.Decode(msg, ref index);
            Pluto pluto = GetCreator(id)();
            pluto.DoDecode(msg, ref index);
            return pluto;
        }
    
        /// <summary>
        /// The Create of the id's class, found once by name (NotImplementedPluto's for an id the client doesn't read).
        /// </summary>
        private static Func<Pluto> GetCreator(ushort id)
        {
            lock (m_creators)
            {
                Func<Pluto> create;
                if (!m_creators.TryGetValue(id, out create))
                {
                    string name;
                    if (!m_plutoNames.TryGetValue((MSGIDType)id, out name))
                    {
                        name = "NotImplementedPluto";
                    }
                    Type type = typeof(Pluto).Assembly.GetType(typeof(Pluto).Namespace + "." + name);
                    MethodInfo method = type == null ? null : type.GetMethod("Create", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
                    if (method == null)
                    {
                        throw new NotSupportedException("no Pluto reads message " + id + " (" + name + ")");
                    }
                    create = (Func<Pluto>)Delegate.CreateDelegate(typeof(Func<Pluto>), method);
                    m_creators[id] = create;
                }
                return create;
            }
        }
    }
}
