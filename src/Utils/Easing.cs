/*
 * Interpolation curves for fades. Progress t runs from 0 to 1; values outside are clamped, so a
 * curve returns exactly its end value once t reaches 1.
 */
namespace Utils
{
	public static class Easing
	{
		/// <summary>
		/// Straight interpolation from from to to. Example: from 0, to 1, t 0.25 gives 0.25.
		/// </summary>
		/// <param name="from">Value at t 0.</param>
		/// <param name="to">Value at t 1 and beyond.</param>
		/// <param name="t">Progress.</param>
		public static float Linear(float from, float to, float t)
		{
			if (t >= 1)
			{
				return to;
			}

			if (t <= 0)
			{
				return from;
			}

			return from + (to - from) * t;
		}
	}
}
