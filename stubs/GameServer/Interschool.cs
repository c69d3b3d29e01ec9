/*
 * Stands in for the game server's inter-school contest room (3530/3531/3536 requests, 235xx
 * pushes), opened by the console command "interschool <bookID> [schoolID1 schoolID2]": five pupils
 * of each school, one of each answering at a time (state 2, the next one waiting in state 3). The
 * first answer to a question counts: right scores for the school and costs the other answerer a
 * heart, wrong costs the answerer one; with no hearts left (state 0) the next pupil answers. The
 * room ends after its questions, its time, or when a school has nobody left.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace GameServer
{
    public partial class Server
    {
        const int Fail = 0, Normal = 1, Answering = 2, Prepare = 3;

        void registerInterschool()
        {
            on(3530, (s, r) =>
            {
                if (!irooms.TryGetValue(r.i(), out IRoom room)) return;
                s.send(iroomInfo(room).bytes());
                s.send(iquestion(room, 0, 0).bytes());
            });
            on(3531, ianswer);
            on(3536, (s, r) =>
            {
                if (irooms.TryGetValue(r.i(), out IRoom room)) toIRoom(room, new Out(23536).i(room.id).i(r.i()));
            });
        }

        string interschool(uint bookID, uint school1, uint school2)
        {
            if (book(bookID) == null) return "no book " + bookID;
            IRoom room = new IRoom { id = newRoomID(), books = new List<uint> { bookID }, start = DateTime.Now, index = 1 };
            for (int i = 0; i < 2; i++)
            {
                uint id = i == 0 ? school1 : school2;
                room.schools[i] = seed.schools.FirstOrDefault(x => x.id == id);
                room.players[i] = users.Where(u => u.type == 0 && u.school == id).Take(5).ToList();
                if (room.schools[i] == null || room.players[i].Count < 5) return "school " + id + " has not 5 pupils";
                for (int j = 0; j < 5; j++)
                {
                    User u = room.players[i][j];
                    room.hp[u.id] = rules.roomHp;
                    room.rights[u.id] = 0;
                    room.state[u.id] = j == 0 ? Answering : j == 1 ? Prepare : Normal;
                }
            }
            room.qs = pickQuestions(room.books, rules.roomQuestions);
            irooms[room.id] = room;
            room.timer = new Timer(_ => { lock (gate) if (!room.over) iend(room); }, null, (rules.roomTime + 5) * 1000, Timeout.Infinite);
            toIRoom(room, iroomInfo(room));
            toIRoom(room, iquestion(room, 0, 0));
            foreach (User w in sessions.Where(x => x.user != null && inIRoom(room, x.user)).Select(x => x.user).Where(u => !room.hp.ContainsKey(u.id)).ToList())
            {
                toIRoom(room, new Out(23535).i(room.id).i(w.id).s(w.name).b(w.sex).i(w.cloth).b(w.gradeNo).b(w.classNo).s(w.sch.name));
            }
            return "inter-school room " + room.id + ": " + room.schools[0].name + " - " + room.schools[1].name;
        }

        // The pupils and teachers of both schools see the room; the ten players play it.
        bool inIRoom(IRoom room, User u)
        {
            return u.school == room.schools[0].id || u.school == room.schools[1].id;
        }

        void toIRoom(IRoom room, Out msg)
        {
            byte[] data = msg.bytes();
            foreach (Session s in sessions.Where(x => x.user != null && inIRoom(room, x.user)).ToList()) s.send(data);
        }

        Out iroomInfo(IRoom room)
        {
            int left = Math.Max(0, rules.roomTime - (int)(DateTime.Now - room.start).TotalSeconds);
            Out o = new Out(23530).i(room.id).list(room.books, (x, id) => x.i(id)).h(room.qs.Count).h(room.index - 1).h(rules.roomTime).h(left);
            for (int i = 0; i < 2; i++)
            {
                o.i(room.schools[i].id).s(room.schools[i].name).b(room.score[i]).list(room.players[i], (x, u) => x.i(u.id).s(u.name).b(u.sex).i(u.cloth).i(u.pet)
                    .b(u.gradeNo).b(u.classNo).b(room.state[u.id]).b(room.rights[u.id]).b(room.hp[u.id]));
            }
            return o;
        }

        Out iquestion(IRoom room, uint answerID, int right)
        {
            bool more = !room.over && room.index <= room.qs.Count;
            return new Out(23531).i(room.id).h(room.index).i(answerID).b(right).b(room.score[0]).b(room.score[1]).i(more ? room.qs[room.index - 1].id : 0);
        }

        Out iplayer(IRoom room, User u)
        {
            return new Out(23532).i(room.id).i(u.id).b(room.state[u.id]).b(room.rights[u.id]).b(room.hp[u.id]);
        }

        void ianswer(Session s, In r)
        {
            irooms.TryGetValue(r.i(), out IRoom room);
            int index = r.h();
            bool right = r.b() == 1;
            User u = s.user;
            int side = room == null ? -1 : room.players[0].Contains(u) ? 0 : room.players[1].Contains(u) ? 1 : -1;
            if (side < 0 || room.over || index != room.index || room.state[u.id] != Answering) return;
            if (right)
            {
                room.score[side]++;
                room.rights[u.id]++;
            }
            User hurt = right ? room.players[1 - side].First(x => room.state[x.id] == Answering) : u;
            List<User> changed = new List<User> { u, hurt };
            if (--room.hp[hurt.id] == 0)
            {
                room.state[hurt.id] = Fail;
                List<User> left = room.players[right ? 1 - side : side].Where(x => room.hp[x.id] > 0).ToList();
                for (int i = 0; i < left.Count && i < 2; i++)
                {
                    room.state[left[i].id] = i == 0 ? Answering : Prepare;
                    changed.Add(left[i]);
                }
            }
            room.index++;
            foreach (User x in changed.Distinct()) toIRoom(room, iplayer(room, x));
            if (room.index > room.qs.Count || room.players.Any(p => p.All(x => room.hp[x.id] == 0))) room.over = true;
            toIRoom(room, iquestion(room, u.id, right ? 1 : 0));
            if (room.over) iend(room);
        }

        void iend(IRoom room)
        {
            room.timer?.Dispose();
            if (!room.over)
            {
                room.over = true;
                toIRoom(room, iquestion(room, 0, 0));
            }
            irooms.Remove(room.id);
        }
    }
}
