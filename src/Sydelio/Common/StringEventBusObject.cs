/*
 * String-keyed counterpart of the int bus: per key, a table maps each callback delegate to an
 * Action<object> wrapper. Register adds or replaces the entry, and UnRegister removes it by an
 * equal delegate. Dispatch passes one object to every wrapper under the key and logs a warning
 * when the key was never registered.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Sydelio.Common
{
    internal sealed class StringEventBusObject : Service<StringEventBusObject>
    { 
        private readonly Dictionary<string, Dictionary<Delegate, Action<object>>> observerDictionary =
            new Dictionary<string, Dictionary<Delegate, Action<object>>>();

        
        private StringEventBusObject()
        {
        }

        public void Register(string key, Action<object> eventCallback)
        {
            // Identity is the callback (its target and method); only an equal callback under one
            // key replaces it.
            Action<object> action = (_object) =>
            {
                eventCallback(_object);
            };
            Register(key, eventCallback, action);
        }

        public void Register(string key, Action eventCallback)
        {
            Action<object> action = (_object) =>
            {
                eventCallback();
            };
            Register(key, eventCallback, action);
        }

        public void UnRegister(string key, Action<object> eventCallback)
        {
            RemoveByCallback(key, eventCallback);
        }

        public void UnRegister(string key, Action eventCallback)
        {
            RemoveByCallback(key, eventCallback);
        }

        /// <summary>
        /// Keys compare by ordinal string equality, so "Score" and "score" are separate tables; a
        /// null key throws ArgumentNullException from the dictionary.
        /// </summary>
        private void Register(string key, Delegate callbackKey, Action<object> action)
        {
            Dictionary<Delegate, Action<object>> tableObject;
            if (!observerDictionary.TryGetValue(key, out tableObject))
            {
                tableObject = new Dictionary<Delegate, Action<object>>();
                observerDictionary[key] = tableObject;
            }

            tableObject[callbackKey] = action;
        }

        private void RemoveByCallback(string key, Delegate callbackKey)
        {
            Dictionary<Delegate, Action<object>> tableObject;
            if (observerDictionary.TryGetValue(key, out tableObject))
            {
                tableObject.Remove(callbackKey);
            }
        }

        public void Dispatch(string key, object obj = null)
        {
            Dictionary<Delegate, Action<object>> tableObject;
            if (observerDictionary.TryGetValue(key, out tableObject))
            {
                // The list copy lets a callback change this key's table mid-dispatch; callbacks
                // added then wait for the next dispatch, and removed ones still run this time.
                foreach (var action in new List<Action<object>>(tableObject.Values))
                {
                    action(obj);
                }
            }
            else
            {
                // An unregistered key only warns; a key whose callbacks were all removed keeps an
                // empty table and stays silent.
                Debug.LogWarningFormat("[EVENT-BUST-STRING] Dispatch failed to send: (key:{0}, action:{1})",key,obj);
            }
        }
    }
}
