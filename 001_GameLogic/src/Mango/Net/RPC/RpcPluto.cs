using System;
using System.Collections.Generic;

namespace Mango.Net.RPC
{
    /// <summary>
    /// A remote call of the player's entity: [33 BASEAPP_CLIENT_RPCALL][u16 base method id][args] for a base method,
    /// [35 BASEAPP_CLIENT_RPC2CELL_VIA_BASE][u16 cell method id][args] for a cell method; each argument is encoded by the
    /// method's declared type.
    /// </summary>
    public class RpcCallPluto : Pluto
    {
        /// <summary>
        /// The call's bytes, or null (logged) when entity has no such base or cell method or the argument count differs.
        /// </summary>
        public byte[] Encode(EntityDef entity, string func, params object[] args)
        {
            if (entity == null)
            {
                LoggerHelper.Error("RpcCall " + func + ": no entity attached");
                return null;
            }
            MSGIDType msgId = MSGIDType.BASEAPP_CLIENT_RPCALL;
            EntityDefMethod method = entity.TryGetBaseMethod(func);
            if (method == null)
            {
                msgId = MSGIDType.BASEAPP_CLIENT_RPC2CELL_VIA_BASE;
                method = entity.TryGetCellMethod(func);
            }
            if (method == null)
            {
                LoggerHelper.Error("RpcCall: " + entity.Name + " has no base or cell method " + func);
                return null;
            }
            args = args ?? new object[0];
            if (args.Length != method.ArgsType.Count)
            {
                LoggerHelper.Error(string.Format("RpcCall {0}: {1} arguments given, {2} declared", func, args.Length, method.ArgsType.Count));
                return null;
            }
            FuncName = func;
            Push(VUInt16.Instance.Encode(msgId));
            Push(VUInt16.Instance.Encode(method.FuncID));
            for (int i = 0; i < args.Length; i++)
            {
                Push(method.ArgsType[i].Encode(args[i]));
            }
            byte[] data = new byte[m_unLen];
            Buffer.BlockCopy(m_szBuff, 0, data, 0, m_unLen);
            EndPluto(data);
            return data;
        }

        /// <summary>
        /// Reads a call as the server does: the method id, then the arguments by the method's types (against
        /// CurrentEntity's base or cell methods, by the message id).
        /// </summary>
        public static RpcCallPluto DecodeCall(EntityDef entity, byte[] data)
        {
            int index = 0;
            var msgId = (MSGIDType)(ushort)VUInt16.Instance.Decode(data, ref index);
            ushort funcId = (ushort)VUInt16.Instance.Decode(data, ref index);
            EntityDefMethod method = msgId == MSGIDType.BASEAPP_CLIENT_RPCALL ? entity.TryGetBaseMethod(funcId) : entity.TryGetCellMethod(funcId);
            if (method == null)
            {
                return null;
            }
            var pluto = new RpcCallPluto();
            pluto.FuncName = method.FuncName;
            pluto.Arguments = ReadArgs(method, data, ref index);
            return pluto;
        }

        internal static object[] ReadArgs(EntityDefMethod method, byte[] data, ref int index)
        {
            var args = new object[method.ArgsType.Count];
            for (int i = 0; i < args.Length; i++)
            {
                args[i] = method.ArgsType[i].Decode(data, ref index);
            }
            return args;
        }

        protected override void DoDecode(byte[] data, ref int unLen)
        {
        }

        public override void HandleData()
        {
        }
    }

    /// <summary>
    /// A call from the server to a client method of the player's entity: [5 CLIENT_RPC_RESP][u16 client method id]
    /// [args by its types]. HandleData raises "RPC_" + method name with the arguments (EntityBase's listeners).
    /// </summary>
    public class RpcRespPluto : Pluto
    {
        /// <summary>
        /// The event prefix EntityBase.AddRpcListeners registers under.
        /// </summary>
        public const string RPC_EVENT_PREFIX = "RPC_";

        protected override void DoDecode(byte[] data, ref int unLen)
        {
            ushort funcId = (ushort)VUInt16.Instance.Decode(data, ref unLen);
            EntityDefMethod method = CurrentEntity == null ? null : CurrentEntity.TryGetClientMethod(funcId);
            if (method == null)
            {
                LoggerHelper.Error("RPC resp: no client method " + funcId + " in " + CurrentEntity);
                Arguments = new object[0];
                return;
            }
            FuncName = method.FuncName;
            Arguments = RpcCallPluto.ReadArgs(method, data, ref unLen);
        }

        public override void HandleData()
        {
            if (FuncName != null)
            {
                EventDispatcher.TriggerEvent_Objects(RPC_EVENT_PREFIX + FuncName, Arguments);
            }
        }

        /// <summary>
        /// Builds the message (as the server sends it): the client method's id, then the arguments by its types.
        /// </summary>
        public byte[] Encode(EntityDefMethod method, params object[] args)
        {
            Push(VUInt16.Instance.Encode(MSGIDType.CLIENT_RPC_RESP));
            Push(VUInt16.Instance.Encode(method.FuncID));
            for (int i = 0; i < method.ArgsType.Count; i++)
            {
                Push(method.ArgsType[i].Encode(args[i]));
            }
            byte[] data = new byte[m_unLen];
            Buffer.BlockCopy(m_szBuff, 0, data, 0, m_unLen);
            EndPluto(data);
            return data;
        }

        internal static Pluto Create()
        {
            return new RpcRespPluto();
        }
    }
}
