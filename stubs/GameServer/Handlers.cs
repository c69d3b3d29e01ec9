/*
 * Stands in for the game server's account, book, quiz, exam, shop, rank and notice services:
 * each handler reads its request in the wire order the client's Req class packs, and writes the
 * reply in the order the client's Rec class reads (ids from protocol.md section 2).
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BookMsg;

namespace GameServer
{
    public partial class Server
    {
        void registerHandlers()
        {
            on(3, (s, r) => { });
            on(1000, (s, r) => s.send(new Out(11000).b(s.user != null && s.user.frozen ? (int)RecHeart.RESULT.OFF_LINE_RESULT_FREEZE : 0).bytes()));
            on(1111, checkQuit);
            on(2001, (s, r) =>
            {
                User u = byAccount(r.s());
                s.send(new Out(22001).b(u != null ? 1 : 0).i(u?.id ?? 0).bytes());
            });
            on(2003, login);
            on(2005, (s, r) =>
            {
                User u = s.user;
                endSession(s);
                if (u != null && u.type == 2) users.Remove(u);
                s.send(new Out(22005).b(1).s(rules.touristQr).bytes());
            });
            on(2010, (s, r) =>
            {
                endSession(s);
                s.send(new Out(22010).b(1).bytes());
            });
            on(2100, changePwd);
            on(2101, (s, r) =>
            {
                User u = user(r.i()) ?? s.user;
                List<Book> all = u.passed.Select(book).ToList();
                List<Book> grade = all.Where(b => b.gradeNo == u.gradeNo).ToList();
                s.send(new Out(22101).i(grade.Count).i(grade.Sum(b => b.words) / 1000).i(all.Count).i(all.Sum(b => b.words) / 1000).bytes());
            });
            on(2110, (s, r) => s.send(new Out(22110).list(s.user.bag, (o, kv) => o.i(kv.Key).i(kv.Value)).bytes()));
            on(2111, (s, r) => equip(s, r, 22111, 1));
            on(2112, (s, r) => equip(s, r, 22112, 2));
            on(2120, (s, r) => s.send(new Out(22120).list(seed.items.Where(x => x.price > 0 && x.type > 0), (o, x) => o.i(x.id)).bytes()));
            on(2121, buy);
            on(2132, (s, r) => rankClass(s, r, 22132));
            on(2133, rankGrade);
            on(2134, (s, r) => rankClass(s, r, 22134));
            on(2135, rankSC);
            on(2150, (s, r) => { r.i(); s.user?.readAnnounces.Add(r.i()); });
            on(2151, stuInfo);
            on(2152, (s, r) => s.send(new Out(22152).list(seed.books.Where(b => b.gradeNo > 0), (o, b) => o.b(b.gradeNo).i(b.id).i(b.words).s(b.name)).bytes()));
            on(2153, (s, r) => { r.i(); s.user?.readNotices.Add(r.i()); });
            on(2154, (s, r) =>
            {
                User u = s.user;
                s.send(new Out(22154).list(notices(u).OrderByDescending(n => n.date), (o, n) => o.i(n.id).b(u.readNotices.Contains(n.id) ? 1 : 0).s(n.note).i(n.date)).bytes());
            });
            on(2200, (s, r) =>
            {
                User u = s.user;
                s.send(new Out(22200).list(seed.books, (o, b) => o.i(b.id).s(b.name).b(b.type).b(b.recommend).b(b.hot).b(u.collect.Contains(b.id) ? 1 : 0).s(b.updateTime).i(b.od)).bytes());
            });
            on(2201, (s, r) =>
            {
                r.i();
                uint bookID = r.i();
                int action = r.b();
                List<uint> c = s.user.collect;
                bool ok = book(bookID) != null && (action == 1 ? !c.Contains(bookID) : c.Contains(bookID));
                if (ok && action == 1) c.Add(bookID);
                else if (ok) c.Remove(bookID);
                s.send(new Out(22201).b(ok ? 1 : 0).bytes());
            });
            on(2210, (s, r) =>
            {
                r.i();
                uint bookID = r.i();
                Book b = book(bookID);
                s.send(new Out(22210).list(b?.chapters ?? new List<uint>(), (o, c) =>
                {
                    int cd = coolDown(s.user, bookID, c);
                    o.i(c).b(chapterStar(s.user, bookID, c)).i(cd).b(cd > 0 ? 1 : 0);
                }).bytes());
            });
            on(2220, answerBegin);
            on(2221, answerEnd);
            on(2300, (s, r) =>
            {
                User u = s.user;
                DateTime now = DateTime.Now;
                s.send(new Out(22300).list(exams(u), (o, e) => o.i(e.id).s(e.title).s(e.begin.ToString("yyyy-MM-dd HH:mm:ss")).s(e.end.ToString("yyyy-MM-dd HH:mm:ss"))
                    .i(Math.Max(0, (int)(e.begin - now).TotalSeconds)).list(e.books, (o2, id) => o2.i(id))).bytes());
            });
            on(2301, (s, r) =>
            {
                r.i();
                uint examID = r.i();
                Exam e = exams(s.user).FirstOrDefault(x => x.id == examID && x.begin <= DateTime.Now);
                List<Question> qs = e != null ? examQuestions(e) : new List<Question>();
                int left = e != null ? (int)Math.Min(e.minutes * 60, (e.end - DateTime.Now).TotalSeconds) : 0;
                s.send(new Out(22301).list(qs, (o, q) => o.i(q.book).i(q.id)).i(left).bytes());
            });
            on(2302, (s, r) =>
            {
                r.i();
                Exam e = seed.exams.FirstOrDefault(x => x.id == r.i());
                int right = r.h();
                int score = e == null ? 0 : Math.Min(100, right * 100 / Math.Max(1, examQuestions(e).Count));
                if (e != null) s.user.examsDone.Add(e.id);
                s.send(new Out(22302).b(score).bytes());
            });
            on(2303, (s, r) =>
            {
                User u = s.user;
                List<ReadTask> list = tasks(u).ToList();
                u.seenTasks = list.Count;
                s.send(new Out(22303).list(list, (o, t) => o.i(t.book).s(book(t.book)?.name).h(t.minutes).b(u.passed.Contains(t.book) ? 1 : 0).b(t.type)).bytes());
            });
            on(4000, (s, r) =>
            {
                User u = user(r.i());
                string file = Path.Combine(UploadDir, "pic", u?.id + ".jpg");
                bool ok = u != null && File.Exists(file);
                if (ok) u.faceHash = hash(File.ReadAllBytes(file));
                s.send(new Out(14000).b(ok ? 0 : 1).s(ok ? "" : "没有收到照片").bytes());
            });
            on(4002, (s, r) =>
            {
                string file = Path.Combine(UploadDir, "pic", Path.GetFileName(r.s()) + ".jpg");
                uint schoolID = r.i();
                bool ok = File.Exists(file);
                string h = ok ? hash(File.ReadAllBytes(file)) : null;
                List<User> found = users.Where(u => u.faceHash == h && (schoolID == 0 || u.school == schoolID)).ToList();
                s.send(new Out(14002).b(ok ? 0 : 1).list(ok ? found : new List<User>(), (o, u) => o.i(u.id).s(u.account).s(u.name).b(u.gradeNo).b(u.classNo)).bytes());
            });
        }

        User byAccount(string account)
        {
            return users.FirstOrDefault(u => u.type != 2 && string.Equals(u.account, account, StringComparison.OrdinalIgnoreCase));
        }

        // Ends the logged-in part of a connection: the play time counts against today's limit.
        void endSession(Session s)
        {
            User u = s.user;
            if (u == null) return;
            leftToday(u);
            u.played += (DateTime.Now - s.since).TotalSeconds;
            u.answering = false;
            pkLeave(u);
            s.user = null;
        }

        void leave(Session s)
        {
            User u = s.user;
            endSession(s);
            if (u != null && u.type == 2 && !sessions.Any(x => x.user == u)) users.Remove(u);
        }

        void checkQuit(Session s, In r)
        {
            User u = s.user;
            int result = 0;
            if (u != null && u.frozen)
            {
                u.frozen = false;
                result = 4;
            }
            else if (u != null && (u.answering || roomOf(u) != null))
            {
                result = -1;
            }
            s.send(new Out(11111).b(result).bytes());
        }

        // Action 1/4 account (MD5 of userID@jalvoto@password), 2 QR code, 7 experience (tourist).
        void login(Session s, In r)
        {
            int action = r.ub();
            string code = r.s();
            string pwd = r.s();
            uint schoolID = r.i();
            User u;
            int result = 1;
            if (action == 2)
            {
                u = users.FirstOrDefault(x => !string.IsNullOrEmpty(x.qr) && x.qr == code);
                if (u == null) result = -2;
            }
            else if (action == 7)
            {
                User t = users.First(x => x.type == 2);
                u = new User { id = nextTourist, account = "tourist" + nextTourist++, name = t.name, type = 2, cls = t.cls, school = t.school, sex = t.sex, cloth = t.cloth, gold = t.gold, bag = new Dictionary<uint, int>(t.bag) };
                initUser(u);
                if (schoolID > 0 && schoolID != u.school)
                {
                    u.school = schoolID;
                    u.sch = seed.schools.FirstOrDefault(x => x.id == schoolID) ?? u.sch;
                }
                users.Add(u);
            }
            else
            {
                u = byAccount(code);
                if (u == null || !string.Equals(pwd, u.pwdHash, StringComparison.OrdinalIgnoreCase)) result = -1;
            }
            bool ok = result == 1;
            if (ok)
            {
                endSession(s);
                s.user = u;
                s.since = DateTime.Now;
                u.frozen = false;
                u.tries = 0;
            }
            else
            {
                u = new User();
            }
            DateTime now = DateTime.Now;
            Out o = new Out(22003).b(result).i(u.id).s(u.account).s(u.name).i(u.school).s(u.sch.name).b(u.type)
                .i(u.c.grade).b(u.gradeNo).i(u.cls).b(u.classNo).i(u.gold).i(u.star).b(u.sex).i(u.pet).i(u.cloth)
                .i(u.lastBook).i(u.lastChapter).b(0).i(0).b(0)
                .list(ok ? seed.config : new Dictionary<string, string>(), (x, kv) => x.s(kv.Key).s(kv.Value))
                .list(u.bag, (x, kv) => x.i(kv.Key).i(kv.Value))
                .list(ok ? seed.announces.Where(a => !u.readAnnounces.Contains(a.id)) : new List<Announce>(), (x, a) => x.i(a.id).b(a.type).s(a.note))
                .b(u.sch.special).i(ok ? Math.Max(0, leftToday(u)) : 0).s(now.ToString("yyyy-MM-dd HH:mm:ss"))
                .b(ok && notices(u).Any(n => !u.readNotices.Contains(n.id)) ? 1 : 0)
                .b(ok && tasks(u).Count() > u.seenTasks ? 1 : 0)
                .h(0).h(0).b(0).s(u.qr).b(u.sch.type);
            s.send(o.bytes());
        }

        void changePwd(Session s, In r)
        {
            r.i();
            string old = r.s();
            string pwd = r.s();
            User u = s.user;
            int result = 1;
            if (u == null || !string.Equals(old, u.pwdHash, StringComparison.OrdinalIgnoreCase)) result = -1;
            else if (string.Equals(old, pwd, StringComparison.OrdinalIgnoreCase)) result = -2;
            else u.pwdHash = pwd.ToLower();
            s.send(new Out(22100).b(result).bytes());
        }

        // Clothes (type 1) and pets (type 2) must be in the bag; pet 0 takes the pet off.
        void equip(Session s, In r, uint reply, int type)
        {
            r.i();
            uint id = r.i();
            User u = s.user;
            Item item = seed.items.FirstOrDefault(x => x.id == id && x.type == type);
            bool ok = (item != null && u.bag.ContainsKey(id)) || (type == 2 && id == 0);
            if (ok && type == 1) u.cloth = id;
            else if (ok) u.pet = id;
            s.send(new Out(reply).b(ok ? 1 : 0).i(id).bytes());
        }

        // Result 0 bought, 1 not enough gold, -1 not on sale, -2 already owned.
        void buy(Session s, In r)
        {
            r.i();
            uint id = r.i();
            int num = Math.Max(1, r.ub());
            User u = s.user;
            Item item = seed.items.FirstOrDefault(x => x.id == id && x.price > 0);
            int result = 0;
            if (item == null) result = -1;
            else if (item.type > 0 && u.bag.ContainsKey(id)) result = -2;
            else if (u.gold < item.price * num) result = 1;
            else
            {
                u.gold -= item.price * num;
                u.bag[id] = (u.bag.TryGetValue(id, out int n) ? n : 0) + num;
            }
            s.send(new Out(22121).b(result).i(u.gold).i(id).i(u.bag.TryGetValue(id, out int c) ? c : 0).bytes());
        }

        // Pupils with stars, most stars first; rank is the 1-based place.
        List<User> ranked(Func<User, bool> where)
        {
            return users.Where(u => u.type == 0 && u.star > 0 && where(u)).OrderByDescending(u => u.star).ThenBy(u => u.id).ToList();
        }

        static List<T> page<T>(List<T> list, int page, int per)
        {
            return list.Skip(Math.Max(0, page - 1) * per).Take(per).ToList();
        }

        int starCount(User u, int star, uint bookID = 0)
        {
            return u.prog.Count(kv => kv.Value.star == star && (bookID == 0 || kv.Key / 1000 == bookID));
        }

        void rankClass(Session s, In r, uint reply)
        {
            r.i();
            int pg = r.h(), per = r.ub();
            User me = s.user;
            List<User> list = ranked(u => u.cls == me.cls);
            s.send(new Out(reply).list(page(list, pg, per), (o, u) => o.i(list.IndexOf(u) + 1).i(u.id).s(u.name)
                .h(starCount(u, 3)).h(starCount(u, 2)).h(starCount(u, 1)).i(u.star)).i(list.Count).i(list.IndexOf(me) + 1).bytes());
        }

        void rankGrade(Session s, In r)
        {
            r.i();
            uint school = r.i();
            uint gradeNo = r.i();
            int pg = r.h(), per = r.ub();
            List<User> list = ranked(u => u.school == school && u.gradeNo == gradeNo);
            s.send(new Out(22133).list(page(list, pg, per), (o, u) => o.i(list.IndexOf(u) + 1).i(u.id).s(u.name).b(u.gradeNo).b(u.classNo)
                .h(starCount(u, 3)).h(starCount(u, 2)).h(starCount(u, 1)).i(u.star)).bytes());
        }

        // grope 0 the school's grade, 1 the school, 2 every school; the strongest pupil follows the list.
        void rankSC(Session s, In r)
        {
            r.i();
            uint school = r.i();
            uint gradeNo = r.i();
            int pg = r.h(), per = r.ub();
            r.ub();
            int grope = r.ub();
            User me = s.user;
            List<User> list = ranked(u => grope == 2 || (u.school == school && (grope == 1 || u.gradeNo == gradeNo)));
            User top = list.FirstOrDefault() ?? new User();
            s.send(new Out(22135).list(page(list, pg, per), (o, u) => o.i(list.IndexOf(u) + 1).i(u.id).s(u.name).b(u.classNo).b(u.gradeNo)
                .i(title(u)).i(u.cloth).b(u.sex).i(u.star).s(u.sch.name))
                .i(top.id).s(top.name).b(top.classNo).b(top.gradeNo).i(title(top)).i(top.cloth).b(top.sex).i(top.pet)
                .i(list.Count).i(list.IndexOf(me) + 1).bytes());
        }

        void stuInfo(Session s, In r)
        {
            User u = user(r.i());
            Out o = new Out(22151).b(u != null ? 1 : -1);
            u = u ?? new User();
            s.send(o.i(u.cloth).i(u.pet).b(u.sex).s(u.name).i(u.gradeNo).i(u.classNo).i(title(u)).i(u.star).i(u.passed.Count)
                .list(u.passed, (x, id) => x.i(id).s(book(id).name)).bytes());
        }

        int coolDown(User u, uint bookID, uint chapterID)
        {
            return u.prog.TryGetValue(bookID * 1000L + chapterID, out Prog p) ? Math.Max(0, (int)Math.Ceiling((p.cdUntil - DateTime.Now).TotalSeconds)) : 0;
        }

        // Refused (with the cool-down left) for an unknown, locked or frozen chapter.
        void answerBegin(Session s, In r)
        {
            r.i();
            uint bookID = r.i();
            uint chapterID = r.i();
            User u = s.user;
            Book b = book(bookID);
            int at = b?.chapters.IndexOf(chapterID) ?? -1;
            int cd = coolDown(u, bookID, chapterID);
            bool ok = at >= 0 && cd == 0 && (at == 0 || chapterStar(u, bookID, b.chapters[at - 1]) > 0);
            if (ok)
            {
                u.answering = true;
                u.lastBook = bookID;
                u.lastChapter = chapterID;
            }
            s.send(new Out(22220).b(ok ? 1 : -1).i(cd).bytes());
        }

        // Stars from the right answers (9+ three, 7+ two, 6+ one); gold for each right answer, for a
        // quick round (half the time limit or less), for the day's first pass of the chapter and for
        // each star above the chapter's best. Three failed rounds in a row freeze the chapter.
        void answerEnd(Session s, In r)
        {
            r.i();
            uint bookID = r.i();
            uint chapterID = r.i();
            int right = r.h() + r.h();
            float minutes = r.f();
            User u = s.user;
            Prog p = progress(u, bookID, chapterID);
            int star = right >= 9 ? 3 : right >= 7 ? 2 : right >= 6 ? 1 : 0;
            int limit = int.Parse(seed.config[u.gradeNo <= 3 ? "grade123GuanTime" : "grade456GuanTime"]);
            int gold = right * rules.roundGold + (star > 0 && minutes * 60 <= limit / 2 ? rules.fastGold : 0);
            int award = 0;
            if (star > 0)
            {
                if (p.lastPlay.Date != DateTime.Today) award = rules.firstDayGold;
                p.lastPlay = DateTime.Now;
                p.time = Math.Min(p.time, minutes);
                p.fails = 0;
            }
            else if (++p.fails >= rules.failTries)
            {
                p.fails = 0;
                p.cdUntil = DateTime.Now.AddSeconds(rules.failFreeze);
            }
            if (star > p.star)
            {
                gold += (star - p.star) * rules.starGold;
                p.star = star;
            }
            gold += award;
            u.gold += gold;
            u.answering = false;
            checkPassed(u, bookID);
            if (u.type == 2) u.tries++;

            long key = bookID * 1000L + chapterID;
            List<User> list = users.Where(x => x.school == u.school && x.prog.TryGetValue(key, out Prog q) && q.star > 0)
                .OrderByDescending(x => x.prog[key].star).ThenBy(x => x.prog[key].time).ToList();
            // a row of the chapter's rank: its star also as the star3/star2/star1 flag that ChapterRankCell shows
            Action<Out, User> row = (o, x) =>
            {
                int cs = chapterStar(x, bookID, chapterID);
                o.i(list.IndexOf(x) + 1).s(x.name).b(x.gradeNo).b(x.classNo).h(cs == 3 ? 1 : 0).h(cs == 2 ? 1 : 0).h(cs == 1 ? 1 : 0).i(cs);
            };
            Out reply = new Out(22221).i(gold).i(star).i(award).b(p.star).list(list.Take(10), row);
            row(reply, u);
            s.send(reply.b(u.tries).b(u.type == 2 && u.tries >= rules.touristTries ? 3 : 2).bytes());
        }

        // The exams of the user's school and grade that have not ended and that the user has not sat.
        IEnumerable<Exam> exams(User u)
        {
            return seed.exams.Where(e => e.school == u.school && e.gradeNo == u.gradeNo && e.end > DateTime.Now && !u.examsDone.Contains(e.id));
        }

        // The exam's questions, taken in turn from each of its books.
        List<Question> examQuestions(Exam e)
        {
            List<List<Question>> per = e.books.Select(id => book(id)?.questions ?? new List<Question>()).ToList();
            List<Question> list = new List<Question>();
            for (int i = 0; list.Count < e.questions && per.Any(q => q.Count > i); i++)
            {
                list.AddRange(per.Where(q => q.Count > i).Select(q => q[i]));
            }
            return list.Take(e.questions).ToList();
        }

        string command(string cmd, string[] w)
        {
            switch (cmd)
            {
                case "help":
                    return "commands: users | ping | notice <schoolID|0> <text> | task <classID> <bookID> [minutes] | config <key> <value> | freeze <userID>" + pkHelp;
                case "users":
                    return string.Join("\n", sessions.Select(x => x.client.Client.RemoteEndPoint + " " + (x.user == null ? "-" : x.user.id + " " + x.user.name)));
                case "ping":
                    byte[] data = new Out(3).bytes();
                    foreach (Session x in sessions) x.send(data);
                    return "pinged " + sessions.Count;
                case "notice":
                {
                    Notice n = new Notice { id = seed.notices.Select(x => x.id).DefaultIfEmpty(0u).Max() + 1, school = uint.Parse(w[0]), note = string.Join(" ", w.Skip(1)), date = DateTimeOffset.Now.ToUnixTimeSeconds() };
                    seed.notices.Add(n);
                    int sent = users.Where(u => notices(u).Contains(n)).Count(u => push(u.id, new Out(22155).b(1)));
                    return "notice " + n.id + " sent to " + sent + " online";
                }
                case "task":
                {
                    ReadTask t = new ReadTask { cls = uint.Parse(w[0]), book = uint.Parse(w[1]), minutes = w.Length > 2 ? int.Parse(w[2]) : 20, type = 1 };
                    seed.tasks.Add(t);
                    int sent = users.Where(u => u.cls == t.cls).Count(u => push(u.id, new Out(22304).b(1)));
                    return "task " + t.book + " for class " + t.cls + " sent to " + sent + " online";
                }
                case "config":
                    seed.config[w[0]] = w[1];
                    return "config " + w[0] + "=" + w[1] + " from the next login";
                case "freeze":
                {
                    User u = user(uint.Parse(w[0]));
                    if (u == null) return "no user " + w[0];
                    u.frozen = true;
                    return "froze " + u.id + (push(u.id, new Out(11000).b((int)RecHeart.RESULT.OFF_LINE_RESULT_FREEZE)) ? "" : " (offline)");
                }
                default:
                    return pkCommand(cmd, w) ?? "unknown command, try help";
            }
        }
    }
}
