// Stand-in for the Unity engine: Random (int Range excludes max, float Range includes it).
namespace UnityEngine
{
    public static class Random
    {
        static readonly System.Random rng = new System.Random();

        public static int Range(int min, int max) => max > min ? rng.Next(min, max) : min;
        public static float Range(float min, float max) => min + (float)(rng.NextDouble() * (max - min));
    }
}
