using System;
using System.Collections.Generic;

namespace Sydelio.Common
{
    public static class Const
    {
        private static readonly Dictionary<Enum, string> Names = new Dictionary<Enum, string>();

        /// <summary>
        /// The enum member's name, built once per value and then read from the cache.
        /// </summary>
        public static string FastToString(Enum value)
        {
            string name;
            if (!Names.TryGetValue(value, out name))
            {
                name = value.ToString();
                Names[value] = name;
            }
            return name;
        }
    }
}
