// Stand-in for Unity's Application: frame rate setting and URL opening (recorded and logged).
namespace UnityEngine
{
    public static class Application
    {
        static Application() { Engine.Resetting += () => { targetFrameRate = -1; LastOpenedUrl = null; }; }

        public static int targetFrameRate { get; set; } = -1;

        /// <summary>Host: the URL the game last asked to open.</summary>
        public static string LastOpenedUrl { get; private set; }

        public static void OpenURL(string url)
        {
            LastOpenedUrl = url;
            Debug.Log("OpenURL " + url);
        }
    }
}
