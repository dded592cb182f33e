// Stand-in for Unity's Random (seedable with InitState; the engine reseeds it on Engine.Reset).
namespace UnityEngine
{
    public static class Random
    {
        static System.Random rng = new System.Random(0);

        public static void InitState(int seed) { rng = new System.Random(seed); }
        /// <summary>Float range: min and max both inclusive, as in Unity.</summary>
        public static float Range(float min, float max) => min + (max - min) * (float)rng.NextDouble();
        /// <summary>Int range: max exclusive (returns min when max &lt;= min), as in Unity.</summary>
        public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
    }
}
