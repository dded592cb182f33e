using System;
using System.Collections.Generic;
using UnityEngine;

namespace Sydelio.Common
{
    /// <summary>
    /// Keyed by typeof(T), then by the callback (its target and method), so registering the same callback twice
    /// for one type keeps a single entry.
    /// </summary>
    internal sealed class GenericEventBusObject : Service<GenericEventBusObject>
    {
        private readonly Dictionary<Type, Dictionary<Delegate, Action<object>>> observerDictionary = new Dictionary<Type, Dictionary<Delegate, Action<object>>>();

        private GenericEventBusObject()
        {
        }

        public void Register<T>(Action<T> eventCallback)
        {
            // Identity is the caller's delegate, not the wrapper below; UnRegister must pass an
            // equal delegate.
           Action<object> action = (_object) =>
            {
                // The cast throws InvalidCastException if a dispatched object is not a T.
                eventCallback((T) _object);
            };
            Register<T>(eventCallback, action);
        }

        public void Register<T>(Action eventCallback)
        {
            Action<object> action = (_object) =>
            {
                eventCallback();
            };
            Register<T>(eventCallback, action);
        }

        public void UnRegister<T>(Action<T> eventCallback)
        {
            RemoveByCallback<T>(eventCallback);
        }

        public void UnRegister<T>(Action eventCallback)
        {
            RemoveByCallback<T>(eventCallback);
        }

        private void Register<T>(Delegate callbackKey, Action<object> action)
        {
            var type = typeof(T);
            Dictionary<Delegate, Action<object>> tableObject;
            if (!observerDictionary.TryGetValue(type, out tableObject))
            {
                tableObject = new Dictionary<Delegate, Action<object>>();
                observerDictionary[type] = tableObject;
            }

            // Indexer assignment replaces an existing entry instead of throwing on a duplicate
            // callback.
            tableObject[callbackKey] = action;
        }

        private void RemoveByCallback<T>(Delegate callbackKey)
        {
            var type = typeof(T);
            Dictionary<Delegate, Action<object>> tableObject;
            if (observerDictionary.TryGetValue(type, out tableObject))
            {
                // A type or callback never registered is ignored. The empty inner table stays, so
                // later dispatches no longer warn.
                tableObject.Remove(callbackKey);
            }
        }

        public void Dispatch<T>(T obj = default(T))
        {
            var type = typeof(T);
            Dictionary<Delegate, Action<object>> tableObject;
            if (observerDictionary.TryGetValue(type, out tableObject))
            {
                // Callbacks run synchronously in dictionary order, which is not guaranteed to
                // match registration order.
                foreach (var action in new List<Action<object>>(tableObject.Values))
                {
                    action(obj);
                }
            }
            else
            {
                // Logged only when nothing was ever registered for the type, not when every
                // subscriber has left.
                Debug.LogWarningFormat("[EVENT-BUST] Dispatch failed to send: (key:{0}, obj:{1})",type,obj);
            }
        }
    }
}
