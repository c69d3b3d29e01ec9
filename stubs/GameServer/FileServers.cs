/*
 * Stands in for the game server's file hosts: an HTTP server of the data folder's www/ (one GET
 * per connection), an FTP server taking passive-mode uploads (STOR) into UploadDir's log/ and pic/
 * folders, and an SMTP server that keeps and prints each mail it receives.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace GameServer
{
    public partial class Server
    {
        static Action<string> sayer(Stream st)
        {
            return t =>
            {
                byte[] b = Encoding.UTF8.GetBytes(t + "\r\n");
                st.Write(b, 0, b.Length);
            };
        }

        void serveHttp(TcpClient c)
        {
            Stream st = c.GetStream();
            StreamReader rd = new StreamReader(st, Encoding.ASCII);
            string[] req = (rd.ReadLine() ?? "").Split(' ');
            while (!string.IsNullOrEmpty(rd.ReadLine())) { }
            if (req.Length < 2) return;
            string root = Path.Combine(dataDir, "www");
            string file = Path.GetFullPath(Path.Combine(root, Uri.UnescapeDataString(req[1].Split('?')[0]).TrimStart('/')));
            bool ok = (req[0] == "GET" || req[0] == "HEAD") && file.StartsWith(root + Path.DirectorySeparatorChar) && File.Exists(file);
            byte[] body = ok ? File.ReadAllBytes(file) : Encoding.UTF8.GetBytes("not found");
            if (!ok) Log("http: " + req[0] + " " + req[1] + " not found");
            byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + (ok ? "200 OK" : "404 Not Found") + "\r\nContent-Type: application/octet-stream\r\nContent-Length: "
                + body.Length + "\r\nConnection: close\r\n\r\n");
            st.Write(head, 0, head.Length);
            if (req[0] != "HEAD") st.Write(body, 0, body.Length);
        }

        // An FTP path (absolute, or relative to the current folder) as a file under UploadDir, or null.
        string ftpFile(string cwd, string arg)
        {
            string path = Path.GetFullPath(Path.Combine(UploadDir, ((arg.StartsWith("/") ? "" : cwd) + arg).TrimStart('/')));
            return path == UploadDir || path.StartsWith(UploadDir + Path.DirectorySeparatorChar) ? path : null;
        }

        void serveFtp(TcpClient c)
        {
            Stream st = c.GetStream();
            StreamReader rd = new StreamReader(st, Encoding.UTF8);
            Action<string> say = sayer(st);
            string cwd = "/", user = "", line;
            TcpListener pasv = null;
            say("220 game server stand-in FTP");
            while ((line = rd.ReadLine()) != null)
            {
                int sp = line.IndexOf(' ');
                string cmd = (sp < 0 ? line : line.Substring(0, sp)).ToUpper();
                string arg = sp < 0 ? "" : line.Substring(sp + 1);
                string file;
                switch (cmd)
                {
                    case "USER":
                        user = arg;
                        say("331 password please");
                        break;
                    case "PASS":
                        say("230 logged in");
                        break;
                    case "SYST":
                        say("215 UNIX Type: L8");
                        break;
                    case "PWD":
                        say("257 \"" + cwd + "\" is the current directory");
                        break;
                    case "CWD":
                        file = ftpFile(cwd, arg);
                        if (file != null && Directory.Exists(file))
                        {
                            cwd = "/" + Path.GetRelativePath(UploadDir, file).Replace('\\', '/').Trim('.', '/') + "/";
                            cwd = cwd == "//" ? "/" : cwd;
                            say("250 ok");
                        }
                        else say("550 no such folder");
                        break;
                    case "TYPE":
                    case "OPTS":
                    case "NOOP":
                        say("200 ok");
                        break;
                    case "PASV":
                    case "EPSV":
                        pasv?.Stop();
                        pasv = new TcpListener(IPAddress.Loopback, 0);
                        pasv.Start();
                        int port = ((IPEndPoint)pasv.LocalEndpoint).Port;
                        say(cmd == "PASV" ? "227 Entering Passive Mode (127,0,0,1," + (port >> 8) + "," + (port & 255) + ")" : "229 Entering Extended Passive Mode (|||" + port + "|)");
                        break;
                    case "STOR":
                        file = ftpFile(cwd, arg);
                        if (pasv == null) say("425 use PASV first");
                        else if (file == null || !Directory.Exists(Path.GetDirectoryName(file))) say("553 no such folder");
                        else
                        {
                            say("150 ready");
                            using (TcpClient data = pasv.AcceptTcpClient())
                            using (FileStream fs = File.Create(file))
                            {
                                data.GetStream().CopyTo(fs);
                            }
                            Log("ftp: " + user + " stored " + file);
                            say("226 stored");
                        }
                        pasv?.Stop();
                        pasv = null;
                        break;
                    case "QUIT":
                        say("221 bye");
                        return;
                    default:
                        say("502 not implemented");
                        break;
                }
            }
        }

        void serveSmtp(TcpClient c)
        {
            Stream st = c.GetStream();
            StreamReader rd = new StreamReader(st, Encoding.UTF8);
            Action<string> say = sayer(st);
            string line;
            say("220 127.0.0.1 game server stand-in SMTP");
            while ((line = rd.ReadLine()) != null)
            {
                string cmd = line.Length < 4 ? line.ToUpper() : line.Substring(0, 4).ToUpper();
                if (cmd == "DATA")
                {
                    say("354 end with a line holding only a dot");
                    List<string> mail = new List<string>();
                    while ((line = rd.ReadLine()) != null && line != ".")
                    {
                        mail.Add(line.StartsWith(".") ? line.Substring(1) : line);
                    }
                    string text = string.Join("\n", mail);
                    lock (Mails) Mails.Add(text);
                    Log("smtp: mail received\n" + text);
                    say("250 received");
                }
                else if (cmd == "QUIT")
                {
                    say("221 bye");
                    return;
                }
                else if (cmd == "EHLO" || cmd == "HELO" || cmd == "MAIL" || cmd == "RCPT" || cmd == "RSET" || cmd == "NOOP")
                {
                    say("250 ok");
                }
                else
                {
                    say("502 not implemented");
                }
            }
        }
    }
}
