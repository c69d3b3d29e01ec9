/*
 * Stands in for the game server: starts it on the default ports (7001 game, 7080 HTTP, 7021 FTP,
 * 7025 SMTP) with the data folder beside the program (or the folder given as the argument), then
 * runs each line typed on the console as a command (help lists them; quit stops).
 */
using System;
using System.IO;

namespace GameServer
{
    class Program
    {
        static void Main(string[] args)
        {
            Server server = new Server(args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "data"));
            server.Start();
            string line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
                server.Command(line);
            }
            server.Stop();
        }
    }
}
