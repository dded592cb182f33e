using System;

namespace Sydelio.Common
{
    /// <summary>
    /// Names where a MonoService's object sits in the hierarchy, e.g. "Services/Ads".
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class MonoServicePath : Attribute
    {
        public MonoServicePath(string pathInHierarchy)
        {
        }
    }
}
