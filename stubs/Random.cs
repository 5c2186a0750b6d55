// Stand-in for the engine's Random: uniform draws from one seeded System.Random, so runs repeat.
using System;

namespace UnityEngine
{
    public static class Random
    {
        private static System.Random _random = new System.Random(0);

        // Host-facing: the host and tests reseed so a run repeats exactly.
        public static void InitState(int seed)
        {
            _random = new System.Random(seed);
        }

        // 0 to 1.
        public static float value => (float)_random.NextDouble();

        // min to max.
        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + (maxInclusive - minInclusive) * value;
        }

        // min up to but not including max; min when they are equal.
        public static int Range(int minInclusive, int maxExclusive)
        {
            if (minInclusive < maxExclusive)
            {
                return minInclusive + _random.Next(maxExclusive - minInclusive);
            }
            if (minInclusive > maxExclusive)
            {
                return minInclusive - _random.Next(minInclusive - maxExclusive);
            }
            return minInclusive;
        }

        // A uniformly random rotation.
        public static Quaternion rotation
        {
            get
            {
                double u1 = _random.NextDouble();
                double u2 = _random.NextDouble() * 2.0 * Math.PI;
                double u3 = _random.NextDouble() * 2.0 * Math.PI;
                double a = Math.Sqrt(1.0 - u1);
                double b = Math.Sqrt(u1);
                return new Quaternion((float)(a * Math.Sin(u2)), (float)(a * Math.Cos(u2)), (float)(b * Math.Sin(u3)), (float)(b * Math.Cos(u3)));
            }
        }

        // A uniformly random point in the circle of radius 1.
        public static Vector2 insideUnitCircle
        {
            get
            {
                double radius = Math.Sqrt(_random.NextDouble());
                double angle = _random.NextDouble() * 2.0 * Math.PI;
                return new Vector2((float)(radius * Math.Cos(angle)), (float)(radius * Math.Sin(angle)));
            }
        }
    }
}
