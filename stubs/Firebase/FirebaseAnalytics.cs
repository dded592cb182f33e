// Stand-in for Firebase.Analytics.FirebaseAnalytics (Firebase Unity SDK): nothing is sent anywhere;
// each logged event is kept in memory (LoggedEvents, cleared on Engine.Resetting) and written to the log.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public const string EventAppOpen = "app_open";
        public const string EventEarnVirtualCurrency = "earn_virtual_currency";
        public const string EventLevelEnd = "level_end";
        public const string EventLevelStart = "level_start";
        public const string EventSelectContent = "select_content";
        public const string EventTutorialBegin = "tutorial_begin";
        public const string EventTutorialComplete = "tutorial_complete";
        public const string ParameterCurrency = "currency";
        public const string ParameterItemCategory = "item_category";
        public const string ParameterItemId = "item_id";
        public const string ParameterItemName = "item_name";
        public const string ParameterItemVariant = "item_variant";
        public const string ParameterLevelName = "level_name";
        public const string ParameterLocation = "location";
        public const string ParameterQuantity = "quantity";
        public const string ParameterScore = "score";
        public const string ParameterValue = "value";
        public const string ParameterVirtualCurrencyName = "virtual_currency_name";

        /// <summary>
        /// The real FirebaseAnalytics class has neither LoggedEvents nor UserProperties. This stub
        /// keeps them so calls can be read back from memory.
        /// </summary>
        public static readonly List<(string Name, Parameter[] Parameters)> LoggedEvents = new List<(string, Parameter[])>();
        public static readonly Dictionary<string, string> UserProperties = new Dictionary<string, string>();

        static FirebaseAnalytics()
        {
            Engine.Resetting += () =>
            {
                LoggedEvents.Clear();
                UserProperties.Clear();
            };
        }

        public static void LogEvent(string name)
        {
            LogEvent(name, new Parameter[0]);
        }

        public static void LogEvent(string name, string parameterName, string parameterValue)
        {
            LogEvent(name, new Parameter(parameterName, parameterValue));
        }

        public static void LogEvent(string name, string parameterName, long parameterValue)
        {
            LogEvent(name, new Parameter(parameterName, parameterValue));
        }

        public static void LogEvent(string name, string parameterName, int parameterValue)
        {
            LogEvent(name, new Parameter(parameterName, parameterValue));
        }

        public static void LogEvent(string name, string parameterName, double parameterValue)
        {
            LogEvent(name, new Parameter(parameterName, parameterValue));
        }

        public static void LogEvent(string name, params Parameter[] parameters)
        {
            LoggedEvents.Add((name, parameters));
            Debug.Log("[Analytics] " + name + " " + string.Join<Parameter>(", ", parameters));
        }

        public static void SetUserProperty(string name, string property)
        {
            // The value only goes into the in-memory map, where it stays until Engine.Resetting.
            // The real SDK sets it as a property of the analytics user.
            UserProperties[name] = property;
        }

        // Collection and session settings only matter to the real service's upload; nothing is uploaded here.
        public static void SetAnalyticsCollectionEnabled(bool enabled)
        {
        }

        public static void SetMinimumSessionDuration(TimeSpan timeSpan)
        {
        }

        public static void SetSessionTimeoutDuration(TimeSpan timeSpan)
        {
        }

        /// <summary>
        /// Only writes the screen name to the log, and screenClassOverride is ignored. The real SDK
        /// records the current screen for analytics.
        /// </summary>
        public static void SetCurrentScreen(string screenName, string screenClassOverride)
        {
            Debug.Log("[Analytics] screen " + screenName);
        }
    }
}
