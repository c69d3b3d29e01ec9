/*
 * Stands in for the game server: one TCP port for the game protocol, and the HTTP, FTP and SMTP
 * ports beside it, all on 127.0.0.1. Frames are the client's own: MsgHead framing with ByteArray
 * fields and the Crc64 check. Each request is handled under one lock against the in-memory state
 * (State.cs) by the handler registered for its id (Handlers.cs, Pk.cs).
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using BookMsg;

namespace GameServer
{
    // A reply or push frame, written with the client's MsgHead framing and ByteArray byte order.
    class Out : MsgHead
    {
        readonly ByteArray ba = new ByteArray();

        public Out(uint id)
        {
            protocol_id = id;
            packHeader(ba);
        }

        public Out b(long v) { ba.write((byte)v); return this; }
        public Out h(long v) { ba.write((ushort)v); return this; }
        public Out i(long v) { ba.write((uint)v); return this; }
        public Out s(string v) { ba.write(v ?? ""); return this; }

        public Out list<T>(IEnumerable<T> items, Action<Out, T> each)
        {
            List<T> l = items.ToList();
            h(l.Count);
            foreach (T x in l) each(this, x);
            return this;
        }

        public byte[] bytes()
        {
            packTail(ba);
            return ba.getBytes();
        }
    }

    // A request body, read in wire order after the 16-byte header.
    class In
    {
        readonly ByteArray ba;
        public readonly uint id;
        public readonly int size;

        public In(byte[] frame)
        {
            ba = new ByteArray(frame, 4);
            ba.read(ref id);
            ba.readPos = 16;
            size = frame.Length - 16;
        }

        public int b() { sbyte v = 0; ba.read(ref v); return v; }
        public int ub() { byte v = 0; ba.read(ref v); return v; }
        public int h() { ushort v = 0; ba.read(ref v); return v; }
        public uint i() { uint v = 0; ba.read(ref v); return v; }
        public float f() { float v = 0; ba.read(ref v); return v; }
        public string s() { string v = ""; ba.read(ref v); return v; }
    }

    class Session
    {
        public TcpClient client;
        public User user;
        public DateTime since = DateTime.Now;

        public void send(byte[] frame)
        {
            try
            {
                lock (this) client.GetStream().Write(frame, 0, frame.Length);
            }
            catch (Exception)
            {
                client.Close();
            }
        }
    }

    public partial class Server
    {
        readonly string dataDir;
        readonly object gate = new object();
        readonly List<Session> sessions = new List<Session>();
        readonly Dictionary<uint, Action<Session, In>> handlers = new Dictionary<uint, Action<Session, In>>();
        readonly List<TcpListener> listeners = new List<TcpListener>();
        Timer pinger;

        public int TcpPort { get; private set; }
        public int HttpPort { get; private set; }
        public int FtpPort { get; private set; }
        public int SmtpPort { get; private set; }
        // Where FTP uploads go (log/ and pic/): unless set before Start, a fresh temporary folder that
        // Stop deletes.
        public string UploadDir { get; set; }
        readonly string tempUploads;
        // Every mail the SMTP port received, as sent.
        public readonly List<string> Mails = new List<string>();
        public Action<string> Log = Console.WriteLine;

        public Server(string dataDir)
        {
            this.dataDir = Path.GetFullPath(dataDir);
            UploadDir = tempUploads = Path.Combine(Path.GetTempPath(), "gameserver-upload-" + Guid.NewGuid().ToString("N"));
            load();
            registerHandlers();
            registerPk();
        }

        public void Start(int tcpPort = 7001, int httpPort = 7080, int ftpPort = 7021, int smtpPort = 7025)
        {
            UploadDir = Path.GetFullPath(UploadDir);
            Directory.CreateDirectory(Path.Combine(UploadDir, "log"));
            Directory.CreateDirectory(Path.Combine(UploadDir, "pic"));
            TcpPort = listen(tcpPort, c => readLoop(new Session { client = c }));
            HttpPort = listen(httpPort, serveHttp);
            FtpPort = listen(ftpPort, serveFtp);
            SmtpPort = listen(smtpPort, serveSmtp);
            pinger = new Timer(_ => ping(), null, 30000, 30000);
            Log("game server stand-in: tcp " + TcpPort + ", http " + HttpPort + ", ftp " + FtpPort + ", smtp " + SmtpPort
                + ", data " + dataDir + ", uploads " + UploadDir);
        }

        public void Stop()
        {
            pinger?.Dispose();
            lock (listeners)
            {
                foreach (TcpListener l in listeners) l.Stop();
                listeners.Clear();
            }
            lock (gate)
            {
                foreach (Session s in sessions.ToList()) s.client.Close();
            }
            if (UploadDir == tempUploads && Directory.Exists(UploadDir)) Directory.Delete(UploadDir, true);
        }

        int listen(int port, Action<TcpClient> serve)
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, port);
            l.Start();
            lock (listeners) listeners.Add(l);
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        TcpClient c = l.AcceptTcpClient();
                        new Thread(() =>
                        {
                            try { serve(c); }
                            catch (Exception) { }
                            finally { c.Close(); }
                        }) { IsBackground = true }.Start();
                    }
                }
                catch (Exception) { }
            }) { IsBackground = true }.Start();
            return ((IPEndPoint)l.LocalEndpoint).Port;
        }

        static void readFull(Stream st, byte[] buf, int pos, int count)
        {
            while (count > 0)
            {
                int n = st.Read(buf, pos, count);
                if (n <= 0) throw new EndOfStreamException();
                pos += n;
                count -= n;
            }
        }

        void readLoop(Session s)
        {
            lock (gate) sessions.Add(s);
            try
            {
                Stream st = s.client.GetStream();
                byte[] head = new byte[4];
                while (true)
                {
                    readFull(st, head, 0, 4);
                    int len = (head[0] << 24) | (head[1] << 16) | (head[2] << 8) | head[3];
                    if (len < 12 || len > 65536) break;
                    byte[] frame = new byte[len + 4];
                    head.CopyTo(frame, 0);
                    readFull(st, frame, 4, len);
                    if (!Crc64.CRC64.CheckCrc64(frame))
                    {
                        Log("dropped a frame with a bad check value");
                        continue;
                    }
                    In req = new In(frame);
                    lock (gate)
                    {
                        if (handlers.TryGetValue(req.id, out Action<Session, In> h))
                        {
                            try
                            {
                                h(s, req);
                            }
                            catch (Exception e)
                            {
                                Log("message " + req.id + " not handled: " + e.Message);
                            }
                        }
                        else if (req.id != 3)
                        {
                            Log("no handler for message " + req.id);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                if (!(e is IOException || e is ObjectDisposedException)) Log("connection error: " + e);
            }
            finally
            {
                lock (gate)
                {
                    sessions.Remove(s);
                    leave(s);
                }
            }
        }

        void on(uint id, Action<Session, In> h)
        {
            handlers[id] = h;
        }

        // Sends to every connected session of the user; returns whether one was online.
        bool push(uint userID, Out msg)
        {
            byte[] data = msg.bytes();
            bool sent = false;
            foreach (Session s in sessions.Where(x => x.user != null && x.user.id == userID).ToList())
            {
                s.send(data);
                sent = true;
            }
            return sent;
        }

        void ping()
        {
            byte[] data = new Out(3).bytes();
            lock (gate)
            {
                foreach (Session s in sessions.ToList()) s.send(data);
            }
        }

        // A console command; returns what it did.
        public string Command(string line)
        {
            string[] w = (line ?? "").Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) return "";
            string reply;
            lock (gate)
            {
                try
                {
                    reply = command(w[0].ToLower(), w.Skip(1).ToArray());
                }
                catch (Exception e)
                {
                    reply = "bad command (" + e.Message + "), try help";
                }
            }
            Log(reply);
            return reply;
        }
    }
}
