/*
 * Stands in for the game server's PK arena (face-to-face rooms and the 1-v-1 buzz-in match),
 * the school contests (sign-up, selection quiz, elimination PKs, ranks) and the inter-school relay
 * room. What the real server starts by its clock is started by console commands here:
 * "contest <id> next" moves a contest on by one step, "interschool <bookID>" opens a room.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace GameServer
{
    // A 1-v-1 room: face-to-face (kind 1) or a contest elimination PK (kind 2).
    class Room
    {
        public uint id, book;
        public int kind, index;
        public User owner, player2;
        public List<User> watchers = new List<User>();
        public bool started, playing, over;
        public HashSet<uint> ready = new HashSet<uint>();
        public List<Question> qs;
        public Dictionary<uint, int> hp = new Dictionary<uint, int>(), rights = new Dictionary<uint, int>();
        public DateTime start;
        public Timer timer;
        public Contest contest;
        public Elim elim;

        public IEnumerable<User> members => new[] { owner, player2 }.Where(u => u != null).Concat(watchers);
    }

    // One elimination PK of a contest; roomState 0 waiting, 1 playing, 2 over.
    class Elim
    {
        public uint room, u1, u2, winner;
        public int roomState, score1, score2, state1, state2;
    }

    // Two competitors (pupils, or classes in a grade contest) meeting at a stage.
    class Pairing
    {
        public int stage, classNo1, classNo2;
        public uint a, b, winner;
        public List<Elim> rooms = new List<Elim>();
    }

    class Contest
    {
        public uint id, cls, grade;
        public int type, beginMin;
        public List<uint> books;
        internal uint school;
        internal int gradeNo, classNo, stage, state;
        internal string allStage;
        internal DateTime begin, stageStart;
        internal List<uint> signups = new List<uint>(), entered = new List<uint>(), competitors = new List<uint>();
        internal Dictionary<uint, int[]> sel = new Dictionary<uint, int[]>();
        internal List<Question> selQs = new List<Question>();
        internal List<Pairing> pairs = new List<Pairing>();
    }

    // The inter-school relay room: one answering pupil per school, hp hearts each.
    class IRoom
    {
        public uint id;
        public List<uint> books;
        public School[] schools = new School[2];
        public List<User>[] players = new List<User>[2];
        public int[] score = new int[2];
        public Dictionary<uint, int> state = new Dictionary<uint, int>(), hp = new Dictionary<uint, int>(), rights = new Dictionary<uint, int>();
        public List<Question> qs;
        public int index;
        public DateTime start;
        public Timer timer;
        public bool over;
    }

    public partial class Server
    {
        const string pkHelp = " | contest | contest <id> next | interschool <bookID> [schoolID1 schoolID2]";
        readonly Dictionary<uint, Room> rooms = new Dictionary<uint, Room>();
        readonly Dictionary<uint, IRoom> irooms = new Dictionary<uint, IRoom>();
        readonly Random rnd = new Random(1);  // fixed seed: a run can be repeated

        void registerPk()
        {
            on(1001, (s, r) =>
            {
                User u = s.user;
                s.send(new Out(11001).b(u.passed.Count > 0 ? 1 : -1).i(u.pvp).i(5).list(u.passed, (o, id) => o.i(id)).bytes());
            });
            on(1002, (s, r) =>
            {
                r.i();
                uint school = r.i(), grade = r.i();
                List<User> list = pvpRanked(school, grade);
                User me = s.user;
                Out o = new Out(11002).list(list.Take(50), (x, u) => playerB(x, u, list));
                s.send(playerB(o, list.Contains(me) ? me : new User(), list).bytes());
            });
            on(1006, (s, r) =>
            {
                User u = user(r.i()) ?? new User();
                List<User> list = pvpRanked(u.school, u.c.grade);
                s.send(new Out(11006).i(u.id).s(u.name).i(u.school).b(u.gradeNo).b(u.classNo).i(u.cloth).b(u.sex).i(u.pvp).i(list.IndexOf(u) + 1).h(0).bytes());
            });
            on(1011, (s, r) => s.send(new Out(11011).b(1).bytes()));
            on(1230, (s, r) =>
            {
                r.i();
                uint bookID = r.i();
                User u = s.user;
                bool ok = u.passed.Contains(bookID);
                Room room = null;
                if (ok)
                {
                    pkLeave(u);
                    room = new Room { id = newRoomID(), book = bookID, kind = 1, owner = u };
                    rooms[room.id] = room;
                    Log("pk room " + room.id + " created by " + u.account + " (" + u.name + "), book " + bookID + " " + book(bookID)?.name);
                }
                s.send(new Out(11230).b(ok ? 1 : -1).i(room?.id ?? 0).bytes());
            });
            on(1231, (s, r) =>
            {
                r.i();
                User u = s.user;
                rooms.TryGetValue(r.i(), out Room room);
                int result = room == null || room.kind != 1 ? -1 : room.started ? -3 : room.player2 != null ? -2
                    : !u.passed.Contains(room.book) ? -5 : (u.gradeNo <= 3) != (room.owner.gradeNo <= 3) ? -6 : 1;
                if (result == 1)
                {
                    pkLeave(u);
                    room.player2 = u;
                    toRoom(room, member(new Out(11310), u, 1), u);
                }
                s.send(new Out(11231).b(result).i(room?.book ?? 0).bytes());
            });
            on(1232, (s, r) =>
            {
                r.i();
                User u = s.user;
                rooms.TryGetValue(r.i(), out Room room);
                int result = room == null || room.kind != 1 ? -1 : room.watchers.Count >= 10 ? -2 : 1;
                if (result == 1)
                {
                    pkLeave(u);
                    room.watchers.Add(u);
                    toRoom(room, member(new Out(11310), u, 2), u);
                }
                s.send(new Out(11232).b(result).bytes());
            });
            on(1300, (s, r) =>
            {
                r.i();
                if (!rooms.TryGetValue(r.i(), out Room room)) return;
                s.send(roomMembers(new Out(11300).i(room.id).b(room.kind).i(room.book), room).bytes());
            });
            on(1311, (s, r) =>
            {
                r.i();
                rooms.TryGetValue(r.i(), out Room room);
                int action = r.ub();
                User u = s.user, who = user(r.i());
                if (room == null || room.playing) return;
                if (action == (int)BookMsg.RoomQuitAction.Kick && u == room.owner && who != null && who != u && room.members.Contains(who))
                {
                    push(who.id, new Out(11311).b(action).i(who.id).i(room.id));
                    quitRoom(room, who, false);
                }
                else
                {
                    quitRoom(room, u, true);
                }
            });
            on(1312, (s, r) =>
            {
                r.i();
                if (rooms.TryGetValue(r.i(), out Room room) && room.owner == s.user && !room.playing) disband(room);
            });
            on(1320, (s, r) =>
            {
                r.i();
                if (!rooms.TryGetValue(r.i(), out Room room) || room.owner != s.user || room.player2 == null || room.started) return;
                room.started = true;
                toRoom(room, new Out(11320));
            });
            on(1400, (s, r) =>
            {
                r.i();
                if (!rooms.TryGetValue(r.i(), out Room room) || !room.started || room.over) return;
                User u = s.user;
                if (room.playing)
                {
                    s.send(matchInfo(room).bytes());
                    s.send(question(room, 0, 0, 0, 0).bytes());
                    return;
                }
                if (u == room.owner || u == room.player2) room.ready.Add(u.id);
                if (room.ready.Count == 2) startMatch(room);
            });
            on(1401, pkAnswer);
            registerContest();
            registerInterschool();
        }

        List<User> pvpRanked(uint school, uint grade)
        {
            return users.Where(u => u.type == 0 && u.school == school && u.c.grade == grade).OrderByDescending(u => u.pvp).ThenBy(u => u.id).ToList();
        }

        Out playerB(Out o, User u, List<User> list)
        {
            return o.i(u.id).s(u.name).i(u.school).i(u.c.grade).b(u.gradeNo).i(u.cls).b(u.classNo).i(u.cloth).b(u.sex).i(u.pvp).i(list.IndexOf(u) + 1);
        }

        uint newRoomID()
        {
            uint id;
            do id = (uint)rnd.Next(100000, 1000000); while (rooms.ContainsKey(id) || irooms.ContainsKey(id));
            return id;
        }

        static Out member(Out o, User u, int type)
        {
            return o.i(u.id).s(u.name).i(u.school).b(u.gradeNo).b(u.classNo).i(u.cloth).b(u.sex).i(u.pet).i(u.pvp).b(type);
        }

        Out roomMembers(Out o, Room room)
        {
            return o.list(room.members, (x, u) => member(x, u, u == room.owner ? 0 : u == room.player2 ? 1 : 2).b(room.hp.TryGetValue(u.id, out int h) ? h : rules.pkHp));
        }

        void toRoom(Room room, Out msg, User except = null)
        {
            byte[] data = msg.bytes();
            foreach (Session s in sessions.Where(x => x.user != null && x.user != except && room.members.Contains(x.user)).ToList()) s.send(data);
        }

        object roomOf(User u)
        {
            return rooms.Values.FirstOrDefault(r => r.members.Contains(u));
        }

        void quitRoom(Room room, User u, bool tellSelf)
        {
            Out msg = new Out(11311).b((int)BookMsg.RoomQuitAction.Quit).i(u.id).i(room.id);
            if (tellSelf) toRoom(room, msg);
            if (room.player2 == u) room.player2 = null;
            room.watchers.Remove(u);
            if (!tellSelf) toRoom(room, msg);
        }

        void disband(Room room)
        {
            toRoom(room, new Out(11312).b(0).i(room.owner.id).i(room.id));
            rooms.Remove(room.id);
        }

        // A player who logs out or drops: a waiting room loses the member (the owner's is disbanded);
        // a match in play, or a contest PK, is lost by the one who left.
        void pkLeave(User u)
        {
            Room room = (Room)roomOf(u);
            if (room == null) return;
            if ((room.playing || room.kind == 2) && !room.over && (u == room.owner || u == room.player2))
            {
                if (room.playing) toRoom(room, new Out(11420).b(1).i(u.id), u);
                endMatch(room, u);
            }
            else if (room.kind == 1 && u == room.owner && !room.playing) disband(room);
            else quitRoom(room, u, false);
        }

        Out matchInfo(Room room)
        {
            int left = room.playing ? Math.Max(0, rules.pkTime - (int)(DateTime.Now - room.start).TotalSeconds) : rules.pkTime;
            return roomMembers(new Out(11400).i(room.id).i(room.book), room).h(room.qs?.Count ?? rules.pkQuestions).h(rules.pkTime).h(left);
        }

        // The next question for the index the client answers next (id 0 when the match is over).
        Out question(Room room, uint answerID, int right, uint punished, int lost)
        {
            bool more = room.index <= room.qs.Count && !room.over;
            return new Out(11401).i(answerID).h(room.index).b(right).i(punished).b(lost)
                .i(more ? room.qs[room.index - 1].id : 0).i(more && room.index == room.qs.Count ? 2 : 1);
        }

        List<Question> pickQuestions(IEnumerable<uint> bookIDs, int count)
        {
            return bookIDs.SelectMany(id => book(id)?.questions ?? new List<Question>()).OrderBy(q => rnd.Next()).Take(count).ToList();
        }

        void startMatch(Room room)
        {
            room.playing = true;
            room.start = DateTime.Now;
            room.index = 1;
            room.qs = pickQuestions(room.contest?.books ?? new List<uint> { room.book }, rules.pkQuestions);
            foreach (User u in new[] { room.owner, room.player2 })
            {
                room.hp[u.id] = rules.pkHp;
                room.rights[u.id] = 0;
            }
            if (room.elim != null) room.elim.roomState = room.elim.state1 = room.elim.state2 = 1;
            toRoom(room, matchInfo(room));
            toRoom(room, question(room, 0, 0, 0, 0));
            room.timer = new Timer(_ => { lock (gate) if (!room.over) endMatch(room, null); }, null, (rules.pkTime + 2) * 1000, Timeout.Infinite);
        }

        // Buzz-in: the first answer to the current question counts; a right one costs the opponent
        // hp, a wrong one costs the answerer (double on the last, special question).
        void pkAnswer(Session s, In r)
        {
            r.i();
            rooms.TryGetValue(r.i(), out Room room);
            int index = r.h();
            bool right = r.b() == 1;
            User u = s.user;
            if (room == null || !room.playing || room.over || index != room.index || (u != room.owner && u != room.player2)) return;
            User punished = right == (u == room.owner) ? room.player2 : room.owner;
            int lost = Math.Min(room.hp[punished.id], rules.pkDamage * (index == room.qs.Count ? 2 : 1));
            room.hp[punished.id] -= lost;
            if (right) room.rights[u.id]++;
            room.index++;
            bool end = room.hp[punished.id] == 0 || room.index > room.qs.Count;
            if (end) room.over = true;
            toRoom(room, question(room, u.id, right ? 1 : -1, punished.id, lost));
            if (end) endMatch(room, null);
        }

        // The winner has more hp (then more right answers); a player who left loses.
        void endMatch(Room room, User leaver)
        {
            room.over = true;
            room.timer?.Dispose();
            rooms.Remove(room.id);
            User a = room.owner, b = room.player2;
            int ha = room.hp.TryGetValue(a.id, out int x) ? x : 0, hb = room.hp.TryGetValue(b.id, out int y) ? y : 0;
            int ra = room.rights.TryGetValue(a.id, out x) ? x : 0, rb = room.rights.TryGetValue(b.id, out y) ? y : 0;
            bool draw = leaver == null && ha == hb && ra == rb;
            User win = leaver != null ? (leaver == a ? b : a) : (ha > hb || (ha == hb && ra >= rb)) ? a : b;
            User lose = win == a ? b : a;
            int award = draw ? 0 : rules.pkWinGold;
            if (!draw)
            {
                win.gold += award;
                win.pvp += rules.pkWinScore;
                lose.pvp += rules.pkLoseScore;
            }
            int time = room.playing ? (int)(DateTime.Now - room.start).TotalSeconds : 0;
            toRoom(room, new Out(11402).b(leaver != null ? (int)BookMsg.MatchOverType.Leave : 0).b(draw ? 1 : 0).i(win.id).i(lose.id).b(1).i(award)
                .h(room.rights.GetValueOrDefault(win.id)).h(room.rights.GetValueOrDefault(lose.id)).h(time)
                .i(win.gold - award).i(win.pvp).i(lose.gold).i(lose.pvp), leaver);
            if (room.contest != null) elimOver(room, win);
        }

        string pkCommand(string cmd, string[] w)
        {
            if (cmd == "contest") return contestCommand(w);
            if (cmd == "interschool") return interschool(uint.Parse(w[0]), w.Length > 2 ? uint.Parse(w[1]) : 1, w.Length > 2 ? uint.Parse(w[2]) : 2);
            return null;
        }
    }
}
