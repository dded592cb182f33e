using System;
using System.Collections.Generic;
using UnityEngine;

namespace Sydelio.Common
{
    /// <summary>
    /// Keyed by typeof(T), then by the callback's hash code, so registering the same callback twice
    /// for one type keeps a single entry.
    /// </summary>
    internal sealed class GenericEventBusObject : Service<GenericEventBusObject>
    {
        private readonly Dictionary<Type, Dictionary<int, Action<object>>> observerDictionary = new Dictionary<Type, Dictionary<int, Action<object>>>();

        private GenericEventBusObject()
        {
        }

        public void Register<T>(Action<T> eventCallback)
        {
            // Identity is the hash of the caller's delegate, not of the wrapper below; UnRegister
            // must pass an equal delegate. Two different callbacks with an equal hash overwrite
            // each other.
            var hashCode = eventCallback.GetHashCode();
           Action<object> action = (_object) =>
            {
                // The cast throws InvalidCastException if a dispatched object is not a T.
                eventCallback((T) _object);
            };
            Register<T>(hashCode, action);
        }

        public void Register<T>(Action eventCallback)
        {
            var hashCode = eventCallback.GetHashCode();
            Action<object> action = (_object) =>
            {
                eventCallback();
            };
            Register<T>(hashCode, action);
        }

        public void UnRegister<T>(Action<T> eventCallback)
        {
            RemoveByHashCode<T>(eventCallback.GetHashCode());
        }

        public void UnRegister<T>(Action eventCallback)
        {
            RemoveByHashCode<T>(eventCallback.GetHashCode());
        }

        private void Register<T>(int hashCode, Action<object> action)
        {
            var type = typeof(T);
            Dictionary<int, Action<object>> tableObject;
            if (!observerDictionary.TryGetValue(type, out tableObject))
            {
                tableObject = new Dictionary<int, Action<object>>();
                observerDictionary[type] = tableObject;
            }

            // Indexer assignment replaces an existing entry instead of throwing on a duplicate
            // hash.
            tableObject[hashCode] = action;
        }

        private void RemoveByHashCode<T>(int hashCode)
        {
            var type = typeof(T);
            Dictionary<int, Action<object>> tableObject;
            if (observerDictionary.TryGetValue(type, out tableObject))
            {
                // A type or callback never registered is ignored. The empty inner table stays, so
                // later dispatches no longer warn.
                tableObject.Remove(hashCode);
            }
        }

        public void Dispatch<T>(T obj = default(T))
        {
            var type = typeof(T);
            Dictionary<int, Action<object>> tableObject;
            if (observerDictionary.TryGetValue(type, out tableObject))
            {
                // Callbacks run synchronously in dictionary order, which is not guaranteed to
                // match registration order.
                foreach (var action in tableObject.Values)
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
