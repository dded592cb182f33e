/*
 * Keeps one pool per T, created on first use, that holds recycled objects on a stack. Allocate
 * clears IsRecycled so the object can be recycled again, and Recycle calls OnRecycled before
 * caching.
 */
using System.Collections.Generic;

namespace Sydelio.Common
{
    /// <summary>
    /// Reuses recycled objects; an object already recycled is not taken back a second time.
    /// </summary>
    public class SafeObjectPool<T> where T : IPoolable, new()
    {
        private static SafeObjectPool<T> _instance;
        private readonly Stack<T> _cache = new Stack<T>();

        public static SafeObjectPool<T> Instance
        {
            get { return _instance ?? (_instance = new SafeObjectPool<T>()); }
        }

        public T Allocate()
        {
            // The stack is last in, first out, so the object recycled most recently is reused
            // first.
            var obj = _cache.Count > 0 ? _cache.Pop() : new T();
            obj.IsRecycled = false;
            return obj;
        }

        public void Recycle(T obj)
        {
            if (obj.IsRecycled)
            {
                return;
            }
            obj.IsRecycled = true;
            obj.OnRecycled();
            _cache.Push(obj);
        }
    }
}
