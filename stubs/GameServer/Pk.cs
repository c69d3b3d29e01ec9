/*
 * Stands in for the game server's PK arena, school contests and inter-school rooms.
 */
namespace GameServer
{
    public partial class Server
    {
        const string pkHelp = "";
        void registerPk() { }
        void pkLeave(User u) { }
        object roomOf(User u) { return null; }
        string pkCommand(string cmd, string[] w) { return null; }
    }
}
