using System;
using System.Collections.Generic;
using UnityEngine;

namespace Sydelio.Common
{
    /// <summary>
    /// Same scheme as the int bus with string keys, which are compared ordinally and
    /// case-sensitively by the default comparer.
    /// </summary>
    internal sealed class StringEventBusObject : Service<StringEventBusObject>
    { 
        private readonly Dictionary<string, Dictionary<int, Action<object>>> observerDictionary =
            new Dictionary<string, Dictionary<int, Action<object>>>();

        
        private StringEventBusObject()
        {
        }

        public void Register(string key, Action<object> eventCallback)
        {
            // Identity is the callback's hash. Two distinct callbacks hashing equal under one key
            // would replace each other.
            var hashCode = eventCallback.GetHashCode();
            Action<object> action = (_object) =>
            {
                eventCallback(_object);
            };
            Register(key, hashCode, action);
        }

        public void Register(string key, Action eventCallback)
        {
            var hashCode = eventCallback.GetHashCode();
            Action<object> action = (_object) =>
            {
                eventCallback();
            };
            Register(key, hashCode, action);
        }

        public void UnRegister(string key, Action<object> eventCallback)
        {
            RemoveByHashCode(key, eventCallback.GetHashCode());
        }

        public void UnRegister(string key, Action eventCallback)
        {
            RemoveByHashCode(key, eventCallback.GetHashCode());
        }

        /// <summary>
        /// A null key throws ArgumentNullException from the dictionary.
        /// </summary>
        private void Register(string key, int hashCode, Action<object> action)
        {
            Dictionary<int, Action<object>> tableObject;
            if (!observerDictionary.TryGetValue(key, out tableObject))
            {
                tableObject = new Dictionary<int, Action<object>>();
                observerDictionary[key] = tableObject;
            }

            // A duplicate registration overwrites rather than adding a second call.
            tableObject[hashCode] = action;
        }

        private void RemoveByHashCode(string key, int hashCode)
        {
            Dictionary<int, Action<object>> tableObject;
            if (observerDictionary.TryGetValue(key, out tableObject))
            {
                // The emptied table is kept, so dispatching this key afterwards neither warns nor
                // calls anything.
                tableObject.Remove(hashCode);
            }
        }

        public void Dispatch(string key, object obj = null)
        {
            Dictionary<int, Action<object>> tableObject;
            if (observerDictionary.TryGetValue(key, out tableObject))
            {
                // Callbacks are invoked in dictionary enumeration order, synchronously.
                foreach (var action in tableObject.Values)
                {
                    action(obj);
                }
            }
            else
            {
                Debug.LogWarningFormat("[EVENT-BUST-STRING] Dispatch failed to send: (key:{0}, action:{1})",key,obj);
            }
        }
    }
}
