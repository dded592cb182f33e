// Stand-in for Unity's UnityEvent and UnityAction: listeners added at run time, called in order.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    public class UnityEvent
    {
        [NonSerialized] List<UnityAction> calls;

        public void AddListener(UnityAction call) { (calls ?? (calls = new List<UnityAction>())).Add(call); }
        public void RemoveListener(UnityAction call) { if (calls != null) calls.Remove(call); }
        public void RemoveAllListeners() { calls = null; }

        public void Invoke()
        {
            if (calls == null) return;
            foreach (var call in calls.ToArray()) call();
        }
    }
}
