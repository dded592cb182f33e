using UnityEngine;

namespace Sydelio.Common
{
    /// <summary>
    /// Scene singleton: Instance is the scene's T, or a new object named after T holding one.
    /// OnServiceInit runs once per instance, when it is taken up.
    /// </summary>
    public class MonoService<T> : MonoBehaviour where T : Component
    {
        private static T _instance;
        private bool _serviceInited;

        public static T Instance
        {
            get
            {
                // A destroyed instance compares equal to null, so it is looked up again.
                if (_instance == null)
                {
                    _instance = FindObjectOfType<T>();
                    if (_instance == null)
                    {
                        _instance = new GameObject(typeof(T).Name).AddComponent<T>();
                    }
                }
                var service = _instance as MonoService<T>;
                if (service != null && !service._serviceInited)
                {
                    service._serviceInited = true;
                    service.OnServiceInit();
                }
                return _instance;
            }
        }

        protected virtual void Awake()
        {
            OnAwake();
        }

        public virtual void OnAwake()
        {
        }

        public virtual void OnServiceInit()
        {
        }

        protected virtual void OnDestroy()
        {
        }
    }
}
