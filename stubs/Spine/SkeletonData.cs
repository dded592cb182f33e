// Stand-in for Spine's runtime skeleton data (Spine.SkeletonData, Animation, EventData, BoneData,
// TransformConstraintData). The host builds it in code as placeholder art:
//   var data = new SkeletonData();
//   data.Animations.Add(new Animation("Attack_01", 1f, new Event(0.4f, new EventData("attack"))));
//   var bone = new BoneData("bone3"); data.Bones.Add(bone);
//   data.TransformConstraints.Add(new TransformConstraintData("bone3", bone));
using System.Collections.Generic;

namespace Spine
{
    public class SkeletonData
    {
        public List<Animation> Animations = new List<Animation>();
        public List<BoneData> Bones = new List<BoneData>();
        public List<TransformConstraintData> TransformConstraints = new List<TransformConstraintData>();

        public Animation FindAnimation(string animationName)
        {
            return Animations.Find(a => a.Name == animationName);
        }
    }

    public class Animation
    {
        public string Name { get; private set; }
        public float Duration { get; private set; }
        /// <summary>The events keyed at their times within the animation.</summary>
        public List<Event> Events { get; private set; }

        public Animation(string name, float duration, params Event[] events)
        {
            Name = name;
            Duration = duration;
            Events = new List<Event>(events);
            Events.Sort((a, b) => a.Time.CompareTo(b.Time));
        }
    }

    public class EventData
    {
        public string Name { get; private set; }

        public EventData(string name)
        {
            Name = name;
        }
    }

    public class Event
    {
        public float Time { get; private set; }
        public EventData Data { get; private set; }

        public Event(float time, EventData data)
        {
            Time = time;
            Data = data;
        }
    }

    public class BoneData
    {
        public float X, Y;

        /// <summary>The name is the art's (a placeholder here: nothing looks bones up by name).</summary>
        public BoneData(string name, float x = 0, float y = 0)
        {
            X = x;
            Y = y;
        }
    }

    public class TransformConstraintData
    {
        public string Name { get; private set; }
        public BoneData Target { get; private set; }
        public float RotateMix = 1;

        public TransformConstraintData(string name, BoneData target)
        {
            Name = name;
            Target = target;
        }
    }
}
