// Stand-in for Unity's AndroidJavaObject and AndroidJavaClass: this is not Android, so making one throws.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        /// <summary>
        /// Unity's public (className, args) constructor is absent here; only AndroidJavaClass makes
        /// one, and it throws.
        /// </summary>
        protected AndroidJavaObject() { }

        internal static Exception NotAndroid(string className)
        {
            return new PlatformNotSupportedException("Java class " + className + " is not available: this is not Android");
        }

        public void Call(string methodName, params object[] args) { throw NotAndroid(methodName); }
        public T Call<T>(string methodName, params object[] args) { throw NotAndroid(methodName); }
        public T CallStatic<T>(string methodName, params object[] args) { throw NotAndroid(methodName); }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { throw NotAndroid(className); }
    }
}
