/*
 * One TCP connection to a server (servInfo). connect opens it in the background and reports
 * CONNECTSUCC or CONNECTFAILED through status and statusChg, which NetManager.checkState turns into
 * connection events. On NetManager's worker thread, sendData writes a packed message and recvData
 * reads whatever has arrived, cuts it into frames by their data_len and hands each whole frame, in
 * a RecvPacket from NetManager's pool, to NetManager.recvData. A connection that the server closes
 * or that breaks becomes DISCONNECT.
 */
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.Net.Sockets;

public class NetClient
{
    public servInfo _server;
    public volatile NET_STATE status = NET_STATE.NOTCONNT;
    public volatile bool statusChg;
    public Queue<BookMsg.MsgHead> sendList = new Queue<BookMsg.MsgHead>();
    private Socket _socket;
    private byte[] _buffer = new byte[RecvPacket.MAX_LEN];
    // A frame cut by the socket: its length prefix so far, then the packet being filled.
    private byte[] _head = new byte[4];
    private int _headLen;
    private RecvPacket _packet;

    public bool isConn
    {
        get { return status == NET_STATE.CONNECTSUCC || status == NET_STATE.ESTABLISHED; }
    }

    public bool canWrite
    {
        get { return isConn; }
    }

    public void connect(servInfo serv)
    {
        if (isConn && _server != null && _server.equals(serv))
        {
            // Already connected to that server: the connection is reported again.
            status = NET_STATE.CONNECTSUCC;
            statusChg = true;
            return;
        }
        close();
        _server = serv;
        status = NET_STATE.CONNECTING;
        Socket socket = new Socket(serv.ipType, SocketType.Stream, ProtocolType.Tcp);
        _socket = socket;
        try
        {
            socket.BeginConnect(serv.strIp, serv.nPort, onConnect, socket);
        }
        catch (Exception)
        {
            setState(socket, NET_STATE.CONNECTFAILED);
        }
    }

    private void onConnect(IAsyncResult ar)
    {
        Socket socket = (Socket)ar.AsyncState;
        try
        {
            socket.EndConnect(ar);
        }
        catch (Exception)
        {
            setState(socket, NET_STATE.CONNECTFAILED);
            return;
        }
        _headLen = 0;
        _packet = null;
        setState(socket, NET_STATE.CONNECTSUCC);
    }

    /// <summary>
    /// Sets the state for a socket that is still this client's; a failed or lost one is closed.
    /// </summary>
    private void setState(Socket socket, NET_STATE state)
    {
        lock (this)
        {
            if (socket != _socket)
            {
                return;
            }
            if (state != NET_STATE.CONNECTSUCC)
            {
                _socket = null;
                socket.Close();
            }
            status = state;
            statusChg = true;
        }
    }

    public void sendData(byte[] data, uint len)
    {
        Socket socket = _socket;
        if (socket == null)
        {
            return;
        }
        try
        {
            socket.Send(data, 0, (int)len, SocketFlags.None);
        }
        catch (Exception e) when (e is SocketException || e is ObjectDisposedException)
        {
            setState(socket, NET_STATE.DISCONNECT);
        }
    }

    public void recvData()
    {
        Socket socket = _socket;
        if (socket == null)
        {
            return;
        }
        try
        {
            while (socket.Poll(0, SelectMode.SelectRead))
            {
                int n = socket.Receive(_buffer);
                if (n == 0)
                {
                    // The server closed the connection.
                    setState(socket, NET_STATE.DISCONNECT);
                    return;
                }
                cutFrames(n);
            }
        }
        catch (Exception e) when (e is SocketException || e is ObjectDisposedException)
        {
            setState(socket, NET_STATE.DISCONNECT);
        }
    }

    /// <summary>
    /// Each frame is data_len (4 bytes, big-endian) and data_len more bytes; the packet's data holds
    /// the whole frame from offset 0, grown when the frame is larger than the pooled buffer.
    /// </summary>
    private void cutFrames(int n)
    {
        int pos = 0;
        while (pos < n)
        {
            if (_packet == null)
            {
                int k = Math.Min(4 - _headLen, n - pos);
                Array.Copy(_buffer, pos, _head, _headLen, k);
                _headLen += k;
                pos += k;
                if (_headLen < 4)
                {
                    return;
                }
                _headLen = 0;
                _packet = NetManager.instance.getPacket();
                _packet.nLen = (int)BinaryPrimitives.ReadUInt32BigEndian(_head);
                if (_packet.nLen + 4 > _packet.data.Length)
                {
                    _packet.data = new byte[_packet.nLen + 4];
                }
                Array.Copy(_head, _packet.data, 4);
                _packet.nOffset = 4;
            }
            int m = Math.Min(_packet.nLen + 4 - _packet.nOffset, n - pos);
            Array.Copy(_buffer, pos, _packet.data, _packet.nOffset, m);
            _packet.nOffset += m;
            pos += m;
            if (_packet.nOffset == _packet.nLen + 4)
            {
                RecvPacket packet = _packet;
                _packet = null;
                packet.nMsgId = (int)BinaryPrimitives.ReadUInt32BigEndian(packet.data.AsSpan(4));
                NetManager.instance.recvData(packet, _server.nType);
            }
        }
    }

    public void close()
    {
        lock (this)
        {
            Socket socket = _socket;
            _socket = null;
            status = NET_STATE.CLOSED;
            if (socket != null)
            {
                socket.Close();
            }
        }
    }
}
