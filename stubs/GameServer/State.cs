/*
 * Stands in for the game server's database: the in-memory state, seeded at start from the data
 * folder (seed.json, the books under www/book, registered face photos under faces/) and changed
 * only by the requests and console commands. Nothing is written back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Xml;

namespace GameServer
{
    class School { public uint id; public string name; public int type, special; }
    class Cls { public uint id, school, grade; public int gradeNo, classNo; }
    class Item { public uint id; public int type, price; }
    class Announce { public uint id; public int type; public string note; }
    class ReadTask { public uint cls, book; public int minutes, type; }
    class Question { public uint id, chapter, book; public int type; }

    class Book
    {
        public uint id;
        public int recommend, hot, od, words, gradeNo;
        public string updateTime;
        internal string name;
        internal int type;
        internal List<uint> chapters = new List<uint>();
        internal List<Question> questions = new List<Question>();
    }

    class Notice
    {
        public uint id, school;
        public string note;
        public int daysAgo;
        internal long date;
    }

    class Exam
    {
        public uint id, school;
        public string title;
        public int gradeNo, questions, minutes, beginMin, endMin;
        public List<uint> books;
        internal DateTime begin, end;
    }

    // Server-side rules that the client does not receive.
    class Rules
    {
        public string touristQr;
        public int touristTries, failTries, failFreeze, roundGold, fastGold, firstDayGold, starGold;
        public int pkQuestions, pkTime, pkHp, pkDamage, pkWinGold, pkWinScore, pkLoseScore;
        public int selectionQuestions, roomQuestions, roomTime, roomHp;
    }

    // One chapter's result for one user.
    class Prog
    {
        public int star, fails;
        public float time = float.MaxValue;
        public DateTime cdUntil, lastPlay;
    }

    class User
    {
        public uint id, cls, school, cloth, pet;
        public string account, password, name, qr;
        public int type, sex, gold, pvp;
        public Dictionary<uint, int> bag = new Dictionary<uint, int>();
        public List<uint> collect = new List<uint>();
        public Dictionary<uint, int[]> stars = new Dictionary<uint, int[]>();
        public List<uint> teaches = new List<uint>();

        internal string pwdHash, faceHash;
        internal Dictionary<long, Prog> prog = new Dictionary<long, Prog>();
        internal List<uint> passed = new List<uint>();
        internal HashSet<uint> readNotices = new HashSet<uint>(), readAnnounces = new HashSet<uint>(), examsDone = new HashSet<uint>();
        internal int seenTasks, tries;
        internal bool frozen, answering;
        internal uint lastBook, lastChapter;
        internal double played;
        internal DateTime playDay;
        internal Cls c = new Cls();
        internal School sch = new School { name = "" };

        public int gradeNo => c.gradeNo;
        public int classNo => c.classNo;
        public int star => prog.Values.Sum(p => p.star);
    }

    class Seed
    {
        public List<School> schools;
        public List<Cls> classes;
        public List<User> users;
        public Dictionary<string, string> config;
        public Rules rules;
        public List<Book> books;
        public List<Item> items;
        public List<int[]> titles;
        public List<Notice> notices;
        public List<Announce> announces;
        public List<ReadTask> tasks;
        public List<Exam> exams;
        public List<Contest> contests;
    }

    public partial class Server
    {
        Seed seed;
        List<User> users;
        Rules rules;
        uint nextTourist;

        void load()
        {
            JsonSerializerOptions opt = new JsonSerializerOptions { IncludeFields = true, ReadCommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true };
            seed = JsonSerializer.Deserialize<Seed>(File.ReadAllText(Path.Combine(dataDir, "seed.json")), opt);
            users = seed.users;
            rules = seed.rules;
            DateTime now = DateTime.Now;
            foreach (Book b in seed.books)
            {
                loadBook(b);
            }
            foreach (User u in users)
            {
                initUser(u);
                foreach (KeyValuePair<uint, int[]> kv in u.stars)
                {
                    for (int i = 0; i < kv.Value.Length; i++)
                    {
                        progress(u, kv.Key, (uint)(i + 1)).star = kv.Value[i];
                    }
                    checkPassed(u, kv.Key);
                }
                string face = Path.Combine(dataDir, "faces", u.id + ".jpg");
                if (File.Exists(face)) u.faceHash = hash(File.ReadAllBytes(face));
            }
            nextTourist = users.Max(u => u.id) + 1;
            foreach (Exam e in seed.exams)
            {
                e.begin = now.AddMinutes(e.beginMin);
                e.end = now.AddMinutes(e.endMin);
            }
            foreach (Contest c in seed.contests)
            {
                initContest(c, now.AddMinutes(c.beginMin));
            }
            foreach (Notice n in seed.notices)
            {
                n.date = new DateTimeOffset(now.AddDays(-n.daysAgo)).ToUnixTimeSeconds();
            }
        }

        void loadBook(Book b)
        {
            string dir = Path.Combine(dataDir, "www", "book", b.id.ToString());
            XmlDocument doc = new XmlDocument();
            doc.Load(Path.Combine(dir, "book.xml"));
            XmlElement root = doc.DocumentElement;
            b.name = root.GetAttribute("name");
            b.type = int.Parse(root.GetAttribute("type"));
            foreach (XmlElement ch in root.GetElementsByTagName("chapter"))
            {
                b.chapters.Add(uint.Parse(ch.GetAttribute("id")));
            }
            doc.Load(Path.Combine(dir, "question.xml"));
            foreach (XmlElement q in doc.DocumentElement.GetElementsByTagName("q"))
            {
                b.questions.Add(new Question { book = b.id, id = uint.Parse(q.GetAttribute("id")), chapter = uint.Parse(q.GetAttribute("chapter")), type = int.Parse(q.GetAttribute("type")) });
            }
        }

        void initUser(User u)
        {
            u.c = seed.classes.FirstOrDefault(x => x.id == u.cls) ?? new Cls();
            if (u.c.school != 0) u.school = u.c.school;
            u.sch = seed.schools.FirstOrDefault(x => x.id == u.school) ?? new School { id = u.school, name = "" };
            u.pwdHash = md5(u.id + "@jalvoto@" + (u.password ?? "").ToLower());
        }

        static string md5(string text)
        {
            return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(text))).ToLower();
        }

        static string hash(byte[] data)
        {
            return Convert.ToHexString(SHA256.HashData(data));
        }

        Book book(uint id)
        {
            return seed.books.FirstOrDefault(b => b.id == id);
        }

        User user(uint id)
        {
            return users.FirstOrDefault(u => u.id == id);
        }

        Prog progress(User u, uint bookID, uint chapterID)
        {
            long key = bookID * 1000L + chapterID;
            if (!u.prog.TryGetValue(key, out Prog p))
            {
                p = new Prog();
                u.prog[key] = p;
            }
            return p;
        }

        int chapterStar(User u, uint bookID, uint chapterID)
        {
            return u.prog.TryGetValue(bookID * 1000L + chapterID, out Prog p) ? p.star : 0;
        }

        // A book is passed when every chapter has at least one star; the newest pass comes first.
        void checkPassed(User u, uint bookID)
        {
            Book b = book(bookID);
            if (b != null && !u.passed.Contains(bookID) && b.chapters.All(c => chapterStar(u, bookID, c) > 0))
            {
                u.passed.Insert(0, bookID);
            }
        }

        int title(User u)
        {
            int star = u.star;
            return seed.titles.Where(t => star >= t[1]).Select(t => t[0]).DefaultIfEmpty(0).Last();
        }

        IEnumerable<Notice> notices(User u)
        {
            return seed.notices.Where(n => n.school == 0 || n.school == u.school);
        }

        IEnumerable<ReadTask> tasks(User u)
        {
            return seed.tasks.Where(t => t.cls == u.cls);
        }

        // Seconds of play left today under the daily limit (the time of open sessions counts too).
        int leftToday(User u)
        {
            if (u.playDay != DateTime.Today)
            {
                u.playDay = DateTime.Today;
                u.played = 0;
            }
            double open = sessions.Where(s => s.user == u).Sum(s => (DateTime.Now - s.since).TotalSeconds);
            return int.Parse(seed.config["timeLimitInDay"]) - (int)(u.played + open);
        }
    }
}
