using System;
using UnityEngine;

namespace Utils
{
    public static class RandomUtils
    {
        public static long RandomLong(long min, long max, System.Random random = null)
        {
            if (random == null)
            {
                random = new System.Random(Time.renderedFrameCount);
            }

            var buf = new byte[8];

            random.NextBytes(buf); 

            long longRand = BitConverter.ToInt64(buf, 0);

            return Math.Abs(longRand % (max - min)) + min;
        }
    }
}
