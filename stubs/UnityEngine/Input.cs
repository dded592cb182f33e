// Stand-in for Unity's Input: the host sets keys and clicks.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static readonly HashSet<int> buttonsDown = new HashSet<int>();

        static Input()
        {
            Engine.Frame += buttonsDown.Clear;
            Engine.Resetting += () => { keys.Clear(); buttonsDown.Clear(); };
        }

        public static bool GetKey(KeyCode key) { return keys.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return buttonsDown.Contains(button); }

        /// <summary>Host: holds a key down (true) or releases it (false).</summary>
        public static void SetKey(KeyCode key, bool down) { if (down) keys.Add(key); else keys.Remove(key); }

        /// <summary>Host: the button goes down in the next frame; it reads true during that Step only.</summary>
        public static void SetMouseButtonDown(int button) { buttonsDown.Add(button); }
    }
}
