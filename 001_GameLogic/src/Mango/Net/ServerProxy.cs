using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using Mango.Net.RPC;

namespace Mango.Net
{
    /// <summary>
    /// The client's one connection to the game server. Each message (a Pluto's bytes) travels as one frame: a u32
    /// byte count (little-endian), then the message. A receive thread queues the frames; Update decodes and handles
    /// them on the main thread, so their events fire there. A connection the server drops raises
    /// FrameworkEvent.NetworkEvent.KeepAliveTimeout there too.
    /// </summary>
    public class ServerProxy
    {
        /// <summary>
        /// Connect timeout in milliseconds when none is given.
        /// </summary>
        public static int DEFAULT_TIMEOUT = 5000;

        /// <summary>
        /// A timeout that never ends (wait until the connection succeeds or fails).
        /// </summary>
        public static int INFINITY_TIMEOUT = -1;

        /// <summary>
        /// Largest frame accepted from the server.
        /// </summary>
        private const int MAX_FRAME_LENGTH = 16 * 1024 * 1024;

        private static readonly ServerProxy m_instance = new ServerProxy();

        /// <summary>
        /// The key the server gave for reconnecting (raised as PlutoEvents.ReconnectKey).
        /// </summary>
        public string reConnectKey;

        /// <summary>
        /// Milliseconds Disconnect lets unsent data go out before closing.
        /// </summary>
        public int closeTimeout = 1000;

        private readonly ConcurrentQueue<byte[]> received = new ConcurrentQueue<byte[]>();
        private readonly object sendLock = new object();
        private TcpClient client;
        private NetworkStream stream;
        private Thread receiveThread;
        private volatile bool connected;
        private volatile bool lost;

        public static ServerProxy Instance
        {
            get { return m_instance; }
        }

        /// <summary>
        /// Whether the connection is open.
        /// </summary>
        public bool Connected
        {
            get { return connected; }
        }

        /// <summary>
        /// Connects over TCP (closing any earlier connection), waiting at most timeout ms (INFINITY_TIMEOUT or less
        /// than 0: no limit); false when it fails.
        /// </summary>
        public bool Connect(string ip, int port, int timeout)
        {
            Disconnect();
            lost = false;
            var tcp = new TcpClient();
            try
            {
                var task = tcp.ConnectAsync(ip, port);
                if (!task.Wait(timeout < 0 ? Timeout.Infinite : timeout) || !tcp.Connected)
                {
                    LoggerHelper.Error(string.Format("connect {0}:{1} timed out", ip, port));
                    tcp.Close();
                    return false;
                }
            }
            catch (Exception ex)
            {
                LoggerHelper.Error(string.Format("connect {0}:{1} failed: {2}", ip, port, ex.GetBaseException().Message));
                tcp.Close();
                return false;
            }
            tcp.NoDelay = true;
            client = tcp;
            stream = tcp.GetStream();
            connected = true;
            receiveThread = new Thread(() => ReceiveLoop(tcp, stream)) { IsBackground = true, Name = "ServerProxy.Receive" };
            receiveThread.Start();
            LoggerHelper.Info(string.Format("connected to {0}:{1}", ip, port));
            return true;
        }

        /// <summary>
        /// Closes the connection; messages already received stay queued for Update.
        /// </summary>
        public void Disconnect()
        {
            TcpClient tcp = client;
            client = null;
            connected = false;
            if (tcp != null)
            {
                try
                {
                    tcp.Client.Close(Math.Max(0, closeTimeout / 1000));
                }
                catch (Exception)
                {
                }
                tcp.Close();
            }
            stream = null;
        }

        /// <summary>
        /// Decodes and handles the messages received since the last call (call once a frame on the main thread), then
        /// reports a lost connection.
        /// </summary>
        public void Update()
        {
            byte[] msg;
            while (received.TryDequeue(out msg))
            {
                try
                {
                    Pluto.Decode(msg).HandleData();
                }
                catch (Exception ex)
                {
                    LoggerHelper.Except(ex, "handling message " + (msg.Length >= 2 ? BitConverter.ToUInt16(msg, 0).ToString() : "?"));
                }
            }
            if (lost)
            {
                lost = false;
                EventDispatcher.TriggerEvent(FrameworkEvent.NetworkEvent.KeepAliveTimeout);
            }
        }

        /// <summary>
        /// Calls a base (or else cell) method of the player's entity with the arguments its definition declares.
        /// </summary>
        public void RpcCall(string func, params object[] args)
        {
            Send(new RpcCallPluto().Encode(Pluto.CurrentEntity, func, args));
        }

        /// <summary>
        /// Logs in to the login app with the given strings (passport, password, login arguments).
        /// </summary>
        public void Login(params string[] args)
        {
            Send(new LoginPluto().Encode(args));
        }

        /// <summary>
        /// Logs in to the base app with the token from the BaseLogin reply.
        /// </summary>
        public void BaseLogin(string token)
        {
            Send(new BaseLoginPluto().Encode(token));
        }

        /// <summary>
        /// Asks to move the player to (x, y) in server units (×0.01 of the scene's x, z), facing face.
        /// </summary>
        public void Move(ushort face, int x, int y)
        {
            Send(new MovePluto().Encode(face, x, y));
        }

        /// <summary>
        /// Sends the entity definitions' md5 (DefParser.DefMd5) for the server to check.
        /// </summary>
        public void CheckDefMD5(byte[] md5)
        {
            Send(new CheckDefMD5Pluto().Encode(md5));
        }

        /// <summary>
        /// Asks the server to start the AOI frames of the entity.
        /// </summary>
        public void StartFrame(uint eid)
        {
            Send(new AOIStartFramePluto().Encode(eid));
        }

        /// <summary>
        /// Asks for the server's time (answered by PlutoEvents.Timestamp.Resp).
        /// </summary>
        public void GetTimestamp()
        {
            Send(new TimeStampReqPluto().Encode());
        }

        /// <summary>
        /// After a relogin, asks the server to attach the player's cell again (answered by PlutoEvents.CellAttached).
        /// </summary>
        public void CheckAndUpdateCellWhenRelogin()
        {
            Send(new EntityCellAttachReqPluto().Encode());
        }

        /// <summary>
        /// Sends the reconnect key over the current connection; false when there is no key or no connection.
        /// </summary>
        public bool SendReConnectKey()
        {
            if (string.IsNullOrEmpty(reConnectKey))
            {
                LoggerHelper.Warning("no reconnect key");
                return false;
            }
            return Send(new ReConnectPluto().Encode(reConnectKey));
        }

        /// <summary>
        /// Keeps the reconnect key the server sent.
        /// </summary>
        public void ReConnectKeyHandler(string key)
        {
            reConnectKey = key;
        }

        /// <summary>
        /// Writes one message as a frame; false (logged) when it can't.
        /// </summary>
        private bool Send(byte[] msg)
        {
            NetworkStream s = stream;
            if (msg == null)
            {
                return false;
            }
            if (!connected || s == null)
            {
                LoggerHelper.Warning("not connected, message " + BitConverter.ToUInt16(msg, 0) + " not sent");
                return false;
            }
            byte[] frame = new byte[msg.Length + 4];
            Buffer.BlockCopy(BitConverter.GetBytes(msg.Length), 0, frame, 0, 4);
            Buffer.BlockCopy(msg, 0, frame, 4, msg.Length);
            try
            {
                lock (sendLock)
                {
                    s.Write(frame, 0, frame.Length);
                }
                return true;
            }
            catch (Exception ex)
            {
                LoggerHelper.Error("send failed: " + ex.Message);
                lost = connected;
                connected = false;
                return false;
            }
        }

        private void ReceiveLoop(TcpClient tcp, NetworkStream s)
        {
            byte[] head = new byte[4];
            try
            {
                while (ReadFull(s, head))
                {
                    int length = BitConverter.ToInt32(head, 0);
                    if (length < 2 || length > MAX_FRAME_LENGTH)
                    {
                        throw new InvalidDataException("bad frame length " + length);
                    }
                    byte[] msg = new byte[length];
                    if (!ReadFull(s, msg))
                    {
                        break;
                    }
                    received.Enqueue(msg);
                }
            }
            catch (Exception ex)
            {
                if (client == tcp)
                {
                    LoggerHelper.Warning("connection lost: " + ex.Message);
                }
            }
            if (client == tcp)
            {
                lost = connected;
                connected = false;
            }
        }

        private static bool ReadFull(NetworkStream s, byte[] buffer)
        {
            int read = 0;
            while (read < buffer.Length)
            {
                int n = s.Read(buffer, read, buffer.Length - read);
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
