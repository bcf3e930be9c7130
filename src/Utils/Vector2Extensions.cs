/*
 * Treats two vectors as equal when both their x and their y values differ by less than epsilon,
 * using the float extension.
 */
using UnityEngine;

namespace Utils
{
	public static class Vector2Extensions
	{
		#region Public

		public static bool AlmostEquals(this Vector2 a, Vector2 b, float epsilon)
		{
			return a.x.AlmostEquals(b.x, epsilon) && a.y.AlmostEquals(b.y, epsilon);
		}

		#endregion
	}
}
