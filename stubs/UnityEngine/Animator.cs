// Stand-in for Unity's Animator: holds parameters and the state last played; it has no clips, so
// nothing moves on its own and animation events are called by whoever plays that clip.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        readonly Dictionary<int, object> parameters = new Dictionary<int, object>();

        /// <summary>Host: the state last started with Play (null before any).</summary>
        [field: System.NonSerialized] public string CurrentState { get; private set; }

        /// <summary>A fixed hash of the name (FNV-1a), the same in every run.</summary>
        public static int StringToHash(string name)
        {
            unchecked
            {
                int h = (int)2166136261;
                foreach (char c in name) h = (h ^ c) * 16777619;
                return h;
            }
        }

        T Get<T>(int id) { object v; return parameters.TryGetValue(id, out v) && v is T ? (T)v : default(T); }

        public void SetBool(int id, bool value) { parameters[id] = value; }
        /// <summary>Reads a bool or a trigger (a trigger stays set: no state machine consumes it).</summary>
        public bool GetBool(int id) { return Get<bool>(id); }
        public void SetTrigger(int id) { SetBool(id, true); }
        public void SetInteger(string name, int value) { parameters[StringToHash(name)] = value; }
        public int GetInteger(string name) { return Get<int>(StringToHash(name)); }

        public void Play(string stateName) { CurrentState = stateName; }
    }
}
