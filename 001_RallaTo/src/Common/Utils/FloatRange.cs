/*
 * Holds a float min and max as given; nothing stops min exceeding max.
 */
namespace RallaTo.Common.Utils
{
	public struct FloatRange
	{
		public float min;
		public float max;

		public FloatRange(float min, float max)
		{
			this.min = min;
			this.max = max;
		}
	}
}
