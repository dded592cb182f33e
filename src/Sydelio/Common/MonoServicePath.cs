using System;

namespace Sydelio.Common
{
    /// <summary>
    /// Names where a MonoService's object is created in the hierarchy, e.g. "Services/Ads".
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class MonoServicePath : Attribute
    {
        public MonoServicePath(string pathInHierarchy)
        {
            PathInHierarchy = pathInHierarchy;
        }

        public string PathInHierarchy { get; private set; }
    }
}
