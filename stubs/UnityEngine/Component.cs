// Stand-in for Unity's Component, Behaviour and MonoBehaviour (coroutines).
using System;
using System.Collections;

namespace UnityEngine
{
    /// <summary>
    /// Components forward name, tag and lookups to their GameObject; changes to enabled and
    /// coroutines go through Engine.
    /// </summary>
    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject => go;
        public Transform transform => go.tf;
        public override string name { get { return go.name; } set { go.name = value; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }
        public bool CompareTag(string t) => go.tag == t;

        public T GetComponent<T>() => go.GetComponent<T>();
        public T[] GetComponents<T>() => go.GetComponents<T>();
        public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>(false);
    }

    public class Behaviour : Component
    {
        internal bool on = true;
        internal bool awoken, started, live; // live: OnEnable sent and OnDisable not yet

        public bool enabled
        {
            get { return on; }
            set { if (on == value) return; on = value; Engine.Refresh(this); }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Runs the routine up to its first yield now, then each frame after Update, as Unity does.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (destroyed || !go.activeInHierarchy)
            {
                // Written to Console.Error here, where Unity logs it with Debug.LogError.
                Console.Error.WriteLine("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            return Engine.StartRoutine(this, routine);
        }
        public void StopAllCoroutines() => Engine.StopRoutines(this);
    }
}
