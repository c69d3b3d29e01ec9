/*
 * Stands in for the game server's school contests (34xx requests, 134xx replies, 234xx pushes).
 * A contest of type 1 is between the signed-up pupils of a class, of type 2 between the classes of
 * a grade (a class counts with the pupils of it that signed up). The console command
 * "contest <id> next" moves it on: waiting -> selection quiz -> selection over -> for each
 * elimination stage (allStage, e.g. "0,4,2") waiting -> PK rooms; a stage ends when its rooms end.
 * A stage's pairings are known when the one before it ends; its rooms open when it starts.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace GameServer
{
    public partial class Server
    {
        void initContest(Contest c, DateTime begin)
        {
            Cls cls = seed.classes.FirstOrDefault(x => c.type == 1 ? x.id == c.cls : x.grade == c.grade) ?? new Cls();
            c.school = cls.school;
            c.grade = cls.grade;
            c.gradeNo = cls.gradeNo;
            c.classNo = c.type == 1 ? cls.classNo : 0;
            c.begin = begin;
            c.allStage = c.type == 1 ? "0,4,2" : "0,2";
        }

        // The pupils a contest is for, and the teachers of their classes.
        bool inContest(Contest c, User u)
        {
            if (u.type == 1) return u.teaches.Any(id => c.type == 1 ? id == c.cls : seed.classes.Any(x => x.id == id && x.grade == c.grade));
            return u.type == 0 && u.school == c.school && (c.type == 1 ? u.cls == c.cls : u.c.grade == c.grade);
        }

        void toContest(Contest c, Out msg)
        {
            byte[] data = msg.bytes();
            foreach (Session s in sessions.Where(x => x.user != null && inContest(c, x.user)).ToList()) s.send(data);
        }

        Out contestInfo(Out o, Contest c, User u)
        {
            int signup = u.type != 0 || c.state != 0 ? 0 : c.signups.Contains(u.id) ? 2 : 1;
            return o.i(c.id).b(c.type).b(c.state).b(c.stage).s(c.allStage).list(c.books, (x, id) => x.i(id)).s(c.begin.ToString("yyyyMMddHHmmss"))
                .i(c.grade).b(c.gradeNo).i(c.type == 1 ? c.cls : 0).b(c.classNo).h(c.signups.Count).b(signup);
        }

        Out contestState(Contest c)
        {
            return new Out(23415).i(c.id).b(c.state).b(c.stage).s(c.begin.ToString("yyyyMMddHHmmss")).s(c.allStage);
        }

        Contest contest(uint id)
        {
            return seed.contests.FirstOrDefault(c => c.id == id);
        }

        // A competitor is a pupil (type 1) or a class (type 2).
        uint competitor(Contest c, uint userID)
        {
            return c.type == 1 ? userID : user(userID).cls;
        }

        int classNoOf(Contest c, uint ucid)
        {
            return c.type == 1 ? user(ucid).classNo : seed.classes.First(x => x.id == ucid).classNo;
        }

        // Selection results, best score first, then shortest time.
        List<KeyValuePair<uint, int[]>> selection(Contest c)
        {
            return c.sel.OrderByDescending(kv => kv.Value[0]).ThenBy(kv => kv.Value[1]).ToList();
        }

        void registerContest()
        {
            on(3400, (s, r) => s.send(new Out(13400).list(seed.classes.Where(x => s.user.teaches.Contains(x.id)), (o, x) => o.i(x.grade).b(x.gradeNo).i(x.id).b(x.classNo)).bytes()));
            on(3401, (s, r) =>
            {
                int gradeNo = r.ub(), type = r.ub();
                uint cls = r.i();
                List<User> pupils = users.Where(u => u.type == 0 && u.school == s.user.school && (type == 1 ? u.cls == cls : u.gradeNo == gradeNo)).ToList();
                s.send(new Out(13401).list(seed.books, (o, b) => o.i(b.id).s(b.name).b(b.type).b(pupils.Count == 0 ? 0 : pupils.Count(u => u.passed.Contains(b.id)) * 100 / pupils.Count)).bytes());
            });
            on(3402, createContest);
            on(3410, (s, r) => s.send(new Out(13410).list(seed.contests.Where(c => inContest(c, s.user)), (o, c) => contestInfo(o, c, s.user)).bytes()));
            on(3411, (s, r) => signup(s, r, 13411, true));
            on(3412, (s, r) => signup(s, r, 13412, false));
            on(3413, (s, r) =>
            {
                Contest c = contest(r.i());
                bool ok = c != null && inContest(c, s.user);
                if (ok && !c.entered.Contains(s.user.id)) c.entered.Add(s.user.id);
                s.send(new Out(13413).b(ok ? 1 : 0).s(ok ? "" : "比赛不存在").i(c?.id ?? 0).list(ok ? c.signups : new List<uint>(), (o, id) =>
                {
                    User u = user(id);
                    o.i(u.id).s(u.name).i(u.cloth).b(u.sex).i(u.cls).b(u.classNo);
                }).bytes());
            });
            on(3414, (s, r) =>
            {
                contest(r.i())?.entered.Remove(s.user.id);
                s.send(new Out(13414).b(1).s("").bytes());
            });
            on(3437, (s, r) => { });
            on(3420, (s, r) =>
            {
                Contest c = contest(r.i());
                s.send(new Out(13420).list(c == null ? new List<KeyValuePair<uint, int[]>>() : selection(c), (o, kv) => o.i(kv.Key).b(kv.Value[0]).h(kv.Value[1])).bytes());
            });
            on(3422, (s, r) =>
            {
                Contest c = contest(r.i());
                int right = r.h();
                User u = s.user;
                bool ok = c != null && c.stage == 0 && c.state == 2 && c.signups.Contains(u.id) && !c.sel.ContainsKey(u.id);
                int score = ok ? Math.Min(100, right * 100 / Math.Max(1, c.selQs.Count)) : 0;
                if (ok)
                {
                    int time = Math.Min(65535, (int)((DateTime.Now - c.stageStart).TotalSeconds * 10));
                    c.sel[u.id] = new[] { score, time };
                    toContest(c, new Out(23423).i(c.id).i(u.id).b(score).h(time));
                }
                s.send(new Out(13422).b(ok ? 1 : 0).s(ok ? "" : "选拔赛不在进行中").b(score).bytes());
            });
            on(3430, (s, r) =>
            {
                Contest c = contest(r.i());
                int stage = r.ub();
                List<Pairing> pairs = c?.pairs.Where(p => stage > 4 ? p.stage == stage : p.stage <= 4).ToList() ?? new List<Pairing>();
                Out o = new Out(13430).list(stage > 4 ? pairs.SelectMany(p => p.rooms) : new List<Elim>(), elim).i(mvp(pairs));
                s.send(o.list(stage > 4 ? new List<Pairing>() : pairs, (x, p) => x.b(p.stage).i(p.a).b(p.classNo1).i(p.b).b(p.classNo2).i(p.winner).list(p.rooms, elim)).bytes());
            });
            on(3435, (s, r) =>
            {
                Contest c = contest(r.i());
                int stage = r.ub();
                uint ucid = r.i();
                List<Pairing> pairs = c?.pairs.Where(p => p.stage == stage && (p.a == ucid || p.b == ucid)).ToList() ?? new List<Pairing>();
                s.send(new Out(13435).list(pairs.SelectMany(p => p.rooms), elim).i(mvp(pairs)).bytes());
            });
            on(3440, contestRank);
        }

        static void elim(Out o, Elim e)
        {
            o.i(e.room).b(e.roomState).i(e.u1).b(e.score1).b(e.state1).i(e.u2).b(e.score2).b(e.state2).i(e.winner);
        }

        // The pupil with the most right answers in the PKs.
        static uint mvp(List<Pairing> pairs)
        {
            return pairs.SelectMany(p => p.rooms).SelectMany(e => new[] { (e.u1, e.score1), (e.u2, e.score2) })
                .Where(x => x.Item2 > 0).OrderByDescending(x => x.Item2).Select(x => x.Item1).FirstOrDefault();
        }

        // type 1 a class's pupils / 2 a grade's classes; the contest is the class's or the grade's
        // whose gradeClassId is given. The start time must lie ahead.
        void createContest(Session s, In r)
        {
            int type = r.ub();
            uint id = r.i();
            List<uint> books = new List<uint>();
            for (int n = r.h(); n > 0; n--) books.Add(r.i());
            bool timeOk = DateTime.TryParseExact(r.s(), "yyyyMMddHHmmss", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime begin);
            Contest c = new Contest { id = seed.contests.Select(x => x.id).DefaultIfEmpty(0u).Max() + 1, type = type, cls = type == 1 ? id : 0, grade = type == 2 ? id : 0, books = books };
            initContest(c, begin);
            string msg = books.Count == 0 || books.Any(b => book(b) == null) ? "请选择比赛书目" : !timeOk || begin <= DateTime.Now ? "比赛时间必须晚于当前时间"
                : c.school == 0 || !inContest(c, s.user) ? "只能为自己的班级创建比赛" : "";
            if (msg == "")
            {
                seed.contests.Add(c);
                foreach (Session x in sessions.Where(x => x.user != null && x.user.type == 0 && inContest(c, x.user)).ToList())
                {
                    x.send(contestInfo(new Out(23402), c, x.user).bytes());
                }
            }
            s.send(new Out(13402).b(msg == "" ? 1 : 0).s(msg == "" ? "创建成功" : msg).bytes());
        }

        void signup(Session s, In r, uint reply, bool add)
        {
            Contest c = contest(r.i());
            User u = s.user;
            string msg = c == null || u.type != 0 || !inContest(c, u) ? "不能报名这个比赛" : c.state != 0 ? "比赛已经开始"
                : add == c.signups.Contains(u.id) ? (add ? "已经报过名了" : "还没有报名") : "";
            if (msg == "")
            {
                if (add) c.signups.Add(u.id);
                else c.signups.Remove(u.id);
                toContest(c, new Out(23436).i(c.id).i(c.signups.Count));
            }
            s.send(new Out(reply).b(msg == "" ? 1 : 0).s(msg).i(c?.id ?? 0).h(c?.signups.Count ?? 0).bytes());
        }

        // Points: the selection score plus 10 for each PK won, summed over the contests asked for
        // (one contest, or all of the grade); type 2 sums a class's pupils.
        void contestRank(Session s, In r)
        {
            int type = r.ub(), gradeNo = r.ub();
            uint id = r.i();
            User me = s.user;
            List<Contest> cs = seed.contests.Where(c => id != 0 ? c.id == id : c.school == me.school && (gradeNo == 0 || c.gradeNo == gradeNo)).ToList();
            Dictionary<uint, int> pts = new Dictionary<uint, int>();
            foreach (Contest c in cs)
            {
                foreach (KeyValuePair<uint, int[]> kv in c.sel) pts[kv.Key] = pts.GetValueOrDefault(kv.Key) + kv.Value[0];
                foreach (Elim e in c.pairs.SelectMany(p => p.rooms).Where(e => e.winner != 0)) pts[e.winner] = pts.GetValueOrDefault(e.winner) + 10;
            }
            List<(uint cls, uint user, int score)> rows = type == 2
                ? pts.GroupBy(kv => user(kv.Key).cls).Select(g => (g.Key, 0u, g.Sum(kv => kv.Value))).ToList()
                : pts.Select(kv => (user(kv.Key).cls, kv.Key, kv.Value)).ToList();
            rows = rows.OrderByDescending(x => x.score).ToList();
            s.send(new Out(13440).b(1).list(rows, (o, x) =>
            {
                User u = user(x.user);
                o.h(rows.IndexOf(x) + 1).i(x.cls).b(seed.classes.FirstOrDefault(k => k.id == x.cls)?.classNo ?? 0).i(x.user).s(u?.name).i(x.score);
            }).bytes());
        }

        string contestCommand(string[] w)
        {
            if (w.Length == 0)
            {
                return string.Join("\n", seed.contests.Select(c => "contest " + c.id + " type " + c.type + " " + (c.type == 1 ? "class " + c.cls : "grade " + c.grade)
                    + " stage " + c.stage + " state " + c.state + " (" + c.allStage + ") signed up " + c.signups.Count));
            }
            Contest k = contest(uint.Parse(w[0]));
            if (k == null) return "no contest " + w[0];
            if (k.state == 4) return "contest " + k.id + " has ended";
            if (k.state == 2 && k.stage > 0)
            {
                foreach (Room room in rooms.Values.Where(x => x.contest == k).ToList()) endMatch(room, null);
                return "contest " + k.id + ": ended the PKs still open";
            }
            if (k.state == 0 || k.state == 3)
            {
                if (k.state == 3)
                {
                    k.stage = nextStage(k);
                }
                k.state = 1;
                k.begin = DateTime.Now.AddSeconds(10);
            }
            else if (k.state == 1 && k.stage == 0)
            {
                k.state = 2;
                k.stageStart = DateTime.Now;
                k.selQs = pickQuestions(k.books, rules.selectionQuestions);
                Out begin = new Out(13421).i(k.id).list(k.selQs, (o, q) => o.i(q.book).i(q.id));
                byte[] data = begin.bytes();
                foreach (Session s in sessions.Where(x => x.user != null && k.signups.Contains(x.user.id)).ToList()) s.send(data);
            }
            else if (k.state == 2)
            {
                selectionOver(k);
            }
            else
            {
                startStage(k);
            }
            toContest(k, contestState(k));
            return "contest " + k.id + ": stage " + k.stage + " state " + k.state + " (" + k.allStage + ")";
        }

        // The best competitors pass: pupils by score, classes by their pupils' mean score; the
        // stages follow from how many there are.
        void selectionOver(Contest k)
        {
            List<KeyValuePair<uint, int[]>> sel = selection(k);
            List<uint> order = k.type == 1 ? sel.Select(kv => kv.Key).ToList()
                : sel.GroupBy(kv => user(kv.Key).cls).OrderByDescending(g => g.Average(kv => kv.Value[0])).ThenBy(g => g.Average(kv => kv.Value[1])).Select(g => g.Key).ToList();
            int n = order.Count >= 8 && k.type == 1 ? 8 : order.Count >= 4 ? 4 : order.Count >= 2 ? 2 : 0;
            k.allStage = string.Join(",", new[] { 0, 8, 4, 2 }.Where(x => x == 0 || x <= n));
            k.competitors = order.Take(n).ToList();
            k.state = n == 0 ? 4 : 3;
            if (n > 0) pairStage(k);
            foreach (KeyValuePair<uint, int[]> kv in sel)
            {
                push(kv.Key, new Out(23433).i(k.id).b(k.type).b(0).b(k.competitors.Contains(competitor(k, kv.Key)) ? 1 : 0).h(sel.IndexOf(kv) + 1));
            }
        }

        int nextStage(Contest k)
        {
            List<string> st = k.allStage.Split(',').ToList();
            int at = st.IndexOf(k.stage.ToString());
            return at + 1 < st.Count ? int.Parse(st[at + 1]) : k.stage;
        }

        // Pairs the competitors of the next stage best against worst.
        void pairStage(Contest k)
        {
            List<uint> cs = k.competitors;
            int stage = nextStage(k);
            for (int i = 0; i < cs.Count / 2; i++)
            {
                k.pairs.Add(new Pairing { stage = stage, a = cs[i], b = cs[cs.Count - 1 - i], classNo1 = classNoOf(k, cs[i]), classNo2 = classNoOf(k, cs[cs.Count - 1 - i]) });
            }
        }

        // Opens a PK room for each pairing of the stage (for two classes, one room for each pair of
        // their pupils in selection order).
        void startStage(Contest k)
        {
            k.state = 2;
            foreach (Pairing p in k.pairs.Where(x => x.stage == k.stage))
            {
                List<uint> sel = selection(k).Select(kv => kv.Key).ToList();
                List<uint> pa = k.type == 1 ? new List<uint> { p.a } : sel.Where(u => user(u).cls == p.a).ToList();
                List<uint> pb = k.type == 1 ? new List<uint> { p.b } : sel.Where(u => user(u).cls == p.b).ToList();
                for (int j = 0; j < Math.Min(pa.Count, pb.Count); j++)
                {
                    Room room = new Room { id = newRoomID(), book = k.books[0], kind = 2, owner = user(pa[j]), player2 = user(pb[j]), started = true, contest = k };
                    room.elim = new Elim { room = room.id, u1 = pa[j], u2 = pb[j] };
                    p.rooms.Add(room.elim);
                    rooms[room.id] = room;
                    foreach (uint u in new[] { pa[j], pb[j] }) push(u, new Out(13431).i(k.id).b(k.stage).i(room.id));
                }
            }
        }

        // A contest PK ended: its score goes to the contest; a pairing is won by the side that won
        // more of its rooms (the better seed on a tie); the stage ends when every pairing has ended.
        void elimOver(Room room, User win)
        {
            Contest k = room.contest;
            Elim e = room.elim;
            e.roomState = 2;
            e.state1 = e.state2 = 2;
            e.score1 = room.rights.GetValueOrDefault(e.u1);
            e.score2 = room.rights.GetValueOrDefault(e.u2);
            e.winner = win.id;
            Out score = new Out(23432).i(k.id).b(k.stage);
            elim(score, e);
            toContest(k, score);
            Pairing p = k.pairs.First(x => x.rooms.Contains(e));
            if (p.rooms.Any(x => x.roomState != 2)) return;
            int winsA = p.rooms.Count(x => competitor(k, x.winner) == p.a);
            p.winner = winsA * 2 >= p.rooms.Count ? p.a : p.b;
            toContest(k, new Out(23435).i(k.id).b(k.type).b(p.stage).i(p.a).i(p.b).i(p.winner));
            List<Pairing> stage = k.pairs.Where(x => x.stage == k.stage).ToList();
            if (stage.Any(x => x.winner == 0)) return;
            k.competitors = stage.Select(x => x.winner).ToList();
            k.state = k.stage == 2 ? 4 : 3;
            if (k.state == 3) pairStage(k);
            foreach (Pairing x in stage)
            {
                foreach (Elim r in x.rooms)
                {
                    foreach (uint u in new[] { r.u1, r.u2 }) push(u, new Out(23433).i(k.id).b(k.type).b(k.stage).b(competitor(k, u) == x.winner ? 1 : 0).h(0));
                }
            }
            if (k.state == 4)
            {
                User champion = k.type == 1 ? user(p.winner) : new User { name = "" };
                int classNo = classNoOf(k, p.winner);
                toContest(k, new Out(23434).i(k.id).b(k.type).b(k.gradeNo).b(classNo).s(champion.name));
            }
            toContest(k, contestState(k));
        }
    }
}
