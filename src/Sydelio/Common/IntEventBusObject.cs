/*
 * Int-keyed event bus in which each key maps to a table from the caller's delegate to an
 * Action<object> wrapper that calls it. Register creates the key's table on first use and stores
 * the wrapper. UnRegister removes it by the original delegate, and Dispatch runs every wrapper
 * under the key with the given object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Sydelio.Common
{
    internal sealed class IntEventBusObject : Service<IntEventBusObject>
    { 
        private readonly Dictionary<int, Dictionary<Delegate, Action<object>>> observerDictionary =
            new Dictionary<int, Dictionary<Delegate, Action<object>>>();
        
        private IntEventBusObject()
        {
        }

        public void Register(int key, Action<object> eventCallback)
        {
            // Entries are matched by delegate equality, so UnRegister needs an equal delegate. A
            // method group converted again is equal; a new lambda is not.
            Action<object> action = (_object) =>
            {
                eventCallback(_object);
            };
            // The same method passed once as Action<object> and once as Action makes two entries,
            // since delegates of different types are not equal.
            Register(key, eventCallback, action);
        }

        public void Register(int key, Action eventCallback)
        {
            Action<object> action = (_object) =>
            {
                eventCallback();
            };
            Register(key, eventCallback, action);
        }

        public void UnRegister(int key, Action<object> eventCallback)
        {
            RemoveByCallback(key, eventCallback);
        }

        public void UnRegister(int key, Action eventCallback)
        {
            RemoveByCallback(key, eventCallback);
        }

        private void Register(int key, Delegate callbackKey, Action<object> action)
        {
            Dictionary<Delegate, Action<object>> tableObject;
            if (!observerDictionary.TryGetValue(key, out tableObject))
            {
                tableObject = new Dictionary<Delegate, Action<object>>();
                observerDictionary[key] = tableObject;
            }

            tableObject[callbackKey] = action;
        }

        private void RemoveByCallback(int key, Delegate callbackKey)
        {
            Dictionary<Delegate, Action<object>> tableObject;
            if (observerDictionary.TryGetValue(key, out tableObject))
            {
                // Removing the last callback leaves an empty table under the key, so a later
                // Dispatch for that key runs nothing and logs no warning.
                tableObject.Remove(callbackKey);
            }
        }

        public void Dispatch(int key, object obj = null)
        {
            Dictionary<Delegate, Action<object>> tableObject;
            if (observerDictionary.TryGetValue(key, out tableObject))
            {
                // Iterates a copy of the values, so a callback that registers or unregisters
                // during dispatch does not break the enumeration; such changes take effect from
                // the next dispatch.
                foreach (var action in new List<Action<object>>(tableObject.Values))
                {
                    action(obj);
                }
            }
            else
            {
                Debug.LogWarningFormat("[EVENT-BUST-INT] Dispatch failed to send: (key:{0}, action:{1})",key,obj);
            }
        }
    }
}
