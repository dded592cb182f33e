using System;

namespace Sydelio.Common
{
    /// <summary>
    /// Plain (non-Unity) singleton, created on first use; T may keep its constructor private.
    /// </summary>
    public abstract class Service<T> where T : class
    {
        private static T _instance;

        public static T Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = (T)Activator.CreateInstance(typeof(T), true);
                }
                return _instance;
            }
        }
    }
}
