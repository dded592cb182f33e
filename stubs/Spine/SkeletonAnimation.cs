// Stand-in for spine-unity's SkeletonAnimation: a component that plays the animation named by
// AnimationName over game time (looping or holding on its last frame per loop) and raises
// state.Event as play passes each event's time in the skeleton data.
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonAnimation : MonoBehaviour
    {
        public SkeletonDataAsset skeletonDataAsset;
        public bool loop;
        [SerializeField] protected string _animationName;

        Skeleton _skeleton;
        Spine.AnimationState _state;

        public Skeleton skeleton { get { Initialize(); return _skeleton; } }
        public Skeleton Skeleton { get { return skeleton; } }
        public Spine.AnimationState state { get { Initialize(); return _state; } }

        /// <summary>
        /// Setting a name starts that animation from its start with the current loop flag, unless
        /// it is already the current one with that flag (a finished one is not replayed).
        /// </summary>
        public string AnimationName
        {
            get { var entry = state.GetCurrent(0); return entry == null ? null : entry.Animation.Name; }
            set
            {
                var entry = state.GetCurrent(0);
                if (entry != null && entry.Animation.Name == value && entry.Loop == loop) return;
                _animationName = value;
                Play();
            }
        }

        /// <summary>Builds the skeleton from skeletonDataAsset on first use.</summary>
        void Initialize()
        {
            if (_state != null) return;
            _skeleton = new Skeleton(skeletonDataAsset != null ? skeletonDataAsset.GetSkeletonData(false) : new SkeletonData());
            _state = new Spine.AnimationState();
            if (!string.IsNullOrEmpty(_animationName)) Play();
        }

        void Play()
        {
            var animation = skeleton.Data.FindAnimation(_animationName);
            if (animation == null) throw new System.ArgumentException("Animation not found: " + _animationName);
            state.SetAnimation(0, animation, loop);
        }

        void Update()
        {
            state.Update(Time.deltaTime);
        }
    }
}
