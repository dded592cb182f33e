// Stand-in for Spine's runtime skeleton instance (Spine.Skeleton, Bone, TransformConstraint): each
// SkeletonAnimation gets its own bones and constraints built from the shared SkeletonData.
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public class Skeleton
    {
        public SkeletonData Data { get; private set; }
        public List<Bone> Bones = new List<Bone>();
        public List<TransformConstraint> TransformConstraints = new List<TransformConstraint>();

        public Skeleton(SkeletonData data)
        {
            Data = data;
            foreach (var b in data.Bones) Bones.Add(new Bone(b));
            foreach (var c in data.TransformConstraints)
                TransformConstraints.Add(new TransformConstraint(c, Bones.Find(b => b.Data == c.Target)));
        }

        public TransformConstraint FindTransformConstraint(string constraintName)
        {
            return TransformConstraints.Find(c => c.Data.Name == constraintName);
        }
    }

    public class Bone
    {
        public BoneData Data { get; private set; }
        public float X, Y;

        public Bone(BoneData data)
        {
            Data = data;
            X = data.X;
            Y = data.Y;
        }

        /// <summary>Sets the bone's local position (relative to its parent bone).</summary>
        public void SetPosition(Vector2 position)
        {
            X = position.x;
            Y = position.y;
        }

        public Vector2 GetLocalPosition()
        {
            return new Vector2(X, Y);
        }
    }

    public class TransformConstraint
    {
        public TransformConstraintData Data { get; private set; }
        public Bone Target;
        /// <summary>
        /// In this stub RotateMix is only stored and nothing applies the constraint, unlike Spine,
        /// which mixes the target's rotation into the constrained bones on each world-transform
        /// update.
        /// </summary>
        public float RotateMix;

        public TransformConstraint(TransformConstraintData data, Bone target)
        {
            Data = data;
            Target = target;
            RotateMix = data.RotateMix;
        }
    }
}
