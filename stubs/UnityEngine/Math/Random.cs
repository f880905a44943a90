// Stand-in for the Unity engine (UnityEngine.Random): random numbers from a seedable System.Random.
namespace UnityEngine
{
    /// <summary>Static random source; InitState reseeds it.</summary>
    public static class Random
    {
        private static System.Random generator = new System.Random();

        public static void InitState(int seed) { generator = new System.Random(seed); }

        /// <summary>Random float in [0, 1].</summary>
        public static float value => (float)generator.NextDouble();

        /// <summary>Random int in [min, max); min when max &lt;= min.</summary>
        public static int Range(int min, int max) => max > min ? generator.Next(min, max) : min;
    }
}
