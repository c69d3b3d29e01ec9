// The TCP layer: message packing, the CRC-64 check, cutting the stream into frames, dispatch by id.
// The peer is a plain socket here, so that the test decides how frames are cut on the wire.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using BookMsg;
using UnityEngine;
using Xunit;

public class NetTests : IDisposable
{
    TcpListener listener;
    /// <summary>
    /// The socket the client connects to, so that each test writes exact bytes onto the wire.
    /// </summary>
    Socket peer;
    readonly string dataDir = Path.Combine(Path.GetTempPath(), "net-tests-" + Guid.NewGuid().ToString("N"));

    /// <summary>
    /// The client's managers live on a GameManager object, as they do in the game.
    /// </summary>
    public NetTests()
    {
        Host.Reset();
        Host.SetDataFolder(dataDir);
        GameObject go = new GameObject("GameManager");
        go.AddComponent<DebugManager>();
        go.AddComponent<MessageManager>();
        go.AddComponent<NetManager>();
    }

    public void Dispose()
    {
        Host.Reset();
        peer?.Close();
        listener?.Stop();
        Directory.Delete(dataDir, true);
    }

    static byte[] pack(MsgHead msg)
    {
        ByteArray ba = new ByteArray();
        msg.packData(ba);
        return ba.getBytes();
    }

    /// <summary>
    /// The CONNECT_SERVER handler is registered before connecting; AcceptSocket blocks until the
    /// client arrives, and the handler only runs during ticks.
    /// </summary>
    void connect(SEVER_TYPE type = SEVER_TYPE.GAME_SERVER)
    {
        listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        bool connected = false;
        MessageManager.register((int)MESSAGE_ID.CONNECT_SERVER, (id, data) => connected = true);
        NetManager.instance.connect("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port, type);
        peer = listener.AcceptSocket();
        peer.ReceiveTimeout = 5000;
        tickUntil(() => connected);
    }

    /// <summary>
    /// Ticks in steps of 0.02 s for up to 5 s of real time; the closing assert fails if the
    /// condition never held.
    /// </summary>
    static void tickUntil(Func<bool> done)
    {
        DateTime end = DateTime.Now.AddSeconds(5);
        while (!done() && DateTime.Now < end)
        {
            Host.Tick(0.02f);
            Thread.Sleep(5);
        }
        Assert.True(done());
    }

    /// <summary>
    /// Reads the 4-byte big-endian length, then that many more bytes; the length excludes its own 4
    /// bytes, so a length of 13 gives a 17-byte frame.
    /// </summary>
    byte[] peerReceiveFrame()
    {
        byte[] head = new byte[4];
        // Receive may return fewer bytes than asked, so it is repeated until all of them are in.
        for (int n = 0; n < 4; n += peer.Receive(head, n, 4 - n, SocketFlags.None)) { }
        int len = (head[0] << 24) | (head[1] << 16) | (head[2] << 8) | head[3];
        byte[] frame = new byte[len + 4];
        head.CopyTo(frame, 0);
        for (int n = 4; n < frame.Length; n += peer.Receive(frame, n, frame.Length - n, SocketFlags.None)) { }
        return frame;
    }

    [Fact]
    public void PackedMessageReadsBack()
    {
        ReqNewLogin msg = new ReqNewLogin { action = 2, code = "小明", pwd = "pw", schoolID = 7, platform = "pc", version = "1.0" };
        byte[] bytes = pack(msg);

        Assert.True(Crc64.CRC64.CheckCrc64(bytes));
        Assert.Equal(bytes, pack(msg));   // packed again, the same frame
        ReqNewLogin read = new ReqNewLogin(bytes);
        Assert.Equal((uint)bytes.Length - 4, read.data_len);
        Assert.Equal(2003u, read.protocol_id);
        // The body starts at offset 16, after the length (4 bytes), the protocol id (4) and the
        // check (8).
        ByteArray ba = new ByteArray(bytes, 16);
        byte action = 0;
        string code = null, pwd = null, platform = null, machine = null, version = null;
        uint school = 0;
        ba.read(ref action); ba.read(ref code); ba.read(ref pwd); ba.read(ref school);
        ba.read(ref platform); ba.read(ref machine); ba.read(ref version);
        // The machine field, never set, reads back as an empty string.
        Assert.Equal((2, "小明", "pw", 7u, "pc", "", "1.0"), (action, code, pwd, school, platform, machine, version));
        Assert.True(ba.end);
    }

    [Fact]
    public void FrameWithWrongCheckIsDropped()
    {
        connect();
        List<int> got = new List<int>();
        MessageManager.register(11001, (id, data) => got.Add(id));
        MessageManager.register(11002, (id, data) => got.Add(id));
        byte[] bad = pack(new ReqEnterHall { protocol_id = 11001, userID = 5 });
        // Flipping one bit in the last byte breaks the check; the valid frame joined after it must
        // still be dispatched alone.
        bad[bad.Length - 1] ^= 1;
        peer.Send(bad.Concat(pack(new ReqEnterHall { protocol_id = 11002, userID = 6 })).ToArray());

        tickUntil(() => got.Count > 0);
        Assert.Equal(new[] { 11002 }, got);
    }

    [Fact]
    public void SplitAndJoinedFramesArriveWhole()
    {
        connect();
        byte[][] frames =
        {
            pack(new ReqEnterHall { protocol_id = 11001, userID = 5 }),
            pack(new ReqGetUserID { protocol_id = 22001, code = new string('x', 1000) }),
            pack(new ReqEnterHall { protocol_id = 11002, userID = 6 }),
        };
        List<byte[]> got = new List<byte[]>();
        // Only as many bytes as the expected frame are kept, so the comparison ignores anything
        // after it in the handed-over data.
        MessageHandle keep = (id, data) => got.Add(data.Take(frames[got.Count].Length).ToArray());
        MessageManager.register(11001, keep);
        MessageManager.register(22001, keep);
        MessageManager.register(11002, keep);
        byte[] all = frames.SelectMany(f => f).ToArray();
        // The first frame joined to part of the big one, the big one's length cut in two, the rest joined.
        int[] cuts = { 0, frames[0].Length + 2, frames[0].Length + 300, all.Length };
        for (int i = 0; i + 1 < cuts.Length; i++)
        {
            peer.Send(all, cuts[i], cuts[i + 1] - cuts[i], SocketFlags.None);
            // Pausing between sends makes each piece likely to arrive in its own receive.
            Thread.Sleep(50);
        }

        tickUntil(() => got.Count == 3);
        Assert.Equal(frames, got);
    }

    [Fact]
    public void HeartbeatIsAnsweredOnItsOwnConnection()
    {
        connect(SEVER_TYPE.UPDATE_SERVER);
        peer.Send(pack(new MsgHead { protocol_id = 3 }));
        tickUntil(() => peer.Available > 0);
        // The reply carries protocol id 3 in bytes 4–7, right after the length.
        Assert.Equal(new byte[] { 0, 0, 0, 3 }, peerReceiveFrame().Skip(4).Take(4));
    }

    [Fact]
    public void HandlerReceivesReplyOnNextFrame()
    {
        connect();
        NetManager.instance.sendMessage(new ReqEnterHall { userID = 42 });
        tickUntil(() => peer.Available > 0);
        byte[] request = peerReceiveFrame();
        Assert.True(Crc64.CRC64.CheckCrc64(request));
        // 0x03E9 is 1001, the id sent when none is set; the body is just the 4-byte user id.
        Assert.Equal(new byte[] { 0, 0, 0x03, 0xE9 }, request.Skip(4).Take(4));
        Assert.Equal(new byte[] { 0, 0, 0, 42 }, request.Skip(16));

        int calls = 0;
        RecHeart reply = null;
        int handlerThread = 0;
        MessageManager.register((int)MsgId.RecHeartId, (id, data) =>
        {
            calls++;
            reply = new RecHeart(data);
            handlerThread = Environment.CurrentManagedThreadId;
        });
        // A RecHeart packed as the server packs it: header, result byte, then length and check.
        ByteArray ba = new ByteArray();
        ba.write(0u);
        ba.write(11000u);
        ba.write(Crc64.CRC64.CHECK_INIT);
        ba.write((sbyte)RecHeart.RESULT.OFF_LINE_RESULT_FREEZE);
        // The length is filled in after the body is written: the size minus its own 4 bytes. The
        // check is then computed over the frame with CHECK_INIT in place and written at offset 8.
        ba.update((uint)(ba.size - 4), 0);
        ba.update(Crc64.CRC64.Compute(ba.getBytes()), 8);
        byte[] frame = ba.getBytes();
        peer.Send(frame);
        Thread.Sleep(300);

        // Though the frame has arrived, handlers only run during Host.Tick, on the test's own
        // thread.
        Assert.Equal(0, calls);
        Host.Tick(0.02f);
        Assert.Equal(1, calls);
        Assert.Equal(Environment.CurrentManagedThreadId, handlerThread);
        Assert.Equal((sbyte)RecHeart.RESULT.OFF_LINE_RESULT_FREEZE, reply.result);
    }
}
