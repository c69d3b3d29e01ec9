/*
 * Stand-in for the Spine runtime (spine-csharp): the animation state of a skeleton, its track entries
 * and the Skeleton type. It keeps which named animation plays on each track; the placeholder skeleton
 * data holds no timelines, so every animation lasts one second. ToString() gives the names of the
 * current animations (the player's screen shows them).
 */
using System.Collections.Generic;

namespace Spine
{
    public class Skeleton
    {
    }

    public class TrackEntry
    {
        internal string name;
        internal bool loop;
        internal float delay;
        internal float time;
        internal TrackEntry next;

        public override string ToString()
        {
            return name;
        }
    }

    public class AnimationState
    {
        const float duration = 1f;

        readonly List<TrackEntry> tracks = new List<TrackEntry>();

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            while (tracks.Count <= trackIndex)
            {
                tracks.Add(null);
            }
            TrackEntry entry = new TrackEntry { name = animationName, loop = loop };
            tracks[trackIndex] = entry;
            return entry;
        }

        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            if (trackIndex >= tracks.Count || tracks[trackIndex] == null)
            {
                return SetAnimation(trackIndex, animationName, loop);
            }
            TrackEntry last = tracks[trackIndex];
            while (last.next != null)
            {
                last = last.next;
            }
            // A delay of 0 or less counts from the end of the entry before it.
            last.next = new TrackEntry { name = animationName, loop = loop, delay = delay <= 0 ? delay + duration : delay };
            return last.next;
        }

        public void Update(float delta)
        {
            for (int i = 0; i < tracks.Count; i++)
            {
                TrackEntry entry = tracks[i];
                if (entry == null)
                {
                    continue;
                }
                entry.time += delta;
                while (entry.next != null && entry.time >= entry.next.delay)
                {
                    entry.next.time = entry.time - entry.next.delay;
                    entry = entry.next;
                }
                tracks[i] = entry;
            }
        }

        public override string ToString()
        {
            List<string> names = new List<string>();
            foreach (TrackEntry entry in tracks)
            {
                if (entry != null)
                {
                    names.Add(entry.name);
                }
            }
            return names.Count == 0 ? "<none>" : string.Join(", ", names);
        }
    }
}
