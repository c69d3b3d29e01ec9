/*
 * Holds one NetClient per server type and connects Unity's main thread to a background worker
 * thread. Game code queues outgoing MsgHead messages with sendMessage. The worker started in Start
 * sends one message per client on each pass and polls connected clients for data. Received packets
 * must pass a CRC64 check in recvData. Heartbeats are answered at once and the rest are buffered
 * under a lock. Each frame, Update first reports connection state changes through MessageManager
 * with negative ids, then dispatches buffered packets and returns them to a reuse pool.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Concurrent;
using UnityEngine;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Net.Sockets;

/// <summary>
/// Target server description. equals treats two entries as the same when IP and port match and
/// ignores type, autoReconn and ipType.
/// </summary>
public class servInfo
{
    public string strIp;
    public int nPort;
    public SEVER_TYPE nType;
    public bool autoReconn;
    public AddressFamily ipType =  AddressFamily.InterNetwork;
    public servInfo() { }
    public bool equals(servInfo other)
    {
        if (strIp == other.strIp && nPort == other.nPort)
        {
            return true;
        }
        return false;
    }
}

/// <summary>
/// Buffer for a received message. clear always replaces data with a new NORMAL_LEN (260 byte)
/// array, so a pooled packet never keeps a larger buffer from an earlier use.
/// </summary>
public class RecvPacket
{
    public int nLen;
    public int nMsgId;
    public int nOffset;
    public static int MAX_LEN = 8 * 1024;
    public static int NORMAL_LEN = 260;
    public byte[] data;

    public RecvPacket()
    {
        this.clear();
    }

    public void clear()
    {
        this.nLen = 0;
        this.nMsgId = 0;
        this.nOffset = 0;
        this.data = new byte[NORMAL_LEN];
    }
}

public class NetManager : MonoBehaviour
{
    static public NetManager instance;
    /// <summary>
    /// Message id that recvData answers automatically and never buffers for dispatch.
    /// </summary>
    const int MSG_HEART = 0x03;
    //收到的数据包缓冲
    private List<RecvPacket> _recvList = new List<RecvPacket>();
    //等待回收的包
    private Queue<RecvPacket> _poolPacket = new Queue<RecvPacket>();
    /// <summary>
    /// Written on the main thread by connect, disconnect and checkState, and read by the worker
    /// through ToArray snapshots.
    /// </summary>
    private ConcurrentDictionary<SEVER_TYPE, NetClient> _clientList = new ConcurrentDictionary<SEVER_TYPE, NetClient>();
    //临时缓冲用的链表
    private List<RecvPacket> _recvTempList = new List<RecvPacket>();
    public class CompatibilityIP
    {
        [DllImport("__Internal")]
        private static extern string getIPv6(string host, string port);

        private static string GetIPv6(string host, string port)
        {
            return host + "&&" + "ipv4";
        }

        /// <summary>
        /// Both outputs default to the given host and IPv4. They change only when the reply has the
        /// form address&amp;&amp;ipv4 or address&amp;&amp;ipv6, so h&amp;&amp;ipv6 gives h with
        /// InterNetworkV6. Any other reply or an exception keeps the defaults. The local GetIPv6
        /// always returns a reply ending in ipv4, so the family stays InterNetwork.
        /// </summary>
        public static void GetIpType(string serverIp, string serverPort, out string newServerIp, out AddressFamily newServerAddressFamily)
        {
            newServerAddressFamily = AddressFamily.InterNetwork;
            newServerIp = serverIp;
            try
            {
                string temp = GetIPv6(serverIp, serverPort);
                if (!string.IsNullOrEmpty(temp))
                {
                    string[] serverInfo = Regex.Split(temp, "&&");
                    if (serverInfo.Length >= 2)
                    {
                        string newIp = serverInfo[1];
                        if (newIp == "ipv6")
                        {
                            newServerIp = serverInfo[0];
                            newServerAddressFamily = AddressFamily.InterNetworkV6;
                        }
                        else if (newIp == "ipv4")
                        {
                            newServerIp = serverInfo[0];
                            newServerAddressFamily = AddressFamily.InterNetwork;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                DebugManager.instance.addError("getIPv6 error: " + e.Message);
            }
        }
    }
    private void Awake()
    {
        instance = this;
    }
    // Use this for initialization
    void Start()
    {
        // Creates the worker before any connect call can happen. Each pass of threadMain sends
        // first and then receives.
        ThreadMgr.createThread(threadMain);
        _poolPacket.Clear();
    }

    public void connect(servInfo serv)
    {
        NetClient client = getClient(serv.nType);
        if (client != null)
        {
            client.connect(serv);
        }
    }
    /// <summary>
    /// Creates and stores a client on first use, so it never returns null. As a result, isConn on
    /// an unknown type leaves a new idle entry behind.
    /// </summary>
    public NetClient getClient(SEVER_TYPE type)
    {
        NetClient client;
        if (!_clientList.TryGetValue(type, out client))
        {
            client = new NetClient();
            _clientList[type] = client;
        }
        return client;
    }
    public void connect(string host, int port, SEVER_TYPE type, bool autoReconn = false)
    {
        string serIp;
        AddressFamily ipType;
        // Resolves the address family before building servInfo. The port is passed as text only
        // for this lookup.
        CompatibilityIP.GetIpType(host, port.ToString(), out serIp, out ipType);
        servInfo serv = new servInfo();
        serv.strIp = serIp;
        serv.nPort = port;
        serv.nType = type;
        serv.autoReconn = autoReconn;
        serv.ipType = ipType;
        connect(serv);
    }
    public void disconnect(SEVER_TYPE type)
    {
        NetClient client = getClient(type);
        if (client != null)
        {
            // Removes the client first so the worker's next snapshot no longer includes it.
            _clientList.TryRemove(type, out _);
            client.close();
        }
    }
    public bool isConn(SEVER_TYPE type = SEVER_TYPE.GAME_SERVER)
    {
        NetClient client = getClient(type);
        if(client != null && client.isConn)
        {
            return true;
        }
        return false;
    }
    public bool sendMessage(BookMsg.MsgHead data, SEVER_TYPE type = SEVER_TYPE.GAME_SERVER, Action onFail = null)
    {
        NetClient client = getClient(type);
        // Refuses messages while the client is not connected instead of queuing them, so nothing
        // is held for a later reconnect.
        if (client == null || !client.isConn)
        {
            if (onFail != null) onFail();
            return false;
        }
        lock (client.sendList)
        {
            client.sendList.Enqueue(data);
        }
        return true;
    }

    public void recvData(RecvPacket packet, SEVER_TYPE type = SEVER_TYPE.GAME_SERVER)
    {
        // Packets that fail the CRC64 check are dropped silently.
        if(packet == null || !Crc64.CRC64.CheckCrc64(packet.data))
        {
            return;
        }
        if (packet.nMsgId == MSG_HEART)
        {
            // The heartbeat reply is a header that carries only the protocol id. It is queued
            // through sendMessage like any other message.
            BookMsg.MsgHead mh = new BookMsg.MsgHead();
            mh.protocol_id = MSG_HEART;
            sendMessage(mh, type);
            return;
        }
        lock (_recvList)
        {
            _recvList.Add(packet);
        }
    }

    /// <summary>
    /// 获取一个可用的包
    /// </summary>
    /// <returns>可用包</returns>
    public RecvPacket getPacket()
    {
        // Reuses a recycled packet when one is available, otherwise allocates a new one.
        if (_poolPacket.Count > 0)
        {
            return _poolPacket.Dequeue();
        }
        return new RecvPacket();
    }

    /// <summary>
    /// 回收一个包
    /// </summary>
    public void recyclePacket(RecvPacket packet)
    {
        if (packet != null)
        {
            packet.clear();
            _poolPacket.Enqueue(packet);
        }
    }

    /// <summary>
    /// 释放索引连接
    /// </summary>
    public void release()
    {
        // Sends at most one queued message per client before the sockets close. Any other queued
        // messages are discarded along with the clients.
        instance.threadSendPack();
        NetClient[] items = _clientList.Values.ToArray();
        for (int i = 0, count = items.Length; i < count; i++)
        {
            items[i].close();
        }
        _clientList.Clear();
    }
    // Update is called once per frame
    void Update()
    {
        // Within the same frame, state changes are reported before packets are dispatched.
        checkState();
        dispatchPack();
    }

    /// <summary>
    /// 检测所有连接的状态
    /// </summary>
    private void checkState()
    {
        // Works on a copy because a DISCONNECT entry is removed from _clientList inside the loop.
        NetClient[] items = _clientList.Values.ToArray();
        for (int i = 0, count = items.Length; i < count; i++)
        {
            byte[] nId = new byte[1];
            NetClient client = items[i];
            if (client == null || !client.statusChg)
            {
                continue;
            }
            client.statusChg = false;
            // The server type is sent as a one-byte payload so listeners know which connection
            // changed.
            nId[0] = (byte)client._server.nType;
            if (client.status == NET_STATE.NOTCONNT)
            {

            }
            else if (client.status == NET_STATE.ESTABLISHED)
            {

            }
            else if (client.status == NET_STATE.CONNECTFAILED)
            {
                //连接失败
                client.status = NET_STATE.NOTCONNT;
                // Ids -3, -2 and -1 signal failure, disconnect and success. A failure resets the
                // state to NOTCONNT but keeps the client, while a disconnect removes it so the
                // next getClient builds a new one.
                MessageManager.receive((int)ConnectMsg.Failed, nId);
            }
            else if (client.status == NET_STATE.DISCONNECT)
            {
                //连接断开
                client.status = NET_STATE.NOTCONNT;
                MessageManager.receive((int)ConnectMsg.Disconnect, nId);
                _clientList.TryRemove(client._server.nType, out _);
            }
            else if (client.status == NET_STATE.CONNECTSUCC)
            {
                //连接成功
                client.status = NET_STATE.ESTABLISHED;
                MessageManager.receive((int)ConnectMsg.Connect, nId);
            }
        }
    }

    /// <summary>
    /// 分发缓冲的数据包
    /// </summary>
    private void dispatchPack()
    {
        // Checks the count outside the lock to skip frames that have nothing buffered.
        if (_recvList.Count == 0)
        {
            return;
        }
        _recvTempList.Clear();
        lock (_recvList)
        {
            // Moving the packets into _recvTempList keeps the lock short, so the worker can keep
            // appending while the handlers run.
            _recvTempList.AddRange(_recvList);
            _recvList.Clear();
        }
        for (int i = 0, count = _recvTempList.Count; i < count; i++)
        {
            RecvPacket packet = _recvTempList[i];
            if (packet == null)
            {
                continue;
            }
            DebugManager.instance.addNetWork(packet.nMsgId);
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("receive package ");
            sb.Append(packet.nMsgId);
            sb.Append(": ");
            // Dumps nLen + 4 bytes as hex. For nLen 10 that is data[0] through data[13].
            for (int b = 0; b < packet.nLen + 4; b++)
            {
                sb.Append(packet.data[b].ToString("X2"));
                sb.Append(" ");
            }
            DebugManager.instance.addLog(sb.ToString());
            MessageManager.receive(packet.nMsgId, packet.data);
            // After the handler returns, the packet is cleared and pooled for getPacket to reuse.
            recyclePacket(packet);
        }
    }

    /// <summary>
    /// 示例线程
    /// </summary>
    private TRHEAD_RESULT threadMain()
    {
        try
        {
            // Send runs before receive on each pass. Any exception is logged and the pass still
            // returns SLEEP.
            threadSendPack();
            threadRecvPack();
        }
        catch (Exception e)
        {
            DebugManager.instance.addError("threadMain error: " + e.Message);
        }
        return TRHEAD_RESULT.SLEEP;
    }
    /// <summary>
    /// 线程循环尝试发送数据
    /// </summary>
    private void threadSendPack()
    {
        if (_clientList == null)
        {
            return;
        }
        NetClient[] items = _clientList.Values.ToArray();
        for (int i = 0, count = items.Length; i < count; i++)
        {
            NetClient client = items[i];
            // A client that cannot write keeps its queue. At most one message per client leaves on
            // each pass.
            if (client == null || client.sendList.Count == 0 || !client.canWrite)
            {
                continue;
            }
            BookMsg.MsgHead mh;
            lock (client.sendList)
            {
                mh = client.sendList.Dequeue();
            }
            if (mh == null)
            {
                continue;
            }
            ByteArray ba = new ByteArray();
            // Messages are serialized here on the worker, not in sendMessage.
            mh.packData(ba);
            byte[] data = ba.getBytes();
            DebugManager.instance.addLog("send package " + mh.protocol_id + ": " + ba.getStr());

            client.sendData(data, (uint)data.Length);
        }
    }
    /// <summary>
    /// 线程循环尝试接收响应数据
    /// </summary>
    private void threadRecvPack()
    {
        NetClient[] items = _clientList.Values.ToArray();
        for (int i = 0, count = items.Length; i < count; i++)
        {
            NetClient client = items[i];
            // Only connected clients are polled for incoming data.
            if(client != null && client.isConn)
            {
                client.recvData();
            }
        }
    }

    private void OnDestroy()
    {
        // Releases the worker first, then release sends what it can and closes each connection.
        ThreadMgr.release();
        release();
    }
}
