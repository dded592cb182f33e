using System;
using System.Collections.Generic;
using UnityEngine;

namespace Sydelio.Common
{
    /// <summary>
    /// Same scheme as the generic bus with an int event key; payloads pass through uncast as
    /// object.
    /// </summary>
    internal sealed class IntEventBusObject : Service<IntEventBusObject>
    { 
        private readonly Dictionary<int, Dictionary<int, Action<object>>> observerDictionary =
            new Dictionary<int, Dictionary<int, Action<object>>>();
        
        private IntEventBusObject()
        {
        }

        public void Register(int key, Action<object> eventCallback)
        {
            // Entries are matched by the delegate's hash, so UnRegister needs an equal delegate. A
            // method group converted again is equal; a new lambda is not.
            var hashCode = eventCallback.GetHashCode();
            Action<object> action = (_object) =>
            {
                eventCallback(_object);
            };
            Register(key, hashCode, action);
        }

        public void Register(int key, Action eventCallback)
        {
            var hashCode = eventCallback.GetHashCode();
            Action<object> action = (_object) =>
            {
                eventCallback();
            };
            Register(key, hashCode, action);
        }

        public void UnRegister(int key, Action<object> eventCallback)
        {
            RemoveByHashCode(key, eventCallback.GetHashCode());
        }

        public void UnRegister(int key, Action eventCallback)
        {
            RemoveByHashCode(key, eventCallback.GetHashCode());
        }

        private void Register(int key, int hashCode, Action<object> action)
        {
            Dictionary<int, Action<object>> tableObject;
            if (!observerDictionary.TryGetValue(key, out tableObject))
            {
                tableObject = new Dictionary<int, Action<object>>();
                observerDictionary[key] = tableObject;
            }

            // Registering the same callback under the same key again replaces the entry, so it is
            // never called twice.
            tableObject[hashCode] = action;
        }

        private void RemoveByHashCode(int key, int hashCode)
        {
            Dictionary<int, Action<object>> tableObject;
            if (observerDictionary.TryGetValue(key, out tableObject))
            {
                // Unknown keys and unknown callbacks are ignored silently.
                tableObject.Remove(hashCode);
            }
        }

        public void Dispatch(int key, object obj = null)
        {
            Dictionary<int, Action<object>> tableObject;
            if (observerDictionary.TryGetValue(key, out tableObject))
            {
                // Runs every callback on the caller's thread before Dispatch returns.
                foreach (var action in tableObject.Values)
                {
                    action(obj);
                }
            }
            else
            {
                // Only a key never registered triggers this; a key whose subscribers all left
                // dispatches silently.
                Debug.LogWarningFormat("[EVENT-BUST-INT] Dispatch failed to send: (key:{0}, action:{1})",key,obj);
            }
        }
    }
}
