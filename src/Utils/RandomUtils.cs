/*
 * Returns a random long built from eight random bytes and folded into the range from min up to
 * max, excluding max.
 */
using System;
using UnityEngine;

namespace Utils
{
    public static class RandomUtils
    {
        private static readonly System.Random shared = new System.Random();

        public static long RandomLong(long min, long max, System.Random random = null)
        {
            if (random == null)
            {
                random = shared;
            }

            var buf = new byte[8];

            random.NextBytes(buf); 

            long longRand = BitConverter.ToInt64(buf, 0);

            // Example: with min 10 and max 20, a raw value of -37 gives |-37 % 10| + 10 = 7 + 10 =
            // 17.
            return Math.Abs(longRand % (max - min)) + min;
        }
    }
}
