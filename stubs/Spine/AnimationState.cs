// Stand-in for Spine's AnimationState (track 0 only): plays one animation over time, looping or
// holding on its last frame, and raises Event as play passes each event's time.
namespace Spine
{
    public delegate void TrackEntryEventDelegate(TrackEntry trackEntry, Event e);

    public class TrackEntry
    {
        public Animation Animation { get; internal set; }
        public bool Loop { get; internal set; }
    }

    public class AnimationState
    {
        public event TrackEntryEventDelegate Event;
        TrackEntry current;
        float pos;
        bool started;

        public TrackEntry GetCurrent(int trackIndex)
        {
            return current;
        }

        public TrackEntry SetAnimation(int trackIndex, Animation animation, bool loop)
        {
            current = new TrackEntry { Animation = animation, Loop = loop };
            pos = 0;
            started = false;
            return current;
        }

        /// <summary>Advances the current animation by delta seconds and fires the events passed.</summary>
        public void Update(float delta)
        {
            if (current == null) return;
            var entry = current;
            float duration = entry.Animation.Duration;
            float from = started ? pos : -1; // events at time 0 fire on the first update
            float to = pos + delta;
            started = true;
            if (entry.Loop && duration > 0)
            {
                while (to > duration)
                {
                    Fire(entry, from, duration);
                    if (current != entry) return;
                    to -= duration;
                    from = -1;
                }
            }
            else to = System.Math.Min(to, duration);
            Fire(entry, from, to);
            if (current == entry) pos = to;
        }

        void Fire(TrackEntry entry, float from, float to)
        {
            foreach (var e in entry.Animation.Events)
            {
                if (current != entry) return;
                if (e.Time > from && e.Time <= to && Event != null) Event(entry, e);
            }
        }
    }
}
