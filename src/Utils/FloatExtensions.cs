/*
 * Compares floats within a tolerance; for example, 1.0 and 1.05 with epsilon 0.1 count as equal.
 */
using System;

namespace Utils
{
	public static class FloatExtensions
	{		
		#region Public

		public static bool AlmostEquals(this float a, float b, float epsilon)
		{
			return System.Math.Abs(a - b) < epsilon;
		}

		#endregion
	}
}
