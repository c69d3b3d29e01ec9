// A scripted second player (or watcher) for the tests: a plain TCP client of the server stand-in that
// logs in as a seed user and sends and receives the game's own messages (MsgHead framing, ByteArray
// fields, the Crc64 check), so the game client under test can play against it.
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using BookMsg;
using Xunit;

public class Peer : IDisposable
{
    readonly TcpClient tcp = new TcpClient();
    readonly List<byte[]> frames = new List<byte[]>();
    public uint userID;

    public Peer(int port)
    {
        tcp.Connect("127.0.0.1", port);
        new Thread(read) { IsBackground = true }.Start();
    }

    void read()
    {
        try
        {
            NetworkStream st = tcp.GetStream();
            while (true)
            {
                byte[] head = new byte[4];
                fill(st, head, 0);
                int len = (head[0] << 24) | (head[1] << 16) | (head[2] << 8) | head[3];
                byte[] frame = new byte[len + 4];
                head.CopyTo(frame, 0);
                fill(st, frame, 4);
                if (!Crc64.CRC64.CheckCrc64(frame)) continue;
                lock (frames)
                {
                    frames.Add(frame);
                    Monitor.PulseAll(frames);
                }
            }
        }
        catch (Exception) { }
    }

    static void fill(NetworkStream st, byte[] buf, int pos)
    {
        while (pos < buf.Length)
        {
            int n = st.Read(buf, pos, buf.Length - pos);
            if (n <= 0) throw new System.IO.EndOfStreamException();
            pos += n;
        }
    }

    public void send(MsgHead msg)
    {
        ByteArray ba = new ByteArray();
        msg.packData(ba);
        byte[] data = ba.getBytes();
        tcp.GetStream().Write(data, 0, data.Length);
    }

    // Takes the first frame received with this id (waiting up to 15 s for it).
    public byte[] waitFor(uint id)
    {
        DateTime until = DateTime.Now.AddSeconds(15);
        lock (frames)
        {
            while (true)
            {
                byte[] f = frames.Find(x => (uint)((x[4] << 24) | (x[5] << 16) | (x[6] << 8) | x[7]) == id);
                if (f != null)
                {
                    frames.Remove(f);
                    return f;
                }
                TimeSpan left = until - DateTime.Now;
                Assert.True(left > TimeSpan.Zero, "the peer got no message " + id);
                Monitor.Wait(frames, left);
            }
        }
    }

    // Logs in by account, as the login screen does.
    public void login(string account, string pwd = "123456")
    {
        send(new ReqGetUserID { code = account });
        userID = new RecGetUserID(waitFor(22001)).userID;
        string hash = Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(userID + "@jalvoto@" + pwd.ToLower()))).ToLower();
        send(new ReqNewLogin { action = 1, code = account, pwd = hash });
        Assert.Equal(1, (sbyte)waitFor(22003)[16]);
    }

    public void Dispose() => tcp.Close();
}
