// Stand-in for Unity's coroutine types: Coroutine, YieldInstruction, WaitForSeconds.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    /// <summary>A running routine: a stack of enumerators (a yielded IEnumerator runs nested on top).</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal object wait;      // what the routine waits for
        internal double resumeAt;  // for WaitForSeconds
        internal int yieldFrame;   // frame of the last yield: resumes on a later frame only
    }

    /// <summary>Waits the given seconds of game time; one instance may be yielded again and again.</summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
