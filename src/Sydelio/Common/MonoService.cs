using System;
using UnityEngine;

namespace Sydelio.Common
{
    /// <summary>
    /// Scene singleton: Instance is the scene's T, or a new object holding one, placed at the path a
    /// MonoServicePath attribute on T names. OnServiceInit runs once per instance, when it is taken up.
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
                        _instance = CreateServiceObject().AddComponent<T>();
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

        private static GameObject CreateServiceObject()
        {
            var path = (MonoServicePath)Attribute.GetCustomAttribute(typeof(T), typeof(MonoServicePath));
            if (path == null)
            {
                return new GameObject(typeof(T).Name);
            }
            Transform node = null;
            foreach (var name in path.PathInHierarchy.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                GameObject child = null;
                if (node == null)
                {
                    child = GameObject.Find("/" + name);
                }
                else if (node.Find(name) != null)
                {
                    child = node.Find(name).gameObject;
                }
                if (child == null)
                {
                    child = new GameObject(name);
                    child.transform.SetParent(node);
                }
                node = child.transform;
            }
            return node.gameObject;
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
            if (ReferenceEquals(_instance, this))
            {
                _instance = null;
            }
        }
    }
}
