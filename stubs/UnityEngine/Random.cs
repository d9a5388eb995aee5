// Stand-in for the Unity engine's UnityEngine.Random, so that SparkLinq builds and runs outside Unity.
// It holds only the members SparkLinq calls, computed with System.Random; inside Unity the engine's own is used.
namespace UnityEngine
{
    public static class Random
    {
        private static readonly System.Random generator = new System.Random();

        /// <summary>
        /// Returns a random integer from min (inclusive) to max (exclusive).
        /// </summary>
        public static int Range(int min, int max)
        {
            return generator.Next(min, max);
        }

        /// <summary>
        /// Returns a random float from min to max.
        /// </summary>
        public static float Range(float min, float max)
        {
            return min + (float)generator.NextDouble() * (max - min);
        }
    }
}
