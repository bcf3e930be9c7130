/*
 * Returns the squared distance between two points, skipping the square root; compare it against
 * squared thresholds.
 */
using UnityEngine;

namespace Utils
{
    public static class DistanceUtils
    {
        public static float GetDistance2(Vector3 from, Vector3 to)
        {
            return (to - from).sqrMagnitude;
        }
    }
}
