/*
 * Holds a closure that registers or unregisters one callback with GenericEventBusObject.
 * Subclasses call it with true or false from Unity lifecycle messages, and SetSubscribeCaller
 * registers at once when SubscribesAtOnce is true.
 */
using System;
using UnityEngine;

namespace Sydelio.Common
{
    public class EventBusSubscriberBase : MonoBehaviour
    {
        protected Action<bool> subscribeCaller;
        public void SetSubscribeCaller<T>(Action<T> Action)
        {
            // A second call replaces this closure without unregistering the earlier callback, so
            // later lifecycle calls affect only the newest one.
            subscribeCaller = (active =>
            {
                if (active)
                {
                    Service<GenericEventBusObject>.Instance.Register(Action);
                }
                else
                {
                    Service<GenericEventBusObject>.Instance.UnRegister(Action);
                }
            });
            
            // Subscribes at once rather than waiting for the next enable, unless the subclass waits.
            if (SubscribesAtOnce) subscribeCaller.Invoke(true);
        }
        
        public void SetSubscribeCaller<T>(Action Action)
        {
            subscribeCaller = (active =>
            {
                if (active)
                {
                    Service<GenericEventBusObject>.Instance.Register<T>(Action);
                }
                else
                {
                    Service<GenericEventBusObject>.Instance.UnRegister<T>(Action);
                }
            });
            
            if (SubscribesAtOnce) subscribeCaller.Invoke(true);
        }

        /// <summary>
        /// Defaults to true, so the base class subscribes immediately.
        /// </summary>
        protected virtual bool SubscribesAtOnce { get { return true; } }
    }
}
