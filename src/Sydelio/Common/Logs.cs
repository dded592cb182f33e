/*
 * Error-logging wrappers that pass the message, or the format and its arguments, straight to
 * Unity's Debug.LogError and Debug.LogErrorFormat.
 */
using UnityEngine;

namespace Sydelio.Common
{
    public static class Logs
    {
        public static void LogError(string message)
        {
            Debug.LogError(message);
        }

        public static void LogErrorFormat(string format, params object[] args)
        {
            Debug.LogErrorFormat(format, args);
        }
    }
}
