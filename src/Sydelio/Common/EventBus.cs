/*
 * Static entry point for three event buses. Every call is forwarded to the bus object returned by
 * Service<...>.Instance: GenericEventBusObject is keyed by the event type T, StringEventBusObject
 * by a string, and IntEventBusObject by an int. Callers register an Action<T>, an Action<object>
 * or a parameterless Action. UnRegister removes an entry only when given an equal delegate, so a
 * callback written as a new lambda at each call cannot be removed later. Dispatch runs every
 * callback registered under the key or type.
 */
using System;

namespace Sydelio.Common
{
    public static class EventBus 
    {
        public static void Register<T>(Action<T> eventCallback)
        {
            Service<GenericEventBusObject>.Instance.Register(eventCallback);
        }

        public static void UnRegister<T>(Action<T> eventCallback)
        {
            Service<GenericEventBusObject>.Instance.UnRegister(eventCallback);
        }

        public static void Dispatch<T>(T value)
        {
            Service<GenericEventBusObject>.Instance.Dispatch(value);
        }

        /// <summary>
        /// T only selects the table; the callback receives no value, so any dispatch for T runs it.
        /// </summary>
        public static void Register<T>(Action eventCallback)
        {
            Service<GenericEventBusObject>.Instance.Register<T>(eventCallback);
        }

        public static void UnRegister<T>(Action eventCallback)
        {
            Service<GenericEventBusObject>.Instance.UnRegister<T>(eventCallback);
        }

        /// <summary>
        /// Passes default(T) to every Action&lt;T&gt; callback registered for T, e.g. null for a
        /// class type or 0 for int.
        /// </summary>
        public static void Dispatch<T>()
        {
            Service<GenericEventBusObject>.Instance.Dispatch<T>(default(T));
        }

        //=========================== For String Key ============================

        public static void Register(string key, Action<object> eventCallback)
        {
            Service<StringEventBusObject>.Instance.Register(key, eventCallback);
        }

        public static void UnRegister(string key, Action<object> eventCallback)
        {
            Service<StringEventBusObject>.Instance.UnRegister(key, eventCallback);
        }

        public static void Dispatch(string key, object value = null)
        {
            Service<StringEventBusObject>.Instance.Dispatch(key, value);
        }
        
        /// <summary>
        /// Parameterless callbacks share the key's table with Action&lt;object&gt; ones, so
        /// Dispatch(key, value) runs both and these ignore the value.
        /// </summary>
        public static void Register(string key, Action eventCallback)
        {
            Service<StringEventBusObject>.Instance.Register(key, eventCallback);
        }

        public static void UnRegister(string key, Action eventCallback)
        {
            Service<StringEventBusObject>.Instance.UnRegister(key, eventCallback);
        }

        //=========================== For Int Key ============================
        
        public static void Register(int key, Action<object> eventCallback)
        {
            Service<IntEventBusObject>.Instance.Register(key, eventCallback);
        }

        public static void UnRegister(int key, Action<object> eventCallback)
        {
            Service<IntEventBusObject>.Instance.UnRegister(key, eventCallback);
        }

        public static void Dispatch(int key, object value = null)
        {
            Service<IntEventBusObject>.Instance.Dispatch(key, value);
        }
        
        public static void Register(int key, Action eventCallback)
        {
            Service<IntEventBusObject>.Instance.Register(key, eventCallback);
        }

        public static void UnRegister(int key, Action eventCallback)
        {
            Service<IntEventBusObject>.Instance.UnRegister(key, eventCallback);
        }
    }
}
