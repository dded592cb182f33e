/*
 * Forwards enum-to-name lookups to Const.FastToString, so both share one name cache.
 */
using System;

namespace Sydelio.Common
{
    public static class Events
    {
        public static string FastToString(Enum value)
        {
            return Const.FastToString(value);
        }
    }
}
