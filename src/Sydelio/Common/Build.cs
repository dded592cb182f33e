namespace Sydelio.Common
{
    public static class Build
    {
        /// <summary>
        /// True in a debug (development) build; the host sets it, a release run leaves it false.
        /// </summary>
        public static bool IsDebug { get; set; }
    }
}
